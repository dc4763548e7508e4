/*
 * Creates the click and effect sound controls and initializes them in Init; both fields are null
 * until Init runs.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour
{
    public ClickSoundControl ClickSoundControl;

    public EffectSoundControl EffectSoundControl;

    public void Init()
    {
        this.ClickSoundControl = new ClickSoundControl();
        this.ClickSoundControl.Init();

        this.EffectSoundControl = new EffectSoundControl();
        this.EffectSoundControl.Init();
    }
}
