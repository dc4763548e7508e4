/*
 * Spawns a beam effect at a start point, rotates it toward a target and fires it.
 */
using UnityEngine;

public class FireballFireBeamEffectControl
{
    public void FireBeamEffect(Vector3 initPos, Vector3 tarPos)
    {
        var effect = GameInstance.Instance.ResourceControlManager.FireballFireBeamEffectResourceControl.CreateEffect();
        var pos = GetPosition(initPos);
        var rot = GetRotation(initPos, tarPos);
        effect.Init(pos, rot);
        effect.Fire();
    }

    private Vector3 GetPosition(Vector3 initPos)
    {
        var vec = initPos;
        vec.z -= 0.1f;
        return vec;
    }

    private Quaternion GetRotation(Vector3 initPos, Vector3 tarPos)
    {
        var vec = tarPos - initPos;
        var defaultAngleVec = new Vector2(0.0f, 1.0f);
        // Vector2.Angle is unsigned (0 to 180), so the sign is set by hand. From (0,0) toward
        // (1,1) the angle is 45, negated to -45 because the target lies to the right, which turns
        // the up-facing beam clockwise toward it.
        var angle = Vector2.Angle(defaultAngleVec, new Vector2(vec.x, vec.y));

        if (initPos.x < tarPos.x)
        {
            angle *= -1;
        }

        var rotate = Quaternion.Euler(new Vector3(0.0f, 0.0f, angle));
        return rotate;
    }
}
