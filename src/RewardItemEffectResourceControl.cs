/*
 * Pools item reward effects cloned from BaseEffect. Each instance's GameObject is activated when
 * handed out and deactivated before it returns to the pool.
 */
using UnityEngine;

public class RewardItemEffectResourceControl : MonoBehaviour
{
    public RewardItemEffect BaseEffect;

    private ResourceInstancePool<RewardItemEffect> instancePool;

    private void Awake()
    {
        instancePool = new ResourceInstancePool<RewardItemEffect>();
        instancePool.Init(BaseEffect);
    }

    public RewardItemEffect CreateEffect()
    {
        RewardItemEffect item = instancePool.GetItem();
        item.gameObject.SetActive(true);

        return item;
    }

    public void RemoveEffect(RewardItemEffect item)
    {
        item.gameObject.SetActive(false);
        instancePool.Release(item);
    }
}
