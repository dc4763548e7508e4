/*
 * Show reveals the selected hero and switches the ball control to BounceBall. Hide only hides the
 * selected hero.
 */
using UnityEngine;

public class ItemUseControlBounceBall
{
    public void Show()
    {
        Hero selectedHero = GameInstance.Instance.HeroControl.SelectedHero;
        selectedHero.Reveal();

        GameInstance.Instance.BallsController.SetBallControl(ItemType.BounceBall);
    }

    public void Hide()
    {
        Hero selectedHero = GameInstance.Instance.HeroControl.SelectedHero;
        selectedHero.Hide();
    }
}
