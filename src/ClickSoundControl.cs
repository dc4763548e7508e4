/*
 * Loads the click sound at volume 1 in Init and plays it once on each PlayOneShot call, so Init
 * must run first.
 */
using UnityEngine;

public class ClickSoundControl
{
    const string clickSoundName = "sound_click";

    SoundSource clickSound;

    public void Init()
    {
        this.clickSound = new SoundSource(clickSoundName, 1);
    }

    public void PlayOneShot()
    {
        this.clickSound.PlayOneShot();
    }
}
