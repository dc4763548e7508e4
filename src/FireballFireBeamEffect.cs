/*
 * A pooled beam effect: Init places it, Fire plays the "beam" clip, and Update returns it to its
 * resource control once the clip ends.
 */
using UnityEngine;

public class FireballFireBeamEffect : MonoBehaviour
{
    private const string animNameFireBeam = "beam";
    public Animation Animation;

    private bool isFired;

    public void Init(Vector3 pos, Quaternion rot)
    {
        transform.position = pos;
        transform.rotation = rot;

        isFired = false;
    }

    public void Fire()
    {
        isFired = true;
        Animation.Play(animNameFireBeam);
    }

    public void Update()
    {
        // Before Fire the clip is not playing, so without this guard a freshly placed effect would
        // be removed on the next frame.
        if (isFired == false)
        {
            return;
        }

        if (Animation.isPlaying == false)
        {
            GameInstance.Instance.ResourceControlManager.FireballFireBeamEffectResourceControl.RemoveEffect(this);
            isFired = false;
        }
    }
}
