/// <summary>
/// Gathers the text keys for room and maze settings in one place, each equal to its own name. Code
/// that writes a setting and code that reads it then use the same key, whereas a mistyped literal
/// elsewhere would not match.
/// </summary>
public class RoomProperty
{
    public const string Map = "Map";
    public const string RoomName = "RoomName";
    public const string MapIndex = "MapIndex";
    public const string MapName = "MapName";
    public const string TileSize = "TileSize";
    public const string Width = "Width";
    public const string Height = "Height";
    public const string StartIdx = "StartIdx";
    public const string FinishIdx = "FinishIdx";
    public const string GrowthAxis = "GrowthAxis";
    public const string MazeType = "MazeType";
    public const string MazeData = "MazeData";
    public const string BackGroundType = "BackGroundType";
    public const string WeatherType = "WeatherType";
    public const string DinosaurTypes = "DinosaurTypes";
    public const string MazeX = "MazeX";
    public const string MazeY = "MazeY";
    public const string EmptyBlocks = "EmptyBlocks";
    public const string MatTypes = "MatTypes";
    public const string EntryFee = "EntryFee";
}
