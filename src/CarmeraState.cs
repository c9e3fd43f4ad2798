/// <summary>
/// Camera modes; Main sets ThirdViewMode when it puts the camera behind the player in a game.
/// </summary>
public enum CarmeraState
{
    UIViewMode,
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
