/// <summary>
/// One plain block per theme and one boss per theme. Boss members must start with "Boss", which
/// BlockTypeProcedure.IsBossType checks.
/// </summary>
public enum BlockType
{
    Empty,
    Treasurechest,
    Mimic,
    MimicTemp,
    Forest,
    DarkForest,
    Sea,
    Desert,
    Volcano,
    BossForest,
    BossDarkForest,
    BossSea,
    BossDesert,
    BossVolcano
}
