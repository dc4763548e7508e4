/*
 * Show reveals the selected hero and switches the ball control to Fireball. Hide only hides the
 * selected hero.
 */
using UnityEngine;

public class ItemUseControlFireBall
{
    public void Show()
    {
        Hero selectedHero = GameInstance.Instance.HeroControl.SelectedHero;
        selectedHero.Reveal();

        GameInstance.Instance.BallsController.SetBallControl(ItemType.Fireball);
    }

    public void Hide()
    {
        Hero selectedHero = GameInstance.Instance.HeroControl.SelectedHero;
        selectedHero.Hide();
    }
}
