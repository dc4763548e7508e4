/*
 * Pools fireball beam effects cloned from BaseEffect. Each instance's GameObject is switched on
 * when handed out and off before it goes back to the pool.
 */
using UnityEngine;

public class FireballFireBeamEffectResourceControl : MonoBehaviour
{
    public FireballFireBeamEffect BaseEffect;

    private ResourceInstancePool<FireballFireBeamEffect> instancePool;

    private void Awake()
    {
        instancePool = new ResourceInstancePool<FireballFireBeamEffect>();
        instancePool.Init(BaseEffect);
    }

    public FireballFireBeamEffect CreateEffect()
    {
        FireballFireBeamEffect item = instancePool.GetItem();
        item.gameObject.SetActive(true);

        return item;
    }

    public void RemoveEffect(FireballFireBeamEffect item)
    {
        item.gameObject.SetActive(false);
        instancePool.Release(item);
    }
}
