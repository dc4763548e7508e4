/*
 * Hands out and takes back UIHPGaugeCount items from a UI instance pool seeded with BaseHPGauge.
 * The pool is created in Awake, so Create and Remove must not be called before Awake runs.
 */
using UnityEngine;

public class UIHPGaugeCountResourceControl : MonoBehaviour
{
    public UIHPGaugeCount BaseHPGauge;
    public RectTransform InstanceGroup;

    private UIResourceInstancePool<UIHPGaugeCount> instancePool;

    private void Awake()
    {
        instancePool = new UIResourceInstancePool<UIHPGaugeCount>();
        instancePool.Init(BaseHPGauge);
    }

    public UIHPGaugeCount CreateUIHPGaugeCount()
    {
        UIHPGaugeCount item = instancePool.GetItem();

        return item;
    }

    public void RemoveUIHPGaugeCount(UIHPGaugeCount item)
    {
        instancePool.Release(item);
    }
}
