/*
 * Pools boss destruction effects cloned from BaseEffect. Each instance's GameObject is switched on
 * when handed out and off before it is returned, so idle effects stay hidden.
 */
using UnityEngine;

public class DestroyingEffectBossResourceControl : MonoBehaviour
{
    public DestroyingEffectBoss BaseEffect;

    private ResourceInstancePool<DestroyingEffectBoss> instancePool;

    private void Awake()
    {
        instancePool = new ResourceInstancePool<DestroyingEffectBoss>();
        instancePool.Init(BaseEffect);
    }

    public DestroyingEffectBoss CreateEffect()
    {
        DestroyingEffectBoss item = instancePool.GetItem();
        item.gameObject.SetActive(true);

        return item;
    }

    public void RemoveEffect(DestroyingEffectBoss item)
    {
        item.gameObject.SetActive(false);
        instancePool.Release(item);
    }
}
