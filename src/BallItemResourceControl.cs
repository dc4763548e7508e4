/*
 * Pools BallItem objects cloned from the BaseItem template. CreateBallItem takes one from the
 * pool, and RemoveBallItem hands it back so it can be reused.
 */
using UnityEngine;

public class BallItemResourceControl : MonoBehaviour
{
    public BallItem BaseItem;

    private ResourceInstancePool<BallItem> instancePool;

    private void Awake()
    {
        instancePool = new ResourceInstancePool<BallItem>();
        instancePool.Init(BaseItem);
    }

    public BallItem CreateBallItem()
    {
        BallItem item = instancePool.GetItem();

        return item;
    }

    public void RemoveBallItem(BallItem item)
    {
        instancePool.Release(item);
    }
}
