/// <summary>
/// Type of SoundManager's _clipType field, which no code reads or sets.
/// </summary>
public enum clipType
{
}
