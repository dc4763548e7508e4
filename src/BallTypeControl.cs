/*
 * Switches a ball's material and physics mode by item type. Fireballs become kinematic triggers
 * that pass through things, while the other types are solid dynamic bodies.
 */
using UnityEngine;

public class BallTypeControl : MonoBehaviour {

    public Renderer Renderer;

    public Material BallMaterial;
    public Material ShurikenMaterial;
    public Material BounceBallMaterial;
    public Material FireBallMaterial;

    public Collider2D Collider;
    public Rigidbody2D Rigidbody;
    
    public ItemType Type { get; private set; }
    public void Set(ItemType type) {
        // Setting the current type again does nothing. Because Type starts at the enum's default
        // value, a first Set with that same value also changes neither the material nor the
        // physics.
        if (Type == type) return;

        Type = type;
        switch (type) {
            case ItemType.Ball:
                Renderer.material = BallMaterial;
                SetCollisionBase();
                break;
            case ItemType.Shuriken:
                Renderer.material = ShurikenMaterial;
                SetCollisionBase();
                break;
            case ItemType.BounceBall:
                Renderer.material = BounceBallMaterial;
                SetCollisionBase();
                break;
            case ItemType.Fireball:
                Renderer.material = FireBallMaterial;
                SetKinematicAndTriggerBase();
                break;
        }
    }

    private void SetKinematicAndTriggerBase() {
        Collider.isTrigger = true;
        Rigidbody.isKinematic = true;
    }
    private void SetCollisionBase() {
        Collider.isTrigger = false;
        Rigidbody.isKinematic = false;
    }
}
