/*
 * A toggle button that forwards clicks to the shared sound control and swaps its normal and
 * pressed sprites to match the saved sound state. The control calls ShowCurrentStateObject after
 * each state change and in its own Init, so that call is the only path here that changes the
 * images.
 */
using UnityEngine;
using UnityEngine.UI;


public class SoundAndVibrationButton : MonoBehaviour
{
    private const string ImageNameSoundOn = "ui_sound_on";
    private const string ImageNameSoundOnPressed = "ui_sound_on_on";
    private const string ImageNameSoundOff = "ui_sound_off";
    private const string ImageNameSoundOffPressed = "ui_sound_off_on";

    public Image ButtonImage;
    public Image ButtonPressedImage;

    public void OnClicked()
    {
        GameInstance.Instance.SoundAndVibrationControl.OnSoundButtonClicked();
    }

    public void ShowCurrentStateObject()
    {
        // Only the Sound and Mute states are handled; any other value leaves both sprites
        // unchanged.
        switch (GameInstance.Instance.SoundAndVibrationControl.CurrentVibrationState)
        {
            case SoundAndVibrationState.Sound:
                ShowOnImage();
                break;
            case SoundAndVibrationState.Mute:
                ShowOffImage();
                break;
        }
    }

    void ShowOnImage()
    {
        // Sprites are looked up by name in the sprite resource control, and both images are set
        // together so the pressed image matches the normal one.
        ButtonImage.sprite = GameInstance.Instance.ResourceControlManager.SpriteResourceControl.GetSprite(ImageNameSoundOn);

        ButtonPressedImage.sprite = GameInstance.Instance.ResourceControlManager.SpriteResourceControl.GetSprite(ImageNameSoundOnPressed);
    }

    void ShowOffImage()
    {
        ButtonImage.sprite = GameInstance.Instance.ResourceControlManager.SpriteResourceControl.GetSprite(ImageNameSoundOff);

        ButtonPressedImage.sprite = GameInstance.Instance.ResourceControlManager.SpriteResourceControl.GetSprite(ImageNameSoundOffPressed);
    }
}
