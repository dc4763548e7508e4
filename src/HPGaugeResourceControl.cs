/*
 * Pools HPGauge objects cloned from the BaseItem template. CreateHPGauge takes one from the pool,
 * and RemoveHPGauge returns it for reuse.
 */
using UnityEngine;

public class HPGaugeResourceControl : MonoBehaviour
{
    public HPGauge BaseItem;

    private ResourceInstancePool<HPGauge> instancePool;

    private void Awake()
    {
        instancePool = new ResourceInstancePool<HPGauge>();
        instancePool.Init(BaseItem);
    }

    public HPGauge CreateHPGauge()
    {
        HPGauge item = instancePool.GetItem();

        return item;
    }

    public void RemoveHPGauge(HPGauge item)
    {
        instancePool.Release(item);
    }
}
