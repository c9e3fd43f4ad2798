/// <summary>
/// Camera modes; the first and third person names match GameState's view mode keys.
/// </summary>
public enum CarmeraState
{
    UIViewMode,
    FirstViewMode,
    ThirdViewMode
}

/// <summary>
/// Title camera flight. CameraMoveMent picks one with Random.Range(0, 2).
/// </summary>
public enum CameraAnimType
{
    Move = 0,
    Rotate = 1
}
