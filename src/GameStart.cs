/*
 * Builds the game scene in code and wires every component field and button listener by hand,
 * threading one GameInstance through the builders so each stores what it makes into that
 * instance's fields. The builders depend on order: BuildUI takes the carousel returned by
 * BuildCarousel and writes the HP number pool into the ResourceControlManager that BuildResources
 * set, so those calls keep their sequence. Root records each top-level object inactive, Child and
 * UI nest objects under them, and Panel hides screens. Anim, Mat and Mesh attach clips, materials
 * and renderers. BuildScene ends by activating the recorded roots in creation order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The start. Unity would load a scene; no scene file is written, so this builds the same scene at
/// run time with plain engine calls, then lets the engine run it. Every root is made inactive while
/// it is filled in, and the roots are activated in order at the end, GameInstance first, so its
/// Awake runs before every other script's. Missing art is a blank placeholder: named blank sprites,
/// plain materials with the colours the scripts read, clips without curves.
/// </summary>
public static class GameStart
{
    /// <summary>
    /// Every object made by Root, in creation order. BuildScene clears it first, so a second build
    /// activates only its own objects.
    /// </summary>
    private static readonly List<GameObject> roots = new List<GameObject>();

    public static void BuildScene()
    {
        roots.Clear();
        var gameInstanceObject = Root("GameInstance");
        var game = gameInstanceObject.AddComponent<GameInstance>();
        // HotKey shares the GameInstance object, so it wakes in the same activation as
        // GameInstance.
        game.HotKey = gameInstanceObject.AddComponent<HotKey>();

        var managers = Root("Managers");
        game.CoinControl = Child("CoinControl", managers).AddComponent<CoinControl>();
        game.SoundControl = Child("SoundControl", managers).AddComponent<SoundControl>();
        game.IAPControl = Child("IAPControl", managers).AddComponent<IAPControl>();
        game.ShurikenBallCountNumber = Child("ShurikenBallCount", managers).AddComponent<ShurikenBallCountControl>();

        var camera = Root("Main Camera");
        // The MainCamera tag is what Camera.main looks up, and the host's touch command converts
        // through Camera.main.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>().orthographicSize = 6.4f;

        // BuildUI reads game.ResourceControlManager, which BuildResources sets, and takes the
        // carousel from BuildCarousel, so these keep their order.
        BuildStage(game);
        BuildHeroes(game);
        BuildBalls(game);
        var carousel = BuildCarousel();
        BuildResources(game);
        BuildUI(game, carousel);

        // Roots activate in the order Root made them, GameInstance's first. Objects left inactive
        // inside them, such as panels and templates, stay off.
        foreach (var root in roots)
        {
            root.SetActive(true);
        }
    }

    private static void BuildStage(GameInstance game)
    {
        var stage = Root("Stage");
        // BlockGroup starts at (3, 4.5). The host identifies placed blocks and items by this exact
        // parent.
        game.BlockGroup = Child("BlockGroup", stage, 3f, 4.5f, 0f).transform;

        var walls = Child("Walls", stage);
        // The bottom wall is 8 wide and 0.2 thick, centred at y -4.95, so its top edge is at
        // -4.85.
        var bottom = Child("BottomWall", walls, 0f, -4.95f, 0f);
        bottom.AddComponent<BoxCollider2D>().size = new Vector2(8f, 0.2f);
        bottom.AddComponent<BottomWall>();
        var side = Child("SideWall", walls);
        // Two colliders are added in this order. The host's hit command takes index 0 for the left
        // side and index 1 for the right.
        side.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 12f);
        side.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 12f);
        game.SideWall = side.AddComponent<SideWall>();
        // TopWall gets a collider only, with no script, at y 4.1.
        Child("TopWall", walls, 0f, 4.1f, 0f).AddComponent<BoxCollider2D>().size = new Vector2(8f, 0.2f);

        // Local z 5 puts the backgrounds behind the stage.
        var background = Child("StageBackground", stage, 0f, 0f, 5f);
        var control = background.AddComponent<StageBackgroundControl>();
        var themes = new GameObject[5];
        // One background per StageType value from 0 to 4, named after it. Red runs 0, 0.2, 0.4,
        // 0.6, 0.8, so index 2 gets colour (0.4, 0.5, 0.3).
        for (int i = 0; i < themes.Length; i++)
        {
            themes[i] = Child("Background" + (StageType)i, background);
            Mesh(themes[i], Mat("Background" + (StageType)i, new Color(0.2f * i, 0.5f, 0.3f), false));
        }
        // Only the fourth background gets the tiled-texture animation.
        themes[3].AddComponent<AnimateTiledTexture>();
        // StageType1 to StageType5 map to background indexes 0 to 4.
        control.StageType1 = themes[0];
        control.StageType2 = themes[1];
        control.StageType3 = themes[2];
        control.StageType4 = themes[3];
        control.StageType5 = themes[4];
        control.ChangeEffect = Child("ChangeEffect", background).AddComponent<ParticleSystem>();
        game.StageBackgroundControl = control;
    }

    private static void BuildHeroes(GameInstance game)
    {
        var heroes = Root("HeroControl");
        game.HeroControl = heroes.AddComponent<HeroControl>();
        game.HeroControl.Heroes = new Hero[4];
        // HeroType values 0 to 3, each switched off after it is built, so no hero shows at start.
        for (int i = 0; i < 4; i++)
        {
            game.HeroControl.Heroes[i] = MakeHero((HeroType)i, heroes);
            game.HeroControl.Heroes[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A hero: Body under it, and on the animated model the clips, the animation control and the
    /// throw event's receiver.
    /// </summary>
    private static Hero MakeHero(HeroType type, GameObject parent)
    {
        // The order is hero object, then Body, then Model. The renderer, clips and animation
        // scripts all sit on Model.
        var heroObject = Child(type.ToString(), parent);
        var body = Child("Body", heroObject);
        var model = Child("Model", body);
        Mesh(model, Mat(type.ToString(), new Color(0.9f, 0.7f, 0.5f), false));
        // idle00, idle01 and run loop; get, dead and throw play once. No default clip is set.
        var animation = Anim(model, null, "idle00*", "idle01*", "run*", "get", "dead", "throw");
        // At 0.1 seconds into throw, the engine calls ThrowBallByAnimation on the components of
        // the object that holds the Animation. That is Model, where the key-function control is
        // added.
        animation.GetClip("throw").AddEvent(new AnimationEvent { functionName = "ThrowBallByAnimation", time = 0.1f });
        var animationControl = model.AddComponent<HeroAnimationControl>();
        animationControl.Animation = animation;
        model.AddComponent<HeroAnimationKeyFunctionControl>();
        var hero = heroObject.AddComponent<Hero>();
        hero.Type = type;
        // Body is the transform whose x the host prints for the hero.
        hero.Body = body.transform;
        hero.AnimationControl = animationControl;
        return hero;
    }

    private static void BuildBalls(GameInstance game)
    {
        var root = Root("BallsController");
        var balls = root.AddComponent<BallsController>();
        // The input control shares the BallsController object.
        balls.InputControl = root.AddComponent<UserInputBallControl>();

        var single = Child("SingleBallControl", root);
        balls.SingleBallControl = single.AddComponent<SingleBallControl>();
        var posObj = Child("PosObj", single);
        // The world position is set after parenting, so PosObj lands exactly on
        // Ball.BallInitPosition.
        posObj.transform.position = Ball.BallInitPosition;
        balls.SingleBallControl.PosObj = posObj.transform;
        balls.SingleBallControl.BounceBallEffect = Child("BounceBallEffect", single, 0f, -4.7f, -1f);
        // The single ball set gets 10 guide dots; each shuriken lane gets 5.
        balls.SingleBallControl.GuideBallsControl = Guide("Guide", single, 10);

        var shuriken = Child("ShurikenCloneControl", root);
        balls.ShurikenControl = shuriken.AddComponent<ShurikenCloneControl>();
        balls.ShurikenControl.shurikenPosObjs = new List<Transform>();
        balls.ShurikenControl.GuideBallsControls = new List<GuideBallsControl>();
        // Lane i and guide i share an index, one pair for each of the
        // ItemUseControlShuriken.ShurikenCloneCount clones. The host finds shuriken balls by these
        // lane transforms.
        for (int i = 0; i < ItemUseControlShuriken.ShurikenCloneCount; i++)
        {
            balls.ShurikenControl.shurikenPosObjs.Add(Child("Lane" + i, shuriken).transform);
            balls.ShurikenControl.GuideBallsControls.Add(Guide("Guide" + i, shuriken, 5));
        }
        game.BallsController = balls;
    }

    private static GuideBallsControl Guide(string name, GameObject parent, int dots)
    {
        var guideObject = Child(name, parent);
        var guide = guideObject.AddComponent<GuideBallsControl>();
        guide.GuideBalls = new Transform[dots];
        // Every dot starts inactive; show counts the active ones.
        for (int i = 0; i < dots; i++)
        {
            var dot = Child("Dot" + i, guideObject);
            Mesh(dot, Mat("GuideDot", Color.white, false));
            dot.SetActive(false);
            guide.GuideBalls[i] = dot.transform;
        }
        return guide;
    }

    /// <summary>
    /// The title's hero carousel: four display heroes in the bottom, left, top and right slots,
    /// each with a speech bubble and a click box.
    /// </summary>
    private static HeroSelection BuildCarousel()
    {
        var root = Root("HeroSelection");
        // Slot i holds HeroType i: index 0 at the bottom, then left, top and right.
        var slots = new[] { new Vector3(0f, -2.5f, 0f), new Vector3(-2.5f, 0f, 0f), new Vector3(0f, 2.5f, 0f), new Vector3(2.5f, 0f, 0f) };
        var items = new HeroSelectionItem[4];
        for (int i = 0; i < 4; i++)
        {
            var type = (HeroType)i;
            var itemObject = Child("HeroSelectionItem" + type, root);
            itemObject.transform.position = slots[i];
            var item = itemObject.AddComponent<HeroSelectionItem>();
            item.Type = type;
            // Each display hero is a separate hero nested under its item, apart from the heroes
            // HeroControl holds.
            item.Hero = MakeHero(type, itemObject);
            // MakeHero gives a renderer only to Model, so the first renderer found, inactive ones
            // included, is that model's. OriMat records its material before any swap.
            item.Renderer = item.Hero.GetComponentsInChildren<Renderer>(true)[0];
            item.OriMat = item.Renderer.sharedMaterial;
            // Each item gets its own black material, and the host tests for locked heroes by
            // reference against it.
            item.BlackMat = Mat("Black", Color.black, false);

            var clickBox = Child("ClickBox", itemObject);
            item.ClickBox = clickBox.AddComponent<HeroSelectionClickBox>();
            // A 3D BoxCollider, 2 by 2 by 2, rather than a 2D collider.
            var box = clickBox.AddComponent<BoxCollider>();
            box.size = new Vector3(2f, 2f, 2f);
            item.ClickBox.Collider = box;

            var bubble = Child("SpeechBubble", itemObject, 0f, 1.2f, 0f);
            item.SpeechBubble = bubble.AddComponent<HeroSelectionItemSpeechBubble>();
            item.SpeechBubble.SpeechBubble = Child("Bubble", bubble);
            item.SpeechBubble.Hero = item.Hero;
            items[i] = item;
        }
        var selection = root.AddComponent<HeroSelection>();
        selection.HeroItems = items;
        return selection;
    }

    private static void BuildResources(GameInstance game)
    {
        var root = Root("ResourceControlManager");
        // The pool root sits 50 units above the play area, and every template below is made there.
        root.transform.position = new Vector3(0f, 50f, 0f);
        var manager = root.AddComponent<ResourceControlManager>();
        game.ResourceControlManager = manager;

        var blocks = Child("BlockResourceControl", root);
        manager.BlockResourceControl = blocks.AddComponent<BlockResourceControl>();
        var blockTypes = (BlockType[])Enum.GetValues(typeof(BlockType));
        // One template per BlockType value in enum order, Empty and the bosses included. Because
        // the values are implicit from 0, BaseItems[(int)type] is that type's template.
        manager.BlockResourceControl.BaseItems = new Block[blockTypes.Length];
        for (int i = 0; i < blockTypes.Length; i++)
        {
            manager.BlockResourceControl.BaseItems[i] = MakeBlock(blockTypes[i], blocks);
        }

        var ballControl = Child("BallResourceControl", root);
        manager.BallResourceControl = ballControl.AddComponent<BallResourceControl>();
        manager.BallResourceControl.BaseItem = MakeBall(ballControl);

        var ballItems = Child("BallItemResourceControl", root);
        manager.BallItemResourceControl = ballItems.AddComponent<BallItemResourceControl>();
        var ballItemObject = Child("BallItem", ballItems);
        var ballItem = ballItemObject.AddComponent<BallItem>();
        ballItem.MeshObject = Child("Mesh", ballItemObject);
        Mesh(ballItem.MeshObject, Mat("BallItem", Color.white, false));
        var ballItemCollider = ballItemObject.AddComponent<CircleCollider2D>();
        // The item collider is a trigger circle of radius 0.3.
        ballItemCollider.isTrigger = true;
        ballItemCollider.radius = 0.3f;
        ballItem.Collider = ballItemCollider;
        // idle loops and disappear plays once; no default clip.
        ballItem.Animation = Anim(ballItemObject, null, "idle*", "disappear");
        manager.BallItemResourceControl.BaseItem = ballItem;

        var gauges = Child("HPGaugeResourceControl", root);
        manager.HPGaugeResourceControl = gauges.AddComponent<HPGaugeResourceControl>();
        var gauge = Child("HPGauge", gauges);
        Mesh(Child("Bar", gauge), Mat("HPGauge", new Color(0.2f, 0.9f, 0.2f), false));
        manager.HPGaugeResourceControl.BaseItem = gauge.AddComponent<HPGauge>();

        var destroying = Child("DestroyingEffectResourceControl", root);
        manager.DestroyingEffectResourceControl = destroying.AddComponent<DestroyingEffectResourceControl>();
        var effectObject = Child("DestroyingEffect", destroying);
        var effect = effectObject.AddComponent<DestroyingEffect>();
        effect.ParticleMain = Child("Main", effectObject).AddComponent<ParticleSystem>();
        effect.ParticleSub1 = Child("Sub1", effectObject).AddComponent<ParticleSystem>();
        effect.ParticleSub2 = Child("Sub2", effectObject).AddComponent<ParticleSystem>();
        // The effect templates start inactive, unlike the block, ball, item and gauge templates
        // above.
        effectObject.SetActive(false);
        manager.DestroyingEffectResourceControl.BaseEffect = effect;

        var destroyingBoss = Child("DestroyingEffectBossResourceControl", root);
        manager.DestroyingEffectBossResourceControl = destroyingBoss.AddComponent<DestroyingEffectBossResourceControl>();
        var bossEffectObject = Child("DestroyingEffectBoss", destroyingBoss);
        var bossEffect = bossEffectObject.AddComponent<DestroyingEffectBoss>();
        bossEffect.ParticleMain = Child("Main", bossEffectObject).AddComponent<ParticleSystem>();
        bossEffect.ParticleSub1 = Child("Sub1", bossEffectObject).AddComponent<ParticleSystem>();
        bossEffect.ParticleSub2 = Child("Sub2", bossEffectObject).AddComponent<ParticleSystem>();
        bossEffect.ParticleSub3 = Child("Sub3", bossEffectObject).AddComponent<ParticleSystem>();
        bossEffectObject.SetActive(false);
        manager.DestroyingEffectBossResourceControl.BaseEffect = bossEffect;

        var coins = Child("RewardCoinEffectResourceControl", root);
        manager.RewardCoinEffectResourceControl = coins.AddComponent<RewardCoinEffectResourceControl>();
        var coinObject = Child("RewardCoinEffect", coins);
        var coinEffect = coinObject.AddComponent<RewardCoinEffect>();
        // reward is both the only clip and the default that Play() starts.
        coinEffect.Animation = Anim(coinObject, "reward", "reward");
        coinObject.SetActive(false);
        manager.RewardCoinEffectResourceControl.BaseEffect = coinEffect;

        var itemEffects = Child("RewardItemEffectResourceControl", root);
        manager.RewardItemEffectResourceControl = itemEffects.AddComponent<RewardItemEffectResourceControl>();
        var itemObject = Child("RewardItemEffect", itemEffects);
        var itemEffect = itemObject.AddComponent<RewardItemEffect>();
        itemEffect.Animation = Anim(itemObject, "reward", "reward");
        // The renderer starts with no material. The three materials below are kept on the effect.
        itemEffect.Renderer = Mesh(itemObject, null);
        itemEffect.Shuriken = Mat("Shuriken", Color.white, false);
        itemEffect.Fireball = Mat("Fireball", Color.red, false);
        itemEffect.Bounceball = Mat("BounceBall", new Color(0.3f, 0.6f, 1f), false);
        itemObject.SetActive(false);
        manager.RewardItemEffectResourceControl.BaseEffect = itemEffect;

        var beams = Child("FireballFireBeamEffectResourceControl", root);
        manager.FireballFireBeamEffectResourceControl = beams.AddComponent<FireballFireBeamEffectResourceControl>();
        var beamObject = Child("FireballFireBeamEffect", beams);
        var beam = beamObject.AddComponent<FireballFireBeamEffect>();
        beam.Animation = Anim(beamObject, null, "beam");
        beamObject.SetActive(false);
        manager.FireballFireBeamEffectResourceControl.BaseEffect = beam;

        var heroes = Child("HeroResourceControl", root);
        manager.HeroResourceControl = heroes.AddComponent<HeroResourceControl>();
        // The effect robot is built like any hero, plus a TextMesh one unit above it. The host
        // prints that text as ShurikenCount.
        var robot = MakeHero(HeroType.EffectRobot, heroes);
        var digit = robot.gameObject.AddComponent<UITextDigit>();
        digit.TextMesh = Child("Count", robot.gameObject, 0f, 1f, 0f).AddComponent<TextMesh>();
        manager.HeroResourceControl.BaseItems = new[] { robot };

        var sprites = Child("SpriteResourceControl", root);
        manager.SpriteResourceControl = sprites.AddComponent<SpriteResourceControl>();
        manager.SpriteResourceControl.Sprites = MakeSprites();
    }

    /// <summary>
    /// A block template named Block&lt;Type&gt;: the model, the collider on a child, the clips; a
    /// chest's collider is a trigger that opens it, and the chest starts hidden.
    /// </summary>
    private static Block MakeBlock(BlockType type, GameObject parent)
    {
        var blockObject = Child("Block" + type, parent);
        var block = blockObject.AddComponent<Block>();
        block.MeshObject = Child("Mesh", blockObject);
        Mesh(block.MeshObject, Mat("Block" + type, new Color(0.5f, 0.5f, 0.8f), true));
        var colliderObject = Child("Collider", blockObject);
        var collider = colliderObject.AddComponent<BoxCollider2D>();
        block.Collider = collider;
        if (type == BlockType.Treasurechest)
        {
            collider.isTrigger = true;
            colliderObject.AddComponent<TreasureChestColliderControl>().TreasureBox = block;
            // A chest stays hidden and without collision until its row has dropped.
            collider.enabled = false;
            block.MeshObject.SetActive(false);
        }
        block.Animation = Anim(blockObject, null, "idle*", "damage", "appear", "disappear", "eat");
        return block;
    }

    private static Ball MakeBall(GameObject parent)
    {
        var ballObject = Child("Ball", parent);
        var ball = ballObject.AddComponent<Ball>();
        ball.Transform = ballObject.transform;
        ball.IgnoreCollisionTargets = new Collider2D[0];
        ball.Collider = ballObject.AddComponent<CircleCollider2D>();
        ball.Collider.enabled = false;
        ball.Rigidbody = ballObject.AddComponent<Rigidbody2D>();
        var typeControl = ballObject.AddComponent<BallTypeControl>();
        typeControl.BallMaterial = Mat("Ball", Color.white, false);
        typeControl.ShurikenMaterial = Mat("Shuriken", Color.white, false);
        typeControl.BounceBallMaterial = Mat("BounceBall", new Color(0.3f, 0.6f, 1f), false);
        typeControl.FireBallMaterial = Mat("Fireball", Color.red, false);
        ball.Renderer = Mesh(ballObject, typeControl.BallMaterial);
        typeControl.Renderer = ball.Renderer;
        typeControl.Collider = ball.Collider;
        typeControl.Rigidbody = ball.Rigidbody;
        ball.TypeControl = typeControl;
        return ball;
    }

    /// <summary>
    /// A blank sprite for every sprite name the scripts ask for.
    /// </summary>
    private static List<Sprite> MakeSprites()
    {
        // The four sound sprite names come first; the host prints the name of the sprite a sound
        // button shows.
        var names = new List<string> { "ui_sound_on", "ui_sound_on_on", "ui_sound_off", "ui_sound_off_on" };
        foreach (ItemType type in Enum.GetValues(typeof(ItemType)))
        {
            names.Add(ItemTypeProcedure.ImageName(type));
            names.Add(ItemTypeProcedure.ImageTouchOnName(type));
            names.Add(ItemTypeProcedure.ImageUnavailableName(type));
            names.Add(ItemTypeProcedure.ItemGuideTitleName(type));
        }
        foreach (StartShopItemType type in Enum.GetValues(typeof(StartShopItemType)))
        {
            names.Add(StartShopItemTypeImageNameProcedure.GetEnabledItemIconSpriteName(type));
            names.Add(StartShopItemTypeImageNameProcedure.GetDisabledItemIconSpriteName(type));
            names.Add(StartShopItemTypeImageNameProcedure.GetDescriptionSpriteName(type));
        }
        var sprites = new List<Sprite>();
        foreach (var name in names)
        {
            // Empty names and names already made are skipped, so two types asking for the same
            // name share one sprite.
            if (name.Length > 0 && sprites.Find(s => s.name == name) == null)
            {
                // Each sprite is a 1 by 1 texture.
                var sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
                sprite.name = name;
                sprites.Add(sprite);
            }
        }
        return sprites;
    }

    private static void BuildUI(GameInstance game, HeroSelection carousel)
    {
        var canvas = Root("Canvas", typeof(RectTransform));
        // The canvas is 720 by 1280; its RectTransform comes from Root's component list.
        game.Canvas = (RectTransform)canvas.transform;
        game.Canvas.sizeDelta = new Vector2(720f, 1280f);

        var uiControl = UI("UIControl", canvas).AddComponent<UIControl>();
        game.UIControl = uiControl;
        var sns = UI("SNSShare", canvas).AddComponent<SNSShare>();
        var rank = UI("SocialRank", canvas).AddComponent<SocialRank>();
        var achievement = UI("SocialAchievement", canvas).AddComponent<SocialAchievement>();
        var soundObject = UI("SoundAndVibrationControl", canvas);
        game.SoundAndVibrationControl = soundObject.AddComponent<SoundAndVibrationControl>();
        // restore stays null until BuildRestoreUI fills it further down. The Restore lambda
        // captures the variable and reads it only when clicked, so the late assignment is enough.
        IOSRestoreUI restore = null;

        // Title
        var titleObject = UI("TitleUI", canvas);
        var title = titleObject.AddComponent<TitleUI>();
        title.UIPanel = Panel("TitlePanel", titleObject);
        title.HeroSelection = carousel;
        title.Coin = Number("Coin", title.UIPanel);
        title.BestScore = Number("BestScore", title.UIPanel);
        Button("Start", title.UIPanel, title.OnClickedStartButton);
        Button("NextHero", title.UIPanel, title.OnClickedNextHeroButton);
        Button("BeforeHero", title.UIPanel, title.OnClickedBeforeHeroButton);
        Button("Share", title.UIPanel, sns.OnClickedShare);
        Button("Rank", title.UIPanel, rank.OnClickedRank);
        Button("Achievement", title.UIPanel, achievement.OnClickedRank);
        Button("Restore", title.UIPanel, () => restore.Show());
        // The title sound button is kept for the SoundButtons array set after the pause screen.
        var titleSound = SoundButton("Sound", title.UIPanel);
        uiControl.TitleUI = title;

        // Playing
        var playingObject = UI("PlayingUI", canvas);
        var playing = playingObject.AddComponent<PlayingUI>();
        playing.UIPanel = Panel("PlayingPanel", playingObject);
        playing.StageIndex = Number("Stage", playing.UIPanel);
        playing.BestStageRecord = Number("BestStage", playing.UIPanel);
        playing.Coin = Number("Coin", playing.UIPanel);
        Button("Pause", playing.UIPanel, uiControl.ShowPauseUI);
        // The inventory sits inside the playing panel, so it shows and hides with that panel.
        game.Inventory = BuildInventory(playing.UIPanel);
        uiControl.PlayingUI = playing;

        var countObject = UI("BallCount", playing.UIPanel);
        game.BallCountController = countObject.AddComponent<BallCountUINumber>();
        game.BallCountController.CountUI = Number("BallCount", countObject);
        // The count number and its gauge transform are the BallCount object and its child.
        game.BallCountController.GaugeTransform = (RectTransform)countObject.transform;

        var firedObject = UI("FiredBallSpeedAndWithdraw", playing.UIPanel);
        game.FiredBallSpeedAndWithdrawControl = firedObject.AddComponent<FiredBallSpeedAndWitdrawControl>();
        var speedUp = UI("SpeedUp", firedObject);
        var speedUpButton = speedUp.AddComponent<SpeedUpButton>();
        speedUpButton.Button = speedUp.AddComponent<UIPressButton>();
        game.FiredBallSpeedAndWithdrawControl.SpeedUpButton = speedUpButton;
        var withdraw = UI("Withdraw", firedObject);
        var withdrawButton = withdraw.AddComponent<WithdrawButton>();
        // Withdraw is a clicked button; its listener is added directly rather than through
        // Button().
        withdraw.AddComponent<UIButtonWithDefaultClickSound>().onClick.AddListener(withdrawButton.OnClicked);
        game.FiredBallSpeedAndWithdrawControl.WithdrawButton = withdrawButton;

        // Pause
        var pauseObject = UI("PauseUI", canvas);
        var pause = pauseObject.AddComponent<PauseUI>();
        pause.UIPanel = Panel("PausePanel", pauseObject);
        Button("Play", pause.UIPanel, pause.OnClickedPlayButton);
        Button("Main", pause.UIPanel, pause.OnClickedGoToMainButton);
        Button("PauseShare", pause.UIPanel, sns.OnClickedShareFromPlayingUI);
        var pauseSound = SoundButton("PauseSound", pause.UIPanel);
        var buffs = UI("PauseUIBuffControl", pause.UIPanel).AddComponent<PauseUIBuffControl>();
        buffs.BuffIcons = new RectTransform[5];
        // The icon names match the host's screen list: BuffIconReviceOnce, BuffIconGoldX2 and so
        // on. Each starts hidden.
        var buffNames = new[] { StartShopItemType.ReviceOnce, StartShopItemType.GoldX2, StartShopItemType.TreasureChest10, StartShopItemType.TreasureChest20, StartShopItemType.ShutMimicMouth };
        for (int i = 0; i < buffs.BuffIcons.Length; i++)
        {
            var icon = UI("BuffIcon" + buffNames[i], buffs.gameObject);
            icon.AddComponent<Image>();
            icon.SetActive(false);
            buffs.BuffIcons[i] = (RectTransform)icon.transform;
        }
        game.PauseUIBuffControl = buffs;
        uiControl.PauseUI = pause;
        // Both sound buttons go to one control, the title's first.
        game.SoundAndVibrationControl.SoundButtons = new[] { titleSound, pauseSound };

        // Game over
        var gameOverObject = UI("GameOverUI", canvas);
        var gameOver = gameOverObject.AddComponent<GameOverUI>();
        gameOver.UIPanel = Panel("GameOverPanel", gameOverObject);
        // A child button shares the panel's name, GameOverPanel, and calls OnClickedPanel. The
        // host's screen check matches either object by that name.
        Button("GameOverPanel", gameOver.UIPanel, gameOver.OnClickedPanel);
        gameOver.RemainCount = Number("RemainCount", gameOver.UIPanel);
        // The Coin field displays the continue cost.
        gameOver.Coin = Number("ContinueCost", gameOver.UIPanel);
        Button("Yes", gameOver.UIPanel, gameOver.OnClickedYes);
        Button("No", gameOver.UIPanel, gameOver.OnClickedNo);
        Button("GameOverMain", gameOver.UIPanel, gameOver.OnClickedGoToMainButton);
        uiControl.GameOverUI = gameOver;

        game.StartShop = BuildStartShop(canvas);
        game.Shop = BuildShop(canvas);
        // This is where the restore captured by the title's Restore button gets its value.
        restore = BuildRestoreUI(canvas);
        game.ItemGetTutorialUI = BuildTutorial(canvas);

        var escapeObject = UI("EscapeKeyControl", canvas);
        var exitObject = UI("ExitUI", escapeObject);
        var exit = exitObject.AddComponent<ExitUI>();
        // ExitUI is nested under EscapeKeyControl's object, and the control holds it directly.
        exit.Contents = Panel("ExitContents", exitObject);
        Button("ExitYes", exit.Contents, exit.OnYesButtonClicked);
        Button("ExitNo", exit.Contents, exit.OnNoButtonClicked);
        game.EscapeKeyControl = escapeObject.AddComponent<EscapeKeyControl>();
        game.EscapeKeyControl.ExitUI = exit;

        var eventObject = UI("GameEventUI", canvas);
        game.GameEventUIControl = eventObject.AddComponent<GameEventUIControl>();
        game.GameEventUIControl.BossClearImage = UI("BossClear", eventObject);
        game.GameEventUIControl.AllClearImage = UI("AllClear", eventObject);
        // The banner animation sits on the parent of both clear images, with banner as its default
        // clip.
        game.GameEventUIControl.Animation = Anim(eventObject, "banner", "banner");

        var effectObject = Child("GameEventEffect", canvas);
        game.GameEventEffectControl = effectObject.AddComponent<GameEventEffectControl>();
        game.GameEventEffectControl.ReviveEffect = Child("ReviveEffect", effectObject);
        // The revive animation is on ReviveEffect itself.
        game.GameEventEffectControl.ReviveAnimation = Anim(game.GameEventEffectControl.ReviveEffect, "revive", "revive");

        var hpNumbers = UI("HPNumbers", canvas);
        var hpControl = hpNumbers.AddComponent<UIHPGaugeCountResourceControl>();
        // The group object is both the pool's InstanceGroup and the parent the host uses to skip
        // HP numbers.
        hpControl.InstanceGroup = (RectTransform)hpNumbers.transform;
        var hpObject = UI("HPNumber", hpNumbers);
        hpControl.BaseHPGauge = hpObject.AddComponent<UIHPGaugeCount>();
        hpControl.BaseHPGauge.CountUI = Number("HP", hpObject);
        hpControl.BaseHPGauge.GaugeTransform = (RectTransform)hpObject.transform;
        // The template HP number starts inactive inside the group.
        hpObject.SetActive(false);
        // This writes into the manager created by BuildResources.
        game.ResourceControlManager.UIHPGaugeCountResourceControl = hpControl;
    }

    private static Inventory BuildInventory(GameObject panel)
    {
        var inventoryObject = UI("Inventory", panel);
        var inventory = inventoryObject.AddComponent<Inventory>();
        // Four items named Item plus ItemType values 0 to 3. Each item object is also its own
        // click button.
        inventory.ItemList = new InventoryItem[4];
        for (int i = 0; i < inventory.ItemList.Length; i++)
        {
            var itemObject = UI("Item" + (ItemType)i, inventoryObject);
            var item = itemObject.AddComponent<InventoryItem>();
            item.ButtonImage = itemObject.AddComponent<Image>();
            item.ButtonImageOn = UI("ImageOn", itemObject).AddComponent<Image>();
            item.SelectedSprite = UI("Selected", itemObject);
            item.ItemCount = Number("Count" + (ItemType)i, itemObject);
            item.InfiniteCount = UI("Infinite", itemObject);
            itemObject.AddComponent<UIButtonWithDefaultClickSound>().onClick.AddListener(item.OnClicked);
            inventory.ItemList[i] = item;
        }
        return inventory;
    }

    private static StartShopUI BuildStartShop(GameObject canvas)
    {
        var shopObject = UI("StartShopUI", canvas);
        var shop = shopObject.AddComponent<StartShopUI>();
        shop.Contents = Panel("StartShopContents", shopObject);
        shop.GoldRepository = Number("Gold", shop.Contents);
        shop.Items = new List<StartShopItem>();
        // One item per StartShopItemType value in enum order, each with a Cost number named after
        // its type.
        foreach (StartShopItemType type in Enum.GetValues(typeof(StartShopItemType)))
        {
            var itemObject = UI("Item" + type, shop.Contents);
            var item = itemObject.AddComponent<StartShopItem>();
            item.ItemIcon = itemObject.AddComponent<Image>();
            item.ItemIconClicked = UI("Clicked", itemObject).AddComponent<Image>();
            item.ItemSelected = UI("Selected", itemObject).AddComponent<Image>();
            item.CostUI = Number("Cost" + type, itemObject);
            itemObject.AddComponent<UIButtonWithDefaultClickSound>().onClick.AddListener(item.OnClicked);
            shop.Items.Add(item);
        }
        shop.BuffDescription = UI("BuffDescription", shop.Contents).AddComponent<Image>();
        shop.NotEnoughGoldMsg = UI("NotEnoughGold", shop.Contents).AddComponent<Image>();
        shop.ItemDescription = UI("ItemDescription", shop.Contents).AddComponent<Image>();
        Button("ShopStart", shop.Contents, shop.OnClickedStartButton);
        Button("ShopClose", shop.Contents, shop.Hide);
        return shop;
    }

    private static Shop BuildShop(GameObject canvas)
    {
        var shopObject = UI("Shop", canvas);
        var shop = shopObject.AddComponent<Shop>();
        shop.Contents = Panel("ShopContents", shopObject);
        shop.CoinPanel = UI("CoinPanel", shop.Contents);
        shop.HeroPanel = UI("HeroPanel", shop.Contents);
        shop.AdPanel = UI("AdPanel", shop.Contents);
        // Each button is named by its product id. A foreach variable is fresh on each pass, so
        // each lambda buys its own id.
        foreach (var id in new[] { IAPControl.ProductCoin1000, IAPControl.ProductCoin5000, IAPControl.ProductCoin20000 })
        {
            Button(id, shop.CoinPanel, () => shop.OnClickedBuy(id));
        }
        foreach (var id in new[] { IAPControl.ProductHeroWoman, IAPControl.ProductHeroCat, IAPControl.ProductHeroViking })
        {
            Button(id, shop.HeroPanel, () => shop.OnClickedBuy(id));
        }
        // The remove-ads button is the only one on the ad panel.
        Button(IAPControl.ProductRemoveAds, shop.AdPanel, () => shop.OnClickedBuy(IAPControl.ProductRemoveAds));
        Button("ShopCloseButton", shop.Contents, shop.OnClickedCloseButton);
        return shop;
    }

    private static IOSRestoreUI BuildRestoreUI(GameObject canvas)
    {
        var restoreObject = UI("IOSRestoreUI", canvas);
        var restore = restoreObject.AddComponent<IOSRestoreUI>();
        restore.Contents = Panel("RestoreContents", restoreObject);
        Button("RestorePurchases", restore.Contents, restore.OnClickedRestoreButton);
        Button("RestoreClose", restore.Contents, restore.OnClickedCloseButton);
        return restore;
    }

    private static PlayingUIItemGetTutorial BuildTutorial(GameObject canvas)
    {
        var tutorialObject = UI("ItemGetTutorial", canvas);
        var tutorial = tutorialObject.AddComponent<PlayingUIItemGetTutorial>();
        tutorial.TitleDescImage = UI("TitleDesc", tutorialObject).AddComponent<Image>();
        tutorial.ItemIcon = UI("ItemIcon", tutorialObject).AddComponent<Image>();
        tutorial.CheckImage = UI("Check", tutorialObject);
        // Three guides, named after ItemType values 1 to 3; value 0 has no guide.
        tutorial.AnimControl = new PlayingUIItemGetTutorialImageAnimControl[3];
        for (int i = 0; i < tutorial.AnimControl.Length; i++)
        {
            var animObject = UI("Guide" + (ItemType)(i + 1), tutorialObject);
            tutorial.AnimControl[i] = animObject.AddComponent<PlayingUIItemGetTutorialImageAnimControl>();
            tutorial.AnimControl[i].Animator = animObject.AddComponent<Animator>();
        }
        Button("DontShowAgain", tutorialObject, tutorial.OnDoNotShowCheckButtonClicked);
        Button("TutorialClose", tutorialObject, tutorial.OnCloseButtonClicked);
        // The whole tutorial starts inactive, not just a contents panel.
        tutorialObject.SetActive(false);
        return tutorial;
    }

    private static SoundAndVibrationButton SoundButton(string name, GameObject parent)
    {
        var buttonObject = UI(name, parent);
        var sound = buttonObject.AddComponent<SoundAndVibrationButton>();
        sound.ButtonImage = buttonObject.AddComponent<Image>();
        sound.ButtonPressedImage = UI("Pressed", buttonObject).AddComponent<Image>();
        // The image shows the state; Pressed is a child image.
        buttonObject.AddComponent<UIButtonWithDefaultClickSound>().onClick.AddListener(sound.OnClicked);
        return sound;
    }

    private static GameObject Root(string name, params Type[] components)
    {
        // Components passed in are added when the object is created. The object is switched off at
        // once and queued for BuildScene to activate.
        var root = new GameObject(name, components);
        root.SetActive(false);
        roots.Add(root);
        return root;
    }

    private static GameObject Child(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f)
    {
        var child = new GameObject(name);
        // With worldPositionStays false, x, y and z are local to the parent.
        child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = new Vector3(x, y, z);
        return child;
    }

    private static GameObject UI(string name, GameObject parent)
    {
        // The object has a RectTransform from the start, with no position set.
        var ui = new GameObject(name, typeof(RectTransform));
        ui.transform.SetParent(parent.transform, false);
        return ui;
    }

    /// <summary>
    /// A screen's panel, hidden until the screen shows it.
    /// </summary>
    private static GameObject Panel(string name, GameObject parent)
    {
        var panel = UI(name, parent);
        panel.SetActive(false);
        return panel;
    }

    private static UITextNumber Number(string name, GameObject parent)
    {
        var numberObject = UI(name, parent);
        var number = numberObject.AddComponent<UITextNumber>();
        number.Text = numberObject.AddComponent<Text>();
        return number;
    }

    /// <summary>
    /// The return type shows UIButtonWithDefaultClickSound is a Button, which is how the host's
    /// Buttons() finds these by component type.
    /// </summary>
    private static Button Button(string name, GameObject parent, UnityAction onClick)
    {
        var buttonObject = UI(name, parent);
        buttonObject.AddComponent<Image>();
        var button = buttonObject.AddComponent<UIButtonWithDefaultClickSound>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Clips without curves; a name ending in '*' loops. The default clip is the one Play() plays.
    /// </summary>
    private static Animation Anim(GameObject target, string defaultClip, params string[] clips)
    {
        var animation = target.AddComponent<Animation>();
        foreach (var clipName in clips)
        {
            // "run*" becomes a clip named run with WrapMode.Loop; "dead" becomes dead with
            // WrapMode.Once.
            var name = clipName.TrimEnd('*');
            // The Animation component plays only legacy clips, hence legacy = true.
            var clip = new AnimationClip { legacy = true, name = name, wrapMode = clipName.EndsWith("*") ? WrapMode.Loop : WrapMode.Once };
            animation.AddClip(clip, name);
            // A null defaultClip matches no name, so animation.clip stays unset.
            if (name == defaultClip)
            {
                animation.clip = clip;
            }
        }
        return animation;
    }

    /// <summary>
    /// A plain material with the colour the scripts read (_Color), and the rim tint (_LightTint)
    /// for blocks.
    /// </summary>
    private static Material Mat(string name, Color color, bool rim)
    {
        // The Standard shader is looked up by name, and each call makes a new material.
        var material = new Material(Shader.Find("Standard")) { name = name };
        material.SetColor("_Color", color);
        if (rim)
        {
            // Only block materials get _LightTint, at mid grey.
            material.SetColor("_LightTint", new Color(0.5f, 0.5f, 0.5f));
        }
        return material;
    }

    private static Renderer Mesh(GameObject target, Material material)
    {
        // Only a MeshRenderer is added, and the material may be null.
        var renderer = target.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = material;
        return renderer;
    }
}
