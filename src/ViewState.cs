/// <summary>
/// Screen the game is on. StateManager starts at the first value, the title.
/// </summary>
public enum ViewState
{
    Title,
    Main,
    Matching,
    SingleGame,
    MultiGame
}

/// <summary>
/// Kind of map to build. ListMap reads the int value as its map kind: 0 single, 1 multi.
/// </summary>
public enum PlayMode
{
    Single = 0,
    Multi = 1,
    Demo
}
