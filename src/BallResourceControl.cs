/*
 * Pools Ball objects cloned from the BaseItem template. CreateBall takes one from the pool, and
 * RemoveBall returns it so it can be reused.
 */
using UnityEngine;

public class BallResourceControl : MonoBehaviour
{
    public Ball BaseItem;

    private ResourceInstancePool<Ball> instancePool;

    private void Awake()
    {
        instancePool = new ResourceInstancePool<Ball>();
        instancePool.Init(BaseItem);
    }

    public Ball CreateBall()
    {
        Ball item = instancePool.GetItem();
        
        return item;
    }

    public void RemoveBall(Ball item)
    {
        instancePool.Release(item);
    }
}
