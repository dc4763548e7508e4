/*
 * Shows seven EffectRobot hero clones placed across x positions, created from the hero pool on
 * first need, and switches the ball control to Shuriken. A throw starts every clone's throw clip
 * and fires the balls. IsBallFired is reset on each Show and set by OnBallFired.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemUseControlShuriken
{
    public const int ShurikenCloneCount = 7;   

    private List<Hero> heroClones = new List<Hero>();

    public bool IsBallFired { get; private set; }

    /// <summary>
    /// Entry i is the x passed to clone i's Init, so the array needs at least ShurikenCloneCount
    /// entries.
    /// </summary>
    public static float[] ClonePosXList =
    {
        3f,
        2f,
        1f,
        0f,
        -1f,
        -2f,
        -3f
    };

    public void Show()
    {
        IsBallFired = false;
        SetClones();

        for (int i = 0; i < heroClones.Count; i++)
        {
            heroClones[i].Reveal();
        }

        GameInstance.Instance.BallsController.SetBallControl(ItemType.Shuriken);
    }

    public void Hide()
    {
        for (int i = 0; i < heroClones.Count; i++)
        {
            heroClones[i].Hide();
        }
    }

    private void SetClones()
    {
        // Creates only the clones still missing, so clones persist between calls. The first call
        // makes 7, at x 3 down to -3. Later calls make none but still reset each clone to idle.
        int startIndex = heroClones.Count;
        for (int i = 0; i < ShurikenCloneCount -startIndex; i++)
        {
            Hero clone = GameInstance.Instance.ResourceControlManager.HeroResourceControl.CreateHero(HeroType.EffectRobot);
            clone.Init(ClonePosXList[i + startIndex]);

            heroClones.Add(clone);

            UITextDigit countDigit = clone.gameObject.GetComponent<UITextDigit>();
            // Each clone's digit component is registered once, at creation, with the shared
            // shuriken count number.
            GameInstance.Instance.ShurikenBallCountNumber.AddDigitComponent(countDigit);
        }

        for (int i = 0; i < heroClones.Count; i++)
        {
            heroClones[i].SetIdle();
        }
    }

    public void BeginThrowBall()
    {
        for (int i = 0; i < heroClones.Count; i++)
        {
            heroClones[i].BeginThrowBallWithoutWait();
        }

        GameInstance.Instance.BallsController.FireBallsAfterHeroThrowAnimation();
    }

    public void OnBallFired()
    {
        IsBallFired = true;
    }
}
