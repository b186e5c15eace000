/// <summary>
/// Lists selectable game modes; none is the default zero value.
/// </summary>
public enum GameType
{
    none,
    seconds30,
    Survival,
    Hardcore,
    Shadows,
}
