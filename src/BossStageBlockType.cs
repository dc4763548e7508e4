/// <summary>
/// A cell of a boss stage row: Empty gets the sub block, B the boss, None stays empty.
/// </summary>
public enum BossStageBlockType
{
    Empty,
    B,
    None
}
