/// <summary>
/// Themes in the order the stages cycle through them.
/// </summary>
public enum StageType
{
    Forest,
    DarkForest,
    Sea,
    Desert,
    Volcano
}
