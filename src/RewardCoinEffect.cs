/*
 * Plays a coin reward animation and, once it has stopped playing, asks the coin effect resource
 * control to remove it.
 */
using UnityEngine;

public class RewardCoinEffect : MonoBehaviour
{
    public Animation Animation;

    public void Play()
    {
        Animation.Play();
    }

    void Update()
    {
        if (!Animation.isPlaying)
        {
            GameInstance.Instance.ResourceControlManager.RewardCoinEffectResourceControl.RemoveEffect(this);
        }
    }
}
