/*
 * Drives whole turns of play through TestGame and checks what the playing screen, the ball set,
 * the block rows and the save file show afterwards. Each test starts a run with StartRun, aims and
 * fires through Touch and Release or Fire, makes contacts with Hit, and then lets time pass with
 * Wait or Frame so the game can settle into its next stage. The seed given to TestGame fixes the
 * random layout, so a test that counts on a treasure chest or a ball item in the first row depends
 * on its seed. Item tests add counts to the inventory before selecting, because a click on an
 * unowned item leaves the plain ball selected.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A turn of play and the items, through the start: aim, shot, speed-up and withdraw, the
/// inventory's items and the item guide.
/// </summary>
public class PlayTests
{
    /// <summary>
    /// True while any active GuideBallsControl in the scene has at least one guide dot switched on,
    /// which is how these tests tell that the aim line is drawn.
    /// </summary>
    private static bool GuideShows(TestGame game)
    {
        return TestGame.Live<GuideBallsControl>().Any(g => g.GuideBalls.Any(d => d.gameObject.activeSelf));
    }

    /// <summary>
    /// Where the ball set gathers before a shot; aim directions and landing points below are
    /// compared against it.
    /// </summary>
    private static Vector3 Base(TestGame game)
    {
        return game.Game.BallsController.GetBaseBallPos();
    }

    [Fact]
    public void AimFollowsADragAboveTheLaunchLineAndFiresAtTheLastPointUnlessTheExitDialogHoldsIt()
    {
        using (var game = new TestGame())
        {
            game.StartRun();
            var ball = game.Balls.Single();
            var dots = game.Game.BallsController.SingleBallControl.GuideBallsControl.GuideBalls;
            var from = Base(game);

            // A press below the launch line draws no guide. A drag that starts above the line and
            // ends below it also hides the guide, and releasing there fires nothing.
            game.Touch(0f, -5f);
            Assert.False(GuideShows(game));
            game.Release();
            game.Touch(1f, 1f);
            game.Touch(1f, -5f);
            Assert.False(GuideShows(game));
            game.Release();
            // A full second with the ball still unfired shows the release below the line was not
            // taken as a shot.
            game.Wait(1f);
            Assert.False(ball.IsFired);

            // While the exit dialog is open, a drag and release above the line neither draws the
            // guide nor fires the ball.
            game.Escape();
            Assert.True(game.Shows("ExitContents"));
            game.Fire(1f, 1f);
            Assert.False(GuideShows(game));
            Assert.False(ball.IsFired);
            game.Click("ExitNo");

            // Once the dialog is closed, a press at x 2 puts the first dot right of the base and a
            // press at x -2 puts it left, with the second dot higher than the first.
            game.Touch(2f, 1f);
            Assert.All(dots, d => Assert.True(d.gameObject.activeSelf));
            Assert.True(dots[0].position.x > from.x);
            game.Touch(-2f, 1f);
            Assert.True(dots[0].position.x < from.x);
            Assert.True(dots[1].position.y > dots[0].position.y);
            game.Release();
            Assert.False(GuideShows(game));
            game.Wait(0.5f);
            Assert.True(ball.IsFired);
            // The shot leaves along the unit vector from the base to the last touch point. With
            // the base at (bx, by), the velocity direction must match (-2 - bx, 1 - by)
            // normalized, to three decimals.
            var aim = (new Vector2(-2f, 1f) - new Vector2(from.x, from.y)).normalized;
            Assert.Equal(aim.x, ball.Rigidbody.velocity.normalized.x, 3);
            Assert.Equal(aim.y, ball.Rigidbody.velocity.normalized.y, 3);
        }
    }

    [Fact]
    public void AShotFiresEachBallInTurnHitsBlocksCollectsABallAndEndsWithTheNextRowSaved()
    {
        using (var game = new TestGame(5))
        {
            game.StartRun();
            // The hero keeps a fixed horizontal offset from the base, and after each turn it must
            // follow the new base by that same offset.
            var hero = game.Game.HeroControl.SelectedHero.Body;
            float heroOffset = hero.position.x - Base(game).x;
            game.Fire(0f, 1f);
            var ball = game.Balls.Single();
            // Hit returns whether the contact reached the game. With seed 5 the first row holds
            // exactly one ball item, and collecting it adds a ball for the next turn.
            Assert.True(game.Hit(ball, game.BallItems.Single().Collider));
            // A chest falls to a single hit and pays 10 coins here.
            var chest = game.Blocks.Single(b => b.Type == BlockType.Treasurechest);
            game.Hit(ball, chest.Collider);
            Assert.Null(game.Block(0, chest.ColumnIndex));
            Assert.Equal("10", game.Game.UIControl.PlayingUI.Coin.Text.text);
            var block = game.Blocks.First();
            game.Hit(ball, block.Collider);
            Assert.Null(game.Block(0, block.ColumnIndex));
            // A destroyed block leaves a DestroyingEffect at that block's x.
            Assert.Contains(TestGame.Live<DestroyingEffect>(), e => e.transform.position.x == block.transform.position.x);
            // The ball is placed at x 1.5 before it touches the bottom wall, so the base for the
            // next turn moves to 1.5.
            ball.transform.position = new Vector3(1.5f, -4.7f, ball.transform.position.z);
            game.Hit(ball, game.Wall("BottomWall"));
            game.Wait(1f);

            // After the turn the run is at stage 2 with two balls, the collected one included. The
            // count label reads 2, and row 1 holds a block with 2 HP.
            Assert.Equal(2, game.Stage);
            Assert.Equal(1.5f, Base(game).x);
            Assert.Equal(1.5f + heroOffset, hero.position.x, 3);
            Assert.Equal(2, game.Balls.Count);
            Assert.Equal("2", game.Game.BallCountController.CountUI.Text.text);
            Assert.Contains(game.Blocks, b => b.RowIndex == 1 && b.HP == 2);

            // With two balls, the first one fires and the count drops to 1, but Withdraw stays
            // hidden until the second leaves 0.2 seconds later. At that point the count hides and
            // both SpeedUp and Withdraw show.
            game.Touch(0f, 1f);
            game.Release();
            // Stepping one frame at a time until the first ball leaves lets the check land in the
            // gap between the two launches.
            while (!game.Balls[0].IsFired)
            {
                game.Frame();
            }
            Assert.False(game.Balls[1].IsFired);
            Assert.Equal("1", game.Game.BallCountController.CountUI.Text.text);
            Assert.False(game.Shows("Withdraw"));
            game.Wait(0.2f);
            Assert.True(game.Balls[1].IsFired);
            Assert.False(game.Game.BallCountController.gameObject.activeSelf);
            Assert.True(game.Shows("SpeedUp") && game.Shows("Withdraw"));

            // Each hit takes one HP: the first ball brings the block from 2 to 1, and the second
            // removes it.
            var strong = game.Blocks.First(b => b.HP == 2);
            game.Hit(game.Balls[0], strong.Collider);
            Assert.Equal(1, strong.HP);
            game.Hit(game.Balls[1], strong.Collider);
            Assert.Null(game.Block(strong.RowIndex, strong.ColumnIndex));

            // The first ball home sets the next base. Ball 1 lands at -1 before ball 0 lands at 2,
            // so the base becomes -1.
            game.Balls[1].transform.position = new Vector3(-1f, -4.7f, 0f);
            game.Hit(game.Balls[1], game.Wall("BottomWall"));
            game.Balls[0].transform.position = new Vector3(2f, -4.7f, 0f);
            game.Hit(game.Balls[0], game.Wall("BottomWall"));
            game.Wait(1f);
            Assert.Equal(3, game.Stage);
            Assert.Equal(-1f, Base(game).x);
            Assert.Equal(-1f + heroOffset, hero.position.x, 3);
            Assert.False(game.Shows("Withdraw"));

            // Restart reloads from the same save folder, so the stage, best stage, coins, ball
            // count and base all come back as they were saved at the end of the turn.
            game.Restart();
            Assert.True(game.Shows("PlayingPanel"));
            Assert.Equal("3", game.Game.UIControl.PlayingUI.StageIndex.Text.text);
            Assert.Equal("3", game.Game.UIControl.PlayingUI.BestStageRecord.Text.text);
            Assert.Equal("10", game.Game.UIControl.PlayingUI.Coin.Text.text);
            Assert.Equal(2, game.Balls.Count);
            Assert.Equal(-1f, Base(game).x);

            // A drop begun while one runs snaps that one to its row and falls at once, without a wait.
            float y = game.Game.BlockGroup.localPosition.y;
            // Two BeginDrop calls are made one frame apart. After only those two frames, the group
            // must already sit more than 1.25 below its starting y.
            game.Game.BlockGroupTweenControl.BeginDrop();
            game.Frame();
            game.Game.BlockGroupTweenControl.BeginDrop();
            game.Frame();
            Assert.True(game.Game.BlockGroup.localPosition.y < y - 1.25f);
        }
    }

    [Fact]
    public void SpeedUpRunsAtDoubleSpeedWhileHeldAndWithdrawBringsEveryBallHomeToTheNextStage()
    {
        using (var game = new TestGame())
        {
            game.StartRun();
            game.Fire(0f, 1f);
            var speedUp = game.Button("SpeedUp");
            // Host.ButtonDown and ButtonUp act on the button directly. Holding it sets
            // Time.timeScale to 2 and letting go restores 1.
            Host.ButtonDown(speedUp);
            game.Frame();
            Assert.Equal(2f, Time.timeScale);
            Host.ButtonUp(speedUp);
            game.Frame();
            Assert.Equal(1f, Time.timeScale);
            // A SpeedUp button that is not interactable does nothing while held.
            speedUp.interactable = false;
            Host.ButtonDown(speedUp);
            game.Frame();
            Assert.Equal(1f, Time.timeScale);
            Host.ButtonUp(speedUp);
            speedUp.interactable = true;

            // The button is held again so the Withdraw click can be seen to put the time scale
            // back to 1.
            Host.ButtonDown(speedUp);
            game.Frame();
            var ball = game.Balls.Single();
            // The ball is moved away from home first, so its final position proves that Withdraw
            // brought it back.
            ball.transform.position = new Vector3(2f, 1f, ball.transform.position.z);
            game.Click("Withdraw");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(game.Shows("SpeedUp") || game.Shows("Withdraw"));
            Assert.False(ball.IsFired);
            game.Wait(1f);
            Assert.Equal(2, game.Stage);
            // The withdrawn ball comes home to x 0 at Ball.BallInitPosition.y, and the stage still
            // advances.
            Assert.Equal(0f, ball.transform.position.x);
            Assert.Equal(Ball.BallInitPosition.y, ball.transform.position.y);
        }
    }

    [Fact]
    public void InventorySelectsAnOwnedItemBetweenShotsAndAFireballPassesThroughBlocksToAWall()
    {
        using (var game = new TestGame(1))
        {
            game.StartRun();
            var selected = game.Game.SelectedItemControl;
            // No fireballs are owned yet, so this click leaves the plain ball selected.
            game.Click("ItemFireball");
            Assert.Equal(ItemType.Ball, selected.SelectedItemType);
            game.Fire(0f, 1f);
            var ball = game.Balls.Single();
            // Landing at x 1.5 sets the base that the later fireball turn returns to.
            ball.transform.position = new Vector3(1.5f, -4.7f, ball.transform.position.z);
            game.Hit(ball, game.Wall("BottomWall"));
            game.Wait(1f);

            // Once two fireballs are added, the item's label reads 2, and selecting it turns the
            // waiting ball itself into a fireball.
            game.Game.Inventory.AddItemCount(ItemType.Fireball, 2);
            Assert.Equal("2", game.Game.Inventory.ItemList[(int)ItemType.Fireball].ItemCount.Text.text);
            game.Click("ItemFireball");
            Assert.Equal(ItemType.Fireball, selected.SelectedItemType);
            Assert.Equal(ItemType.Fireball, ball.TypeControl.Type);

            game.Touch(0f, 1f);
            game.Release();
            while (!ball.IsFired)
            {
                game.Frame();
            }
            // One fireball is spent at launch: the beam effect plays, the label drops to 1, and a
            // new SaveData read from disk already holds 1.
            Assert.Contains(TestGame.Live<FireballFireBeamEffect>(), e => e.Animation.IsPlaying("beam"));
            Assert.Equal("1", game.Game.Inventory.ItemList[(int)ItemType.Fireball].ItemCount.Text.text);
            Assert.Equal(1, new SaveData().ItemCount(ItemType.Fireball));
            game.Wait(0.5f);
            // While the shot is in flight, a click on the plain ball does not change the
            // selection.
            game.Click("ItemBall");
            Assert.Equal(ItemType.Fireball, selected.SelectedItemType);
            // A withdraw leaves a fireball in flight to end at its wall.
            game.Click("Withdraw");
            Assert.True(ball.IsFired);

            // Each block hit costs one HP, the 2 HP block included, and the fireball stays in
            // flight through every block.
            var blocks = game.Blocks;
            Assert.Contains(blocks, b => b.HP == 2);
            foreach (var block in blocks)
            {
                int hp = block.HP;
                game.Hit(ball, block.Collider);
                Assert.True(ball.IsFired);
                Assert.Equal(hp - 1, block.HP);
            }
            // A side wall ends the fireball, which is sent straight back to the base x of 1.5.
            ball.transform.position = new Vector3(3.4f, 2f, ball.transform.position.z);
            game.Hit(ball, game.Wall("SideWall"));
            Assert.False(ball.IsFired);
            Assert.Equal(1.5f, ball.transform.position.x);
            game.Wait(1f);
            // The stage advances to 3 with the base still at 1.5, and both the selection and the
            // ball go back to the plain type after the shot.
            Assert.Equal(3, game.Stage);
            Assert.Equal(1.5f, Base(game).x);
            Assert.Equal(ItemType.Ball, selected.SelectedItemType);
            Assert.Equal(ItemType.Ball, ball.TypeControl.Type);
        }
    }

    [Fact]
    public void ABounceBallComesHomeOnlyAfterItsBounceLimitPlayingAsAPlainBallAfterTheFirst()
    {
        using (var game = new TestGame())
        {
            game.StartRun();
            // Selecting the bounce ball and firing it spends it from the save at launch.
            game.Game.Inventory.AddItemCount(ItemType.BounceBall, 1);
            game.Click("ItemBounceBall");
            game.Fire(0f, 1f);
            Assert.Equal(0, new SaveData().ItemCount(ItemType.BounceBall));
            var ball = game.Balls.Single();
            Assert.Equal(ItemType.BounceBall, ball.TypeControl.Type);
            // Every bottom-wall contact before the limit is a bounce: the ball stays in flight and
            // plays as a plain ball from the first bounce on. For example, with a limit of 3,
            // contacts 1 and 2 bounce and contact 3 ends the shot.
            int limit = game.Game.ControlConstants.BounceBallBounceLimit;
            for (int i = 1; i < limit; i++)
            {
                game.Hit(ball, game.Wall("BottomWall"));
                Assert.True(ball.IsFired);
                Assert.Equal(ItemType.Ball, ball.TypeControl.Type);
            }
            game.Hit(ball, game.Wall("BottomWall"));
            Assert.False(ball.IsFired);
            game.Wait(1f);
            Assert.Equal(2, game.Stage);
            Assert.Equal(ItemType.Ball, game.Game.SelectedItemControl.SelectedItemType);
            // The turn ends with the plain ball selected and the bounce effect hidden.
            Assert.False(game.Game.BallsController.SingleBallControl.BounceBallEffect.activeSelf);
        }
    }

    [Fact]
    public void ShurikenClonesThrowInSevenLanesEachEndingOnItsFirstBlockOrWall()
    {
        using (var game = new TestGame())
        {
            game.StartRun();
            game.Game.Inventory.AddItemCount(ItemType.Shuriken, 1);
            game.Click("ItemShuriken");
            // The robot at index 0 of the hero resources is left out, so only the clones brought
            // up by the shuriken selection are counted.
            var robot = game.Game.ResourceControlManager.HeroResourceControl.BaseItems[0];
            var clones = TestGame.Live<Hero>().Where(h => h.Type == HeroType.EffectRobot && h != robot).ToList();
            // Selecting the shuriken shows seven clones, each labelled 1, and hides the selected
            // hero.
            Assert.Equal(7, clones.Count);
            Assert.False(game.Game.HeroControl.SelectedHero.gameObject.activeSelf);
            Assert.All(clones, c => Assert.Equal("1", c.GetComponent<UITextDigit>().TextMesh.text));

            game.Fire(0f, 1f);
            var shurikens = game.Shurikens;
            Assert.Equal(7, shurikens.Count);
            Assert.All(shurikens, s => Assert.True(s.IsFired));
            // Firing launches seven shurikens whose x positions, sorted from high to low, equal
            // ItemUseControlShuriken.ClonePosXList. The clone labels then drop to 0 and the save
            // holds none.
            Assert.Equal(ItemUseControlShuriken.ClonePosXList, shurikens.Select(s => s.transform.position.x).OrderByDescending(x => x).ToArray());
            Assert.All(clones, c => Assert.Equal("0", c.GetComponent<UITextDigit>().TextMesh.text));
            Assert.Equal(0, new SaveData().ItemCount(ItemType.Shuriken));

            // Six lanes end at the top wall without closing the turn. The seventh ends on the
            // first block and destroys it, and only then does the run move to stage 2.
            var block = game.Blocks.First();
            game.Hit(shurikens[0], game.Wall("TopWall"));
            Assert.False(shurikens[0].IsFired);
            foreach (var shuriken in shurikens.Skip(1).Take(5))
            {
                Assert.True(game.Hit(shuriken, game.Wall("TopWall")));
                Assert.False(shuriken.IsFired);
            }
            Assert.Equal(1, game.Stage);
            Assert.True(game.Hit(shurikens[6], block.Collider));
            Assert.False(shurikens[6].IsFired);
            Assert.Null(game.Block(0, block.ColumnIndex));
            game.Wait(1f);
            Assert.Equal(2, game.Stage);
            // Afterwards the plain ball is selected, the hero shows again, and the clones are
            // gone.
            Assert.Equal(ItemType.Ball, game.Game.SelectedItemControl.SelectedItemType);
            Assert.True(game.Game.HeroControl.SelectedHero.gameObject.activeSelf);
            Assert.DoesNotContain(TestGame.Live<Hero>(), h => h.Type == HeroType.EffectRobot && h != robot);
        }
    }

    [Fact]
    public void TheFirstItemWonOpensItsGuideThatHoldsTheAimAndDontShowAgainIsSaved()
    {
        using (var game = new TestGame(3))
        {
            game.StartRun();
            game.Fire(0f, 1f);
            var ball = game.Balls.Single();
            // With seed 3, hitting the chest wins a shuriken, the first item owned, and that
            // item's guide opens.
            game.Hit(ball, game.Blocks.Single(b => b.Type == BlockType.Treasurechest).Collider);
            Assert.Equal(1, game.Game.SaveData.ItemCount(ItemType.Shuriken));
            Assert.True(game.Shows("ItemGetTutorial"));
            game.Hit(ball, game.Wall("BottomWall"));
            game.Wait(1f);
            Assert.Equal(2, game.Stage);
            // While the guide is open, fire attempts are held, and they stay held even after the
            // exit dialog is opened and closed.
            game.Fire(0f, 1f);
            Assert.False(ball.IsFired);
            game.Escape();
            game.Click("ExitNo");
            game.Fire(0f, 1f);
            Assert.False(ball.IsFired);

            // Two clicks turn the don't-show choice on and back off, so closing saves nothing and
            // Show opens the guide again. A single click before closing then saves Shuriken into
            // ItemGuideNotShow.
            game.Click("DontShowAgain");
            game.Click("DontShowAgain");
            game.Click("TutorialClose");
            Assert.False(game.Shows("ItemGetTutorial"));
            game.Game.ItemGetTutorialUI.Show(ItemType.Shuriken);
            Assert.True(game.Shows("ItemGetTutorial"));
            game.Click("DontShowAgain");
            game.Click("TutorialClose");
            Assert.Contains(ItemType.Shuriken, new SaveData().Data.ItemGuideNotShow);

            // After Restart, Show for Shuriken keeps the guide shut and firing works, while
            // another item's guide still opens.
            game.Restart();
            game.Game.ItemGetTutorialUI.Show(ItemType.Shuriken);
            Assert.False(game.Shows("ItemGetTutorial"));
            game.Fire(0f, 1f);
            Assert.True(game.Balls.Single().IsFired);
            game.Game.ItemGetTutorialUI.Show(ItemType.Fireball);
            Assert.True(game.Shows("ItemGetTutorial"));
        }
    }
}
