/// <summary>
/// Stage of a match that PopupManager holds: waiting, counting down, playing.
/// </summary>
public enum PopupState
{
    GameReady,
    GameStart,
    Gaming
}
