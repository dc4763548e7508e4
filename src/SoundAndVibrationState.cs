/// <summary>
/// Saved and restored as its int value.
/// </summary>
public enum SoundAndVibrationState
{
    Sound = 0,
    Mute = 1
}
