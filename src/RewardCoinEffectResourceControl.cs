/*
 * Pools coin reward effects cloned from BaseEffect. Each instance's GameObject is activated when
 * handed out and deactivated before it returns to the pool.
 */
using UnityEngine;

public class RewardCoinEffectResourceControl : MonoBehaviour
{
    public RewardCoinEffect BaseEffect;

    private ResourceInstancePool<RewardCoinEffect> instancePool;

    private void Awake()
    {
        instancePool = new ResourceInstancePool<RewardCoinEffect>();
        instancePool.Init(BaseEffect);
    }

    public RewardCoinEffect CreateEffect()
    {
        RewardCoinEffect item = instancePool.GetItem();
        item.gameObject.SetActive(true);

        return item;
    }

    public void RemoveEffect(RewardCoinEffect item)
    {
        item.gameObject.SetActive(false);
        instancePool.Release(item);
    }
}
