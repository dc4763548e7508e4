/*
 * Shows one of five background objects for the current stage type and hides the rest. Init resets
 * to Forest. SetBackground maps a stage index to its type and swaps objects only when the type
 * changes, optionally playing the change particle effect.
 */
using UnityEngine;

public class StageBackgroundControl : MonoBehaviour
{
    public GameObject StageType1;
    public GameObject StageType2;
    public GameObject StageType3;
    public GameObject StageType4;
    public GameObject StageType5;

    public ParticleSystem ChangeEffect;
    
    private StageType stageType;
    public StageBackgroundControl()
    {
    }
    
    public void Init()
    {
        stageType = StageType.Forest;
        ClearAll();
        StageType1.SetActive(true);
    }

    public void SetBackground(int stageIndex, bool useEffect)
    {
        var st = StageTypeProcedure.GetStageType(stageIndex);
        // Returning early means the effect only plays when the type actually changes, not on every
        // new stage.
        if (stageType == st)
            return;

        if (useEffect)
        {
            ChangeEffect.Play();
        }
        
        stageType = st;

        ClearAll();

        // A type with no case here leaves every background hidden.
        switch (stageType)
        {
            case StageType.Forest:
                StageType1.SetActive(true);
                break;
            case StageType.DarkForest:
                StageType2.SetActive(true);
                break;
            case StageType.Sea:
                StageType3.SetActive(true);
                break;
            case StageType.Desert:
                StageType4.SetActive(true);
                break;
            case StageType.Volcano:
                StageType5.SetActive(true);
                break;
        }
    }

    private void ClearAll()
    {
        StageType1.SetActive(false);
        StageType2.SetActive(false);
        StageType3.SetActive(false);
        StageType4.SetActive(false);
        StageType5.SetActive(false);
    }
}
