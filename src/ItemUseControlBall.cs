/*
 * Show reveals the selected hero and switches the ball control to Ball. Hide only hides the
 * selected hero.
 */
using UnityEngine;

public class ItemUseControlBall
{
    public void Show()
    {
        Hero selectedHero = GameInstance.Instance.HeroControl.SelectedHero;
        selectedHero.Reveal();

        GameInstance.Instance.BallsController.SetBallControl(ItemType.Ball);
    }

    public void Hide()
    {
        Hero selectedHero = GameInstance.Instance.HeroControl.SelectedHero;
        selectedHero.Hide();
    }
}
