/*
 * Keeps one hero pool for each HeroType, keyed by each template's Type. CreateHero draws from the
 * pool for a type, and RemoveHero returns a hero to the pool matching its Type.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroResourceControl : MonoBehaviour
{
    public Hero[] BaseItems;

    private Dictionary<HeroType, ResourceInstancePool<Hero>> instancePools;

    private void Awake()
    {
        instancePools = new Dictionary<HeroType, ResourceInstancePool<Hero>>();
        for (int i = 0; i < BaseItems.Length; i++)
        {
            HeroType type = BaseItems[i].Type;
            // If two templates share a Type, the later one replaces the earlier pool.
            instancePools[type] = new ResourceInstancePool<Hero>();
            instancePools[type].Init(BaseItems[i]);
        }
    }

    public Hero CreateHero(HeroType type)
    {
        Hero item = instancePools[type].GetItem();        

        return item;
    }

    public void RemoveHero(Hero item)
    {
        instancePools[item.Type].Release(item);
    }
}
