/*
 * Pools destruction effects cloned from BaseEffect. Each instance's GameObject is activated when
 * handed out and deactivated before it returns to the pool.
 */
using UnityEngine;

public class DestroyingEffectResourceControl : MonoBehaviour
{
    public DestroyingEffect BaseEffect;

    private ResourceInstancePool<DestroyingEffect> instancePool;

    private void Awake()
    {
        instancePool = new ResourceInstancePool<DestroyingEffect>();
        instancePool.Init(BaseEffect);
    }

    public DestroyingEffect CreateEffect()
    {
        DestroyingEffect item = instancePool.GetItem();
        item.gameObject.SetActive(true);

        return item;
    }

    public void RemoveEffect(DestroyingEffect item)
    {
        item.gameObject.SetActive(false);
        instancePool.Release(item);
    }
}
