/*
 * Plays a reward item animation, first giving its renderer the material that matches the item
 * type, and once the animation stops playing asks the item effect resource control to remove it.
 */
using UnityEngine;

public class RewardItemEffect : MonoBehaviour
{
    public Animation Animation;
    public Material Shuriken;
    public Material Fireball;
    public Material Bounceball;
    public Renderer Renderer;

    public void Play(ItemType type)
    {
        // Bounceball is the fallback, so any item type without its own case shows the bounce ball
        // material.
        Material mat = Bounceball;
        switch (type)
        {
            case ItemType.Shuriken: mat = Shuriken; break;
            case ItemType.Fireball: mat = Fireball; break;
            case ItemType.BounceBall: mat = Bounceball; break;
        }

        Renderer.material = mat;
        Animation.Play();
    }

    void Update()
    {
        if (!Animation.isPlaying)
        {
            GameInstance.Instance.ResourceControlManager.RewardItemEffectResourceControl.RemoveEffect(this);
        }
    }
}
