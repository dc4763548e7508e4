/*
 * Keeps one SoundSource per game event, each loaded by resource name at full volume in Init, and
 * plays it as a one-shot on request. Every field stays null until Init runs, so Init must come
 * before any Play method. Block-hit sounds alone are throttled, so hits that come closer together
 * than a minimum period play only once.
 */
using UnityEngine;

public class EffectSoundControl
{
    const string blockHitSoundName = "sound_hit_wall";
    const string ItemGetSoundName = "sound_item_get";
    const string BallGetSoundName = "sound_ball_get";
    const string HeroDeadSoundName = "sound_dead";
    const string BossClearSoundName = "sound_bossclear";
    const string AllClearSoundName = "sound_allclear";
    const string ReviveSoundName = "sound_revive";

    SoundSource blockHitSound;
    SoundSource ItemGetSound;
    SoundSource BallGetSound;
    SoundSource HeroDeadSound;
    SoundSource BossClearSound;
    SoundSource AllClearSound;
    SoundSource ReviveSound;

    /// <summary>
    /// Real-time stamp of the last block-hit sound that actually played; it starts at zero, so the
    /// first hit plays once the time since startup exceeds the minimum period.
    /// </summary>
    float lastHitSoundPlayTime = 0.0f;

    public void Init()
    {
        this.blockHitSound = new SoundSource(blockHitSoundName, 1.0f);
        this.ItemGetSound = new SoundSource(ItemGetSoundName, 1.0f);
        this.BallGetSound = new SoundSource(BallGetSoundName, 1.0f);
        this.HeroDeadSound = new SoundSource(HeroDeadSoundName, 1.0f);
        this.BossClearSound = new SoundSource(BossClearSoundName, 1.0f);
        this.AllClearSound = new SoundSource(AllClearSoundName, 1.0f);
        this.ReviveSound = new SoundSource(ReviveSoundName, 1.0f);
    }

    public void PlayBlockHitSound()
    {
        // Unscaled real time is used, so the throttle is not affected by changes to
        // Time.timeScale.
        float now = Time.realtimeSinceStartup;
        
        // Example: with a minimum period of 0.1 and a last play at 2.00, a hit at 2.05 is skipped
        // and a hit at 2.15 plays; skipped hits do not move the stamp.
        if ((now - this.lastHitSoundPlayTime) > GameInstance.Instance.ControlConstants.BlockHitSoundMinPeriod)
        {
            this.blockHitSound.PlayOneShot();
            this.lastHitSoundPlayTime = now;
        }    
    }

    public void PlayItemGetSound()
    {
        this.ItemGetSound.PlayOneShot();
    }

    public void PlayBallGetSound()
    {
        this.BallGetSound.PlayOneShot();
    }

    public void PlayDeadSound()
    {
        this.HeroDeadSound.PlayOneShot();
    }

    public void PlayBossClearSound()
    {
        this.BossClearSound.PlayOneShot();
    }

    public void PlayAllClearSound()
    {
        this.AllClearSound.PlayOneShot();
    }

    public void PlayReviveSound()
    {
        this.ReviveSound.PlayOneShot();
    }
}
