/*
 * Plays a pooled block-break particle burst tinted from the block type's color preset. Once the
 * main system stops, the effect hands itself back to DestroyingEffectResourceControl.
 */
using UnityEngine;

public class DestroyingEffect : MonoBehaviour
{
    public ParticleSystem ParticleMain;
    public ParticleSystem ParticleSub1;
    public ParticleSystem ParticleSub2;

    public void Play(BlockType type)
    {
        SetColor(type);
        ParticleMain.Play();
    }

    void Update()
    {
        // This check runs every frame while the effect is active. Play must therefore run before
        // the first Update after the effect is enabled, or it is removed at once.
        if (ParticleMain.isPlaying == false)
        {
            GameInstance.Instance.ResourceControlManager.DestroyingEffectResourceControl.RemoveEffect(this);
        }
    }

    private void SetColor(BlockType blockType)
    {
        var blockColorPreset = GameInstance.Instance.SpecInstances.BlockColorPresetSpec.FindSpec(blockType);
        ParticleMain.startColor = blockColorPreset.ColorMain;
        ParticleSub1.startColor = blockColorPreset.ColorSub1;
        ParticleSub2.startColor = blockColorPreset.ColorSub2;
    }
}
