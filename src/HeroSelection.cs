/*
 * Arranges four hero selection items at bottom, left, top and right slots and rotates them as a
 * ring. Awake records the slot positions from the first four entries of HeroItems. Init places
 * each item by its order in HeroSelectionTypeList. The Turn methods read each item's current
 * position and hand it to its neighbour, so rotations chain without tracking which slot is where.
 * The Fail variants shake each item toward its neighbour instead of moving it, and click boxes of
 * unowned heroes are switched off and on through a counter so nested Disable/Enable pairs restore
 * them only when the outermost pair closes.
 */
using System.Linq;
using UnityEngine;

public class HeroSelection : MonoBehaviour
{
    public HeroSelectionItem[] HeroItems;
    public HeroSelectionTypeList HeroTypeList = new HeroSelectionTypeList();

    /// <summary>
    /// Index into the type list of the item a rotation is keyed from; Init sets it to 0 and nothing
    /// here changes it, so the rotations rely on the current transforms to know the layout.
    /// </summary>
    private int selectedHeroIndex = 0;
    private Vector3 bottomPos;
    private Vector3 leftPos;
    private Vector3 rightPos;
    private Vector3 topPos;
    /// <summary>
    /// Number of DisableClickBoxes calls not yet matched by EnableClickBoxes; the boxes are
    /// re-enabled only when it falls back to zero.
    /// </summary>
    private int disabledCount = 0;

    private void Awake()
    {
        // The slot positions come from the scene placement of HeroItems 0 to 3, so those four must
        // sit at bottom, left, top and right before Awake; Init can later move items to other
        // slots by type.
        bottomPos = HeroItems[0].transform.position;
        leftPos = HeroItems[1].transform.position;
        topPos = HeroItems[2].transform.position;
        rightPos = HeroItems[3].transform.position;
    }

    public void Init()
    {
        HeroTypeList.CreateTypeList();
        var heroTypeList = HeroTypeList.GetList();
        for (int i = 0; i < heroTypeList.Count; i++)
        {
            var heroType = heroTypeList[i];
            // First throws if no item in HeroItems has this type, so every listed type needs a
            // matching item.
            var heroSelectionItem = HeroItems.First(x => x.Type == heroType);
            heroSelectionItem.Init();

            // List order decides the starting slot: index 0 goes to the bottom, 1 to the left, 2
            // to the top, and every index from 3 on to the right.
            if (i == 0)
            {
                heroSelectionItem.SetPosition(bottomPos);
                selectedHeroIndex = i;
            }
            else if (i == 1)
            {
                heroSelectionItem.SetPosition(leftPos);
            }
            else if (i == 2)
            {
                heroSelectionItem.SetPosition(topPos);
            }
            else
            {
                heroSelectionItem.SetPosition(rightPos);
            }
        }
    }

    public void TurnLeft()
    {
        // Example with the Init layout (type0 bottom, type1 left, type2 top, type3 right): each
        // item moves to the next type's position, so type0 goes bottom to left, type1 left to top,
        // type2 top to right and type3 right to bottom.
        var types = HeroTypeList.GetList();
        var type1Pos = HeroItems.First(x => x.Type == types[selectedHeroIndex]).transform.position;
        // The modulo 4 wraps the ring and needs the type list to hold at least four entries.
        var type2Pos = HeroItems.First(x => x.Type == types[(selectedHeroIndex + 1) % 4]).transform.position;
        var type3Pos = HeroItems.First(x => x.Type == types[(selectedHeroIndex + 2) % 4]).transform.position;
        var type4Pos = HeroItems.First(x => x.Type == types[(selectedHeroIndex + 3) % 4]).transform.position;

        // All four start positions are captured before any Move call, because each Move starts a
        // tween that changes a transform.
        HeroItems.First(x => x.Type == types[(selectedHeroIndex + 0) % 4]).Move(type1Pos, type2Pos);
        HeroItems.First(x => x.Type == types[(selectedHeroIndex + 1) % 4]).Move(type2Pos, type3Pos);
        HeroItems.First(x => x.Type == types[(selectedHeroIndex + 2) % 4]).Move(type3Pos, type4Pos);
        HeroItems.First(x => x.Type == types[(selectedHeroIndex + 3) % 4]).Move(type4Pos, type1Pos);
    }

