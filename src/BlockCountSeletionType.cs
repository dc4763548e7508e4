/// <summary>
/// Difficulty patterns for the number of blocks in a new row.
/// </summary>
public enum BlockCountSeletionType
{
    Easy,
    Normal,
    Hard,
    VeryHard,
    Full
}
