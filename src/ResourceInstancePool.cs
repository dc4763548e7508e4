/*
 * Reuses instances of one template component. GetItem takes the first released instance or clones
 * the template. Release moves an instance back to the free list. Both re-parent the instance under
 * the template's parent and reset its local position to the origin.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourceInstancePool<T> where T : Component
{
    private static Vector3 initialPosition = Vector3.zero;

    private Transform parent;
    private T baseItem;

    private List<T> availableItems = new List<T>();
    private List<T> usingItems = new List<T>();

    public void Init(T baseItem)
    {
        this.baseItem = baseItem;
        // Init must run before GetItem; clones are parented wherever the template sat when Init
        // ran.
        this.parent = baseItem.transform.parent;
    }

    private void SetParent(T item)
    {
        item.transform.parent = parent;
    }

    private void SetInitPos(T item)
    {
        item.transform.localPosition = initialPosition;
    }

    public T GetItem()
    {
        T item = null;
        if (availableItems.Count > 0)
        {
            item = availableItems[0];
            usingItems.Add(item);
            availableItems.Remove(item);
        }
        else
        {
            item = GameObject.Instantiate(baseItem) as T;
            usingItems.Add(item);
        }
        SetParent(item);
        SetInitPos(item);
        return item;
    }

    public void Release(T item)
    {
        availableItems.Add(item);
        // Releasing the same item twice adds it to the free list twice, so two later GetItem calls
        // can return the same object.
        usingItems.Remove(item);

        SetParent(item);
        SetInitPos(item);
    }
}
