/*
 * Holds one use-control per item type. SelectItemType records the type, updates the inventory
 * highlight and the save data, hides every use-control, and then shows the control for the chosen
 * type.
 */
using UnityEngine;

public class SelectedItemControl
{
    public ItemType SelectedItemType { get; private set; }

    public ItemUseControlShuriken ShurikenControl = new ItemUseControlShuriken();
    public ItemUseControlBall BallControl = new ItemUseControlBall();
    public ItemUseControlBounceBall BounceBallControl = new ItemUseControlBounceBall();
    public ItemUseControlFireBall FireBallControl = new ItemUseControlFireBall();

    public void SelectItemType(ItemType type)
    {
        SelectedItemType = type;
        GameInstance.Instance.Inventory.OnItemSelected(type);
        GameInstance.Instance.SaveData.SaveSelectedItem(type);

        // Everything is hidden first so that the chosen control reveals only what it needs. For
        // example, choosing Ball hides the shuriken clones and the hero, then reveals the hero
        // again. A type missing from the switch leaves everything hidden.
        HideAll();

        switch (type)
        {
            case ItemType.Ball:
                BallControl.Show();
                break;
            case ItemType.BounceBall:
                BounceBallControl.Show();
                break;
            case ItemType.Shuriken:
                ShurikenControl.Show();
                break;
            case ItemType.Fireball:
                FireBallControl.Show();
                break;
        }
    }

    private void HideAll()
    {
        BallControl.Hide();
        BounceBallControl.Hide();
        ShurikenControl.Hide();
        FireBallControl.Hide();
    }
}
