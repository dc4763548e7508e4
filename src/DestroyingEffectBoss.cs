/*
 * Boss version of the block-break burst. It follows the same play-and-return cycle through
 * DestroyingEffectBossResourceControl and tints a fourth particle system from the preset's
 * ColorSub3.
 */
using UnityEngine;

public class DestroyingEffectBoss : MonoBehaviour
{
    public ParticleSystem ParticleMain;
    public ParticleSystem ParticleSub1;
    public ParticleSystem ParticleSub2;
    public ParticleSystem ParticleSub3;

    public void Play(BlockType type)
    {
        SetColor(type);
        ParticleMain.Play();
    }

    void Update()
    {
        // Only the main system's state decides removal; the three sub-systems are not checked.
        if (ParticleMain.isPlaying == false)
        {
            GameInstance.Instance.ResourceControlManager.DestroyingEffectBossResourceControl.RemoveEffect(this);
        }
    }

    private void SetColor(BlockType blockType)
    {
        var blockColorPreset = GameInstance.Instance.SpecInstances.BlockColorPresetSpec.FindSpec(blockType);
        ParticleMain.startColor = blockColorPreset.ColorMain;
        ParticleSub1.startColor = blockColorPreset.ColorSub1;
        ParticleSub2.startColor = blockColorPreset.ColorSub2;
        ParticleSub3.startColor = blockColorPreset.ColorSub3;
    }

}