    public void TurnRight()
    {
        var types = HeroTypeList.GetList();
        var type1Pos = HeroItems.First(x => x.Type == types[selectedHeroIndex]).transform.position;
        var type2Pos = HeroItems.First(x => x.Type == types[(selectedHeroIndex + 1) % 4]).transform.position;
        var type3Pos = HeroItems.First(x => x.Type == types[(selectedHeroIndex + 2) % 4]).transform.position;
        var type4Pos = HeroItems.First(x => x.Type == types[(selectedHeroIndex + 3) % 4]).transform.position;

        // Mirror of TurnLeft: each item goes to the previous type's position, so with the Init
        // layout type0 goes bottom to right and type1 left to bottom.
        HeroItems.First(x => x.Type == types[(selectedHeroIndex + 0) % 4]).Move(type1Pos, type4Pos);
        HeroItems.First(x => x.Type == types[(selectedHeroIndex + 1) % 4]).Move(type2Pos, type1Pos);
        HeroItems.First(x => x.Type == types[(selectedHeroIndex + 2) % 4]).Move(type3Pos, type2Pos);
        HeroItems.First(x => x.Type == types[(selectedHeroIndex + 3) % 4]).Move(type4Pos, type3Pos);
    }

    public void TurnLeftFail()
    {
        var types = HeroTypeList.GetList();
        var type1Pos = HeroItems.First(x => x.Type == types[selectedHeroIndex]).transform.position;
        var type2Pos = HeroItems.First(x => x.Type == types[(selectedHeroIndex + 1) % 4]).transform.position;
        var type3Pos = HeroItems.First(x => x.Type == types[(selectedHeroIndex + 2) % 4]).transform.position;
        var type4Pos = HeroItems.First(x => x.Type == types[(selectedHeroIndex + 3) % 4]).transform.position;

        // Same pairing as TurnLeft, but MoveFail only shakes each item toward its neighbour rather
        // than moving it into the next slot.
        HeroItems.First(x => x.Type == types[(selectedHeroIndex + 0) % 4]).MoveFail(type1Pos, type2Pos);
        HeroItems.First(x => x.Type == types[(selectedHeroIndex + 1) % 4]).MoveFail(type2Pos, type3Pos);
        HeroItems.First(x => x.Type == types[(selectedHeroIndex + 2) % 4]).MoveFail(type3Pos, type4Pos);
        HeroItems.First(x => x.Type == types[(selectedHeroIndex + 3) % 4]).MoveFail(type4Pos, type1Pos);
    }

    public void TurnRightFail()
    {
        var types = HeroTypeList.GetList();
        var type1Pos = HeroItems.First(x => x.Type == types[selectedHeroIndex]).transform.position;
        var type2Pos = HeroItems.First(x => x.Type == types[(selectedHeroIndex + 1) % 4]).transform.position;
        var type3Pos = HeroItems.First(x => x.Type == types[(selectedHeroIndex + 2) % 4]).transform.position;
        var type4Pos = HeroItems.First(x => x.Type == types[(selectedHeroIndex + 3) % 4]).transform.position;

        // Same pairing as TurnRight, using the shake instead of the move.
        HeroItems.First(x => x.Type == types[(selectedHeroIndex + 0) % 4]).MoveFail(type1Pos, type4Pos);
        HeroItems.First(x => x.Type == types[(selectedHeroIndex + 1) % 4]).MoveFail(type2Pos, type1Pos);
        HeroItems.First(x => x.Type == types[(selectedHeroIndex + 2) % 4]).MoveFail(type3Pos, type2Pos);
        HeroItems.First(x => x.Type == types[(selectedHeroIndex + 3) % 4]).MoveFail(type4Pos, type3Pos);
    }

    public bool CheckLastTweenDone()
    {
        // Returns true only when every item's last tween has completed or none was ever started.
        for (int i = 0; i < HeroItems.Length; i++)
        {
            if (!HeroItems[i].CheckLastTweenDone())
            {
                return false;
            }
        }

        return true;
    }

    public void EnableClickBoxes()
    {
        // Decrementing first means only the call that closes the outermost DisableClickBoxes
        // re-enables anything; two disables followed by one enable leave the boxes off.
        disabledCount--;

        if (disabledCount == 0)
        {
            for (int i = 0; i < HeroItems.Length; i++)
            {
                var heroSelectionItem = HeroItems[i];

                // Owned heroes keep their box off, matching HeroSelectionItem.Init and OnHeroBuy.
                if (!GameInstance.Instance.SaveData.OwnHeroTypes.Contains(heroSelectionItem.Type))
                {
                    heroSelectionItem.ClickBox.Enable();
                }
            }
        }
    }

    public void DisableClickBoxes()
    {
        // Only the first, unnested call touches the boxes; later calls just raise the count.
        if (disabledCount == 0)
        {
            for (int i = 0; i < HeroItems.Length; i++)
            {
                var heroSelectionItem = HeroItems[i];
                heroSelectionItem.ClickBox.Disable();
            }
        }

        disabledCount++;
    }
}
