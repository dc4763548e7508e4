/// <summary>
/// Tracks the current stage index and boss-stage sub-index, both restored from save data.
/// StageIndex adds GameInstance's offset, and the UI shows it plus one. TryIncreaseStageIndex
/// advances the index only outside a boss stage. Each call made while the index has a boss spec
/// raises the sub-index. So a saved sub-index of -1 becomes 0 on entering a boss stage, then 1, 2
/// on later rows, until BossCleared resets it to -1.
/// </summary>
public class StageIndexControl
{
    private int stageIndex;
    public int StageIndex
    {
        get
        {
            return stageIndex + GameInstance.Instance.StageIndexOffset;
        }
        
    }
    public int BossStageSubIndex { get; private set; }
    private bool bossStageEntered;
    public StageIndexControl()
    {
    }

    public void Init()
    {
        stageIndex = GameInstance.Instance.SaveData.Data.LastPlayedStageIndex;
        GameInstance.Instance.UIControl.PlayingUI.SetStageIndex(StageIndex + 1);
        
        BossStageSubIndex = GameInstance.Instance.SaveData.Data.LastPlayedBossStageSubIndex;
        if (BossStageSubIndex >= 0)
        {
            bossStageEntered = true;
        }
        else
        {
            bossStageEntered = false;
        }
    }

    public void TryIncreaseStageIndex()
    {
        if (bossStageEntered == false)
        {
            stageIndex++;
            GameInstance.Instance.UIControl.PlayingUI.SetStageIndex(StageIndex + 1);
        }
        if (GameInstance.Instance.SpecInstances.BossStageSpec.FindSpec(StageIndex) != null)
        {
            bossStageEntered = true;
            BossStageSubIndex++;
        }
    }
    public void BossCleared()
    {
        bossStageEntered = false;
        BossStageSubIndex = -1;
    }
}
