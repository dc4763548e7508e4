/*
 * One hero on the selection ring: it shows a dark material and an active shop click box while its
 * hero type is unowned, switches to its original material when that type is bought, and forwards
 * ring movement to a HeroSelectionItemMoveContrl bound to its own transform.
 */
using UnityEngine;

public class HeroSelectionItem : MonoBehaviour
{
    public Hero Hero;
    public HeroType Type;
    public Material BlackMat;
    public Material OriMat;
    public Renderer Renderer;
    public HeroSelectionClickBox ClickBox;
    public HeroSelectionItemSpeechBubble SpeechBubble;
    private HeroSelectionItemMoveContrl moveControl;

    private void Awake()
    {
        moveControl = new HeroSelectionItemMoveContrl(transform);
    }

    private void Start()
    {
        // Subscribed in Start and removed in OnDestroy, so each item receives every buy event
        // while it exists and filters by Type in OnHeroBuy.
        GameInstance.Instance.HeroControl.OnHeroBuyEvent += OnHeroBuy;
    }

    private void OnDestroy()
    {
        GameInstance.Instance.HeroControl.OnHeroBuyEvent -= OnHeroBuy;
    }

    public void Init()
    {
        // Owned heroes keep whatever material the Renderer already has; only unowned ones are
        // darkened here.
        if (!GameInstance.Instance.SaveData.OwnHeroTypes.Contains(Type))
        {
            Renderer.material = BlackMat;
            ClickBox.Enable();
        }
        else
        {
            ClickBox.Disable();
        }

        // Restarts the idle and speech cycle each time Init runs.
        SpeechBubble.RunSpeechBubbleSystem();
    }

    public void OnHeroBuy(HeroType type)
    {
        if (Type == type)
        {
            Renderer.material = OriMat;
            ClickBox.Disable();
        }
    }

    public void SetPosition(Vector3 pos)
    {
        this.transform.position = pos;
    }

    public void Move(Vector3 basePos, Vector3 tarPos)
    {
        moveControl.Move(basePos, tarPos);
    }

    public void MoveFail(Vector3 basePos, Vector3 tarPos)
    {
        moveControl.MoveFail(basePos, tarPos);
    }

    public bool CheckLastTweenDone()
    {
        // Returns true before the first move, because the controller has no tweener yet.
        return moveControl.CheckTweenerDone();
    }
}
