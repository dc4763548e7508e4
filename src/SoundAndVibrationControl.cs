/*
 * Owns the sound on/off state, which lives in save data rather than in a field. Setting the state
 * saves the value, raises OnSoundEnabled or OnSoundDisabled so each SoundSource adjusts its
 * volume, and then refreshes every listed button. Init replays the event and the button refresh
 * for the state that was loaded.
 */
using UnityEngine;

public class SoundAndVibrationControl : MonoBehaviour
{
    public SoundAndVibrationButton[] SoundButtons;

    public SoundAndVibrationState CurrentVibrationState
    {
        get
        {
            return GameInstance.Instance.SaveData.Data.SoundAndVibrationState;
        }
        private set
        {
            // The value is saved first because the event check and the button refresh both read
            // the state back from save data.
            GameInstance.Instance.SaveData.SaveSoundState(value);

            CheckSoundEvent();

            ChangeButtonStates();
        }
    }

    void ChangeButtonStates()
    {
        for (int i = 0; i < SoundButtons.Length; i++)
        {
            SoundButtons[i].ShowCurrentStateObject();
        }
    }

    public event System.Action OnSoundEnabled;
    public event System.Action OnSoundDisabled;
    void CheckSoundEvent()
    {
        switch (CurrentVibrationState)
        {
            case SoundAndVibrationState.Sound:
                if (OnSoundEnabled != null)
                {
                    OnSoundEnabled();
                }
                break;
            // Any state other than Sound counts as disabled.
            default:
                if (OnSoundDisabled != null)
                {
                    OnSoundDisabled();
                }
                break;
        }
    }

    public bool IsSound()
    {
        return CurrentVibrationState == SoundAndVibrationState.Sound;
    }

    public void Init()
    {
        this.CheckSoundEvent();
        this.ChangeButtonStates();
    }

    public void OnSoundButtonClicked()
    {
        // enumLength is fixed at 2, so only values 0 and 1 are cycled: 0 becomes 1, and 1 wraps
        // back to 0.
        int enumLength = 2;

        int currentValue = (int)CurrentVibrationState;
        currentValue += 1;

        if (currentValue >= enumLength)
        {
            currentValue = 0;
        }

        CurrentVibrationState = (SoundAndVibrationState)currentValue;
    }
}
