/*
 * Finds heroes in the Heroes array by type, and reads ownership and the current choice from the
 * save data. Buying a hero saves it and then raises OnHeroBuyEvent. Stepping to the next or
 * previous hero hides the current one and saves the new choice.
 */
using UnityEngine;
using System.Linq;

public class HeroControl : MonoBehaviour
{
    public Hero[] Heroes;

    public event System.Action<HeroType> OnHeroBuyEvent;

    public Hero GetHero(HeroType type)
    {
        return Heroes.FirstOrDefault(x => x.Type == type);
    }

    /// <summary>
    /// Re-read from the save data on every access, so the value changes as soon as SavePlayingHero
    /// runs. It is null if no array entry has that type.
    /// </summary>
    public Hero SelectedHero
    {
        get
        {
            return Heroes.FirstOrDefault(x => x.Type == GameInstance.Instance.SaveData.Data.LastPlayedHero);
        }
    }

    public bool HasHero(HeroType type)
    {
        if (GameInstance.Instance.SaveData.OwnHeroTypes.Contains(type))
            return true;

        return false;
    }

    public void OnHeroBuy(HeroType type)
    {
        GameInstance.Instance.SaveData.SaveNewHero(type);
        if (OnHeroBuyEvent != null)
            OnHeroBuyEvent(type);
    }

    /// <summary>
    /// Returns false and changes nothing when the next type in the title UI list is not owned. The
    /// current hero is hidden before saving, because afterwards SelectedHero already points to the
    /// new hero.
    /// </summary>
    public bool SelectNextHero()
    {
        bool res = false;
        HeroType nextHeroType = GameInstance.Instance.UIControl.TitleUI.HeroSelection.HeroTypeList.GetNextHeroType();

        if (GameInstance.Instance.SaveData.OwnHeroTypes.Contains(nextHeroType) == false)
            return res;

        SelectedHero.Hide();

        GameInstance.Instance.SaveData.SavePlayingHero(nextHeroType);
        res = true;

        return res;
    }

    public bool SelectBeforeHero()
    {
        bool res = false;
        HeroType beforeHeroType = GameInstance.Instance.UIControl.TitleUI.HeroSelection.HeroTypeList.GetBeforeHeroType();

        if (GameInstance.Instance.SaveData.OwnHeroTypes.Contains(beforeHeroType) == false)
            return res;

        SelectedHero.Hide();

        GameInstance.Instance.SaveData.SavePlayingHero(beforeHeroType);
        res = true;

        return res;
    }
}
