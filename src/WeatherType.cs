/// <summary>
/// Weather ids that Main.SetWeather switches on; 0 shows no weather.
/// </summary>
public enum WeatherType
{
    NONE = 0,
    TORNADO,
    THUNDER,
    SMOKE,
    SMOGGY,
    RIVER_FROG
}

/// <summary>
/// Ground theme of a map. 1 to 3 follow the order of MaterialSets and TextureSets.
/// </summary>
public enum BackGroudType
{
    GRAS = 0,
    ICE,
    DESERT,
    VOLCANO
}
