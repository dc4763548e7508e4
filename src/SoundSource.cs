/*
 * Wraps one AudioSource, instantiated from a Resources prefab by name and parented under the sound
 * control object. It subscribes to the sound on/off events so its volume follows the setting:
 * muting sets the volume to zero, and enabling restores the volume given at construction. One-shot
 * plays are skipped while muted, while Play keeps the source running and applies the current
 * state's volume.
 */
using UnityEngine;

public class SoundSource
{
    AudioSource audio;
    float volume;
    float pitch;
    
    public SoundSource(string soundName, float volume)
    {
        // The resource must be a prefab with an AudioSource component, and each SoundSource gets
        // its own instance.
        AudioSource goAudioSource = Resources.Load<AudioSource>(soundName);
        
        this.audio = GameObject.Instantiate(goAudioSource) as AudioSource;
        
        // GameInstance's SoundControl and SoundAndVibrationControl must already exist when this
        // constructor runs.
        this.audio.transform.parent = GameInstance.Instance.SoundControl.gameObject.transform;
        this.audio.transform.localPosition = Vector3.zero;
        
        this.volume = volume;
        this.pitch = this.audio.pitch;

        GameInstance.Instance.SoundAndVibrationControl.OnSoundEnabled += this.OnSoundEnabled;
        GameInstance.Instance.SoundAndVibrationControl.OnSoundDisabled += this.OnSoundDisabled;            
    }

    public void OnSoundDisabled()
    {
        this.audio.volume = 0.0f;
    }

    public void OnSoundEnabled()
    {
        this.audio.volume = this.volume;
    }

    public void PlayOneShot()
    {
        if (GameInstance.Instance.SoundAndVibrationControl.IsSound())
        {
            // Skipped entirely while muted; otherwise it plays the prefab's clip with the stored
            // volume as the scale.
            this.audio.PlayOneShot(this.audio.clip, this.volume);
        }
    }

    public void Play()
    {
        // A source that is already playing is not restarted; its volume is then set from the
        // current state, so muting silences it without stopping it.
        if (this.audio.isPlaying == false)
        {
            this.audio.Play();
        }

        if (GameInstance.Instance.SoundAndVibrationControl.IsSound())
        {
            this.OnSoundEnabled();
        }

        else
        {
            this.OnSoundDisabled();
        }
    }

    public void Pause()
    {
        this.audio.Pause();
    }

    public void Stop()
    {
        this.audio.Stop();
    }
}
