/*
 * Pools copies of a UI template component. GetItem reuses a released copy or instantiates a new
 * one from the template. Both GetItem and Release put the item under the template's parent
 * RectTransform and reset its local position to zero. Init must be called before GetItem, because
 * it sets both the template and the parent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIResourceInstancePool<T> where T : Component
{
	private RectTransform parent;
	private T baseItem;
	private List<T> availableItems = new List<T>();
	private List<T> usingItems = new List<T>();

	private static Vector3 initialPosition = Vector3.zero;

	public void Init(T baseItem)
	{
		this.baseItem = baseItem;
		// The template must have a parent that carries a RectTransform.
		parent = baseItem.transform.parent.GetComponent<RectTransform>();
	}

	private void SetParent(T item)
	{
		item.GetComponent<RectTransform>().SetParent(parent);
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
            // Released items are reused oldest first, taken from the front of the list.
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

	/// <summary>
	/// Release only moves the item back to the free list and resets its parent and position; it
	/// leaves the item's active state unchanged.
	/// </summary>
	public void Release(T item)
	{
		availableItems.Add(item);
		usingItems.Remove(item);
		SetParent(item);
		SetInitPos(item);
	}
}
