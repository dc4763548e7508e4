/*
 * Builds an ordered list of hero types and steps through it in a cycle. CreateTypeList must run
 * first: it puts the last played hero at the front, then the owned heroes, then any of enum values
 * 0 to 3 still missing. The next and previous getters find the last played hero in that list and
 * return its neighbour, wrapping at either end.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroSelectionTypeList
{
    List<HeroType> heroTypeList = new List<HeroType>();


    public HeroSelectionTypeList()
    {
    }

    public void CreateTypeList()
    {
        heroTypeList.Clear();

        HeroType playedHero = GameInstance.Instance.SaveData.Data.LastPlayedHero;

        List<HeroType> ownHerolist = GameInstance.Instance.SaveData.OwnHeroTypes;

        //Add last played hero type first
        heroTypeList.Add(playedHero);

        //Add all hero type from save data
        for (int i = 0; i < ownHerolist.Count; i++)
        {
            HeroType item = ownHerolist[i];
            // The last played hero is already at the front, so it is not added again.
            if (item == playedHero)
                continue;
            heroTypeList.Add(item);
        }

        //In case we have a missing hero type in our list, we add it
        for (int i = 0; i < 4; i++)
        {
            HeroType item = (HeroType)i;
            if (!heroTypeList.Contains(item))
            {
                heroTypeList.Add(item);
            }
        }
    }

    public List<HeroType> GetList()
    {
        return heroTypeList;
    }

    public HeroType GetNextHeroType()
    {
        HeroType playedHero = GameInstance.Instance.SaveData.Data.LastPlayedHero;
        // If the hero is absent, IndexOf gives -1, so this returns the first entry.
        int index = heroTypeList.IndexOf(playedHero);
        index++;
        if (index >= heroTypeList.Count)
          index = 0;

        return heroTypeList[index];
    }

    public HeroType GetBeforeHeroType()
    {
        HeroType playedHero = GameInstance.Instance.SaveData.Data.LastPlayedHero;
        // If the hero is absent, index becomes -2, so this returns the last entry.
        int index = heroTypeList.IndexOf(playedHero);
        index--;
        if (index < 0)
            index = heroTypeList.Count -1;

        return heroTypeList[index];
    }
}
