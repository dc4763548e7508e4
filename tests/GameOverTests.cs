/*
 * Checks how a run ends and what survives it: the game-over countdown, the revive boost, paid
 * continues, giving up, the ad-removal shop after game overs, the pause panel, and restoring a
 * saved run on restart. Tests work through TestGame and the game's own SaveData, often writing a
 * save and calling Restart so the program loads it, then clicking named UI objects and checking
 * panels, texts, sounds and saved fields. Turn fires and withdraws the balls without any hit, so a
 * fresh run reaches a game over after seven turns; SaveRunAtTheBottom cuts that to one turn.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class GameOverTests
{
    /// <summary>
    /// One turn without a hit: the shot is fired, the balls are called home and the next row drops.
    /// </summary>
    private static void Turn(TestGame game)
    {
        game.Fire(0f, 0f);
        game.Click("Withdraw");
        // Frames run until the next row has dropped. The loop stops early once the game-over panel
        // shows, and its limit of 60 frames keeps a stuck run from hanging the test.
        for (int i = 0; i < 60 && !game.Shows("GameOverPanel"); i++)
        {
            game.Frame();
        }
    }

    /// <summary>
    /// Asserts there is no game over before each turn and one after the last, so a game over that
    /// comes a turn early or late fails.
    /// </summary>
    private static void TurnsUntilGameOver(TestGame game, int turns)
    {
        for (int i = 0; i < turns; i++)
        {
            Assert.False(game.Shows("GameOverPanel"));
            Turn(game);
        }
        Assert.True(game.Shows("GameOverPanel"));
    }

    /// <summary>
    /// Written through the game's own save: a run at the given stage with a block in the bottom row
    /// of the grid, so the next row that drops ends it.
    /// </summary>
    private static void SaveRunAtTheBottom(TestGame game, int stageIndex)
    {
        var blocks = new List<SaveBlockItem>
        {
            new SaveBlockItem { Type = BlockType.Forest, HP = 3, RowIndex = 0, ColumnIndex = 2, StageIndex = stageIndex },
            new SaveBlockItem { Type = BlockType.Forest, HP = 3, RowIndex = 6, ColumnIndex = 4, StageIndex = stageIndex }
        };
        game.Game.SaveData.SaveStage(blocks, stageIndex, -1, 1, 0f, false);
    }

    private static string Remain(TestGame game)
    {
        return game.Game.UIControl.GameOverUI.RemainCount.Text.text;
    }

    /// <summary>
    /// Coins are written to the save and the game restarted so the title and shops load with that
    /// amount; the caller owns the returned game and disposes it.
    /// </summary>
    private static TestGame WithCoins(int coins)
    {
        var game = new TestGame();
        game.Game.SaveData.SaveCoin(coins);
        game.Restart();
        return game;
    }

    [Fact]
    public void ARowPastTheGridShowsTheCountdownThatATapShortensAndItsEndGivesUp()
    {
        using (var game = new TestGame())
        {
            game.StartRun();
            // Seven turns from stage 1 end the run at stage 8. The countdown starts at 9, the
            // first continue costs 100, and the playing panel is hidden.
            TurnsUntilGameOver(game, 7);
            Assert.Equal(8, game.Stage);
            Assert.Equal("9", Remain(game));
            Assert.Equal("100", game.Game.UIControl.GameOverUI.Coin.Text.text);
            Assert.False(game.Shows("PlayingPanel"));

            // Each second takes one off the count and a tap on the panel takes off one more. Eight
            // more seconds run the count out, which closes the panel and plays the death sound.
            game.Wait(1f);
            Assert.Equal("8", Remain(game));
            game.Click("GameOverPanel");
            Assert.Equal("7", Remain(game));

            game.Wait(8f);
            Assert.False(game.Shows("GameOverPanel"));
            Assert.Contains("sound_dead", Host.PlayedSounds);
        }
    }

    [Fact]
    public void AnItemInTheRowPastTheGridIsNoGameOver()
    {
        using (var game = new TestGame())
        {
            // Row 0 holds only a ball item. When that row passes the grid, the run is not lost;
            // the item is removed instead and the stage moves from 7 to 8.
            var blocks = new List<SaveBlockItem>
            {
                new SaveBlockItem { Type = BlockType.Empty, RowIndex = 0, ColumnIndex = 3, IsBallItem = true },
                new SaveBlockItem { Type = BlockType.Forest, HP = 2, RowIndex = 6, ColumnIndex = 4, StageIndex = 6 }
            };
            game.Game.SaveData.SaveStage(blocks, 6, -1, 1, 0f, false);
            game.StartRun();
            Assert.Contains(game.BallItems, i => i.RowIndex == 0);

            Turn(game);
            Assert.False(game.Shows("GameOverPanel"));
            Assert.Equal(8, game.Stage);
            Assert.DoesNotContain(game.BallItems, i => i.RowIndex == 0);
        }
    }

    [Fact]
    public void TheReviveBuffClearsTheStageOnceAndItsPauseIconGoes()
    {
        using (var game = WithCoins(600))
        {
            game.Click("Start");
            game.Click("ItemReviceOnce");
            game.Click("ShopStart");
            game.Wait(1f);
            game.Click("Pause");
            // The revive boost shows its icon in the pause panel while it is still unused.
            Assert.True(game.Shows("BuffIconReviceOnce"));
            game.Click("Play");

            // Seven turns would end a fresh run, but the boost revives it: no game over, the
            // revive sound plays, the stage moves on to 9 and every remaining block sits in row 8.
            for (int i = 0; i < 7; i++)
            {
                Turn(game);
            }
            Assert.False(game.Shows("GameOverPanel"));
            Assert.True(game.Shows("PlayingPanel"));
            Assert.Contains("sound_revive", Host.PlayedSounds);
            Assert.Equal(9, game.Stage);
            Assert.All(game.Blocks, b => Assert.Equal(8, b.RowIndex));
            // The boost is spent: CanRevive is false, the icon is gone and the item is removed
            // from the saved start-shop list, so the next seven turns do end the run.
            Assert.False(BuffProcedure.CanRevive());
            game.Click("Pause");
            Assert.False(game.Shows("BuffIconReviceOnce"));
            Assert.DoesNotContain(StartShopItemType.ReviceOnce, game.Game.SaveData.Data.StartShopItems);
            game.Click("Play");

            TurnsUntilGameOver(game, 7);
        }
    }

    [Fact]
    public void ContinueChargesADoublingCostAndTooFewCoinsOpenTheCoinShopWhileTheCountdownWaits()
    {
        // With 350 coins the first continue costs 100 (250 left) and the second 200 (50 left). The
        // third asks 400, which is more than the 50 left, so the coin shop opens and no coins are
        // taken.
        using (var game = WithCoins(350))
        {
            game.StartRun();
            TurnsUntilGameOver(game, 7);
            game.Click("Yes");
            Assert.True(game.Shows("PlayingPanel"));
            Assert.Equal(250, game.Game.CoinControl.Coin);
            Assert.Equal("250", game.Game.UIControl.PlayingUI.Coin.Text.text);
            Assert.Contains("sound_revive", Host.PlayedSounds);
            // A continue keeps the run going: after the wait the stage is 9 and every block is in
            // row 8, as after a revive.
            game.Wait(1.5f);
            Assert.Equal(9, game.Stage);
            Assert.All(game.Blocks, b => Assert.Equal(8, b.RowIndex));

            TurnsUntilGameOver(game, 7);
            Assert.Equal("200", game.Game.UIControl.GameOverUI.Coin.Text.text);
            game.Click("Yes");
            Assert.Equal(50, game.Game.CoinControl.Coin);
            game.Wait(1.5f);

            TurnsUntilGameOver(game, 7);
            Assert.Equal("400", game.Game.UIControl.GameOverUI.Coin.Text.text);
            game.Click("Yes");
            Assert.True(game.Shows("CoinPanel"));
            Assert.Equal(50, game.Game.CoinControl.Coin);
            var remain = Remain(game);
            // The countdown does not move while the coin shop is open; once the shop closes, one
            // second takes one off again.
            game.Wait(3f);
            Assert.Equal(remain, Remain(game));
            Assert.True(game.Shows("GameOverPanel"));

            game.Click("ShopCloseButton");
            game.Wait(1f);
            Assert.Equal(int.Parse(remain) - 1, int.Parse(Remain(game)));
        }
    }

    [Fact]
    public void ContinueCostStopsAtTheMaximumAndANewRunStartsAgainFromTheBase()
    {
        using (var game = new TestGame())
        {
            var costs = new List<int>();
            // Cost is read before each AddContinueCount, so costs[n] is the price after n
            // continues for n from 0 to 30: 100, 200, 400, then 800 for every later read.
            for (int i = 0; i <= 30; i++)
            {
                costs.Add(ContinueCostProcedure.Cost());
                game.Game.SaveData.AddContinueCount();
            }
            Assert.Equal(new[] { 100, 200, 400, 800, 800 }, costs.Take(5));
            Assert.All(costs.Skip(4), c => Assert.Equal(800, c));

            // The continue count saved above must not carry into a new run: after restarting with
            // 900 coins and a fresh run saved at the bottom, the first game over asks 100 again.
            game.Game.SaveData.SaveCoin(900);
            game.Restart();
            SaveRunAtTheBottom(game, 3);
            game.StartRun();
            Turn(game);
            Assert.Equal("100", game.Game.UIControl.GameOverUI.Coin.Text.text);
        }
    }

    [Fact]
    public void GivingUpKillsTheHeroResetsTheRunButKeepsCoinsHeroesAndBestStage()
    {
        using (var game = WithCoins(120))
        {
            game.Game.SaveData.SaveNewHero(HeroType.HeroCat);
            game.StartRun();
            TurnsUntilGameOver(game, 7);
            // Fireballs are added during the game over so the test can check that giving up clears
            // items.
            game.Game.Inventory.AddItemCount(ItemType.Fireball, 3);
            int best = game.Game.SaveData.Data.HighScore;
            // HighScore reads 7 although the run ended at stage 8.
            Assert.Equal(7, best);
            var hero = game.Game.HeroControl.SelectedHero;

            // No gives up at once: the panel closes, the hero plays its dead animation and the
            // field and saved run are cleared, while coins, the best score and owned heroes stay.
            game.Click("No");
            Assert.False(game.Shows("GameOverPanel"));
            Assert.Contains("sound_dead", Host.PlayedSounds);
            Assert.True(hero.AnimationControl.Animation.IsPlaying("dead"));
            Assert.Empty(game.Blocks);
            var data = game.Game.SaveData.Data;
            Assert.True(data.IsGameOver);
            Assert.Equal(0, data.BallCount);
            Assert.Empty(data.SavedBlocks ?? new List<SaveBlockItem>());
            Assert.Equal(0, game.Game.SaveData.ItemCount(ItemType.Fireball));
            Assert.Equal("0", game.Game.Inventory.ItemList[(int)ItemType.Fireball].ItemCount.Text.text);
            Assert.Equal(120, data.Coin);
            Assert.Equal(best, data.HighScore);
            Assert.Contains(HeroType.HeroCat, game.Game.SaveData.OwnHeroTypes);

            // The title comes back only after more than one second and within three, with the shop
            // closed and the single banner ad showing.
            game.Wait(1f);
            Assert.False(game.Shows("TitlePanel"));
            game.Wait(2f);
            Assert.True(game.Shows("TitlePanel"));
            Assert.False(game.Shows("ShopContents"));
            Assert.True(BannerView.All.Single().IsShowing);

            // After Restart the title shows the kept coins and best score, and a new run starts at
            // stage 1 with one ball.
            game.Restart();
            Assert.True(game.Shows("TitlePanel"));
            Assert.Equal("120", game.Game.UIControl.TitleUI.Coin.Text.text);
            Assert.Equal("7", game.Game.UIControl.TitleUI.BestScore.Text.text);
            game.StartRun();
            Assert.Equal(1, game.Stage);
            Assert.Single(game.Balls);
        }
    }

    [Fact]
    public void TheAdRemovalShopFollowsEveryThirdGameOverBelowTheLimitEveryOnePastItAndNoneWithAdsRemoved()
    {
        using (var game = new TestGame())
        {
            // Three ways to end a run: No, the game-over Main button, and letting the countdown
            // run out over ten seconds. The ad panel shows only after the third game over.
            var ends = new System.Action[] { () => game.Click("No"), () => game.Click("GameOverMain"), () => game.Wait(10f) };
            foreach (var end in ends)
            {
                SaveRunAtTheBottom(game, 3);
                game.StartRun();
                Turn(game);
                Assert.True(game.Shows("GameOverPanel"));
                end();
                game.Wait(3f);
                Assert.True(game.Shows("TitlePanel"));
                Assert.Equal(end == ends[2], game.Shows("AdPanel"));
            }
            game.Click("ShopCloseButton");

            // A run saved at StageIndexLimitToShowAd opens the ad panel on the very next game
            // over.
            SaveRunAtTheBottom(game, game.Game.ControlConstants.StageIndexLimitToShowAd);
            game.StartRun();
            Turn(game);
            game.Click("No");
            game.Wait(3f);
            Assert.True(game.Shows("AdPanel"));

            // With ads removed, no banner exists after restart, and three game overs in a row at
            // stage index 20 open no shop.
            game.Game.SaveData.SaveAdRemoved();
            game.Restart();
            Assert.Empty(BannerView.All);
            for (int i = 0; i < 3; i++)
            {
                SaveRunAtTheBottom(game, 20);
                game.StartRun();
                Turn(game);
                game.Click("No");
                game.Wait(3f);
                Assert.True(game.Shows("TitlePanel"));
                Assert.False(game.Shows("ShopContents"));
            }
        }
    }

    [Fact]
    public void PauseShowsTheBoostsReturnsToPlaySharesTheStageAndItsMainButtonAbandonsTheRun()
    {
        using (var game = WithCoins(450))
        {
            // 450 coins buy GoldX2 and TreasureChest10 and leave 50, the amount found in the save
            // after the run is abandoned.
            game.Click("Start");
            game.Click("ItemGoldX2");
            game.Click("ItemTreasureChest10");
            game.Click("ShopStart");
            game.Wait(1f);
            Turn(game);

            game.Click("Pause");
            Assert.True(game.Shows("PausePanel"));
            Assert.False(game.Shows("PlayingPanel"));
            Assert.True(game.Shows("BuffIconGoldX2"));
            Assert.True(game.Shows("BuffIconTreasureChest10"));
            Assert.False(game.Shows("BuffIconReviceOnce"));
            game.Click("Play");
            Assert.True(game.Shows("PlayingPanel"));

            game.Click("Pause");
            // Escape on the pause panel acts like Play.
            game.Escape();
            Assert.True(game.Shows("PlayingPanel"));
            Assert.False(game.Shows("PausePanel"));

            game.Click("Pause");
            // Sharing writes screenshot.png into the save folder and sends an Android share intent
            // whose text names stage 2, while the pause panel stays open.
            game.Click("PauseShare");
            game.Wait(0.5f);
            Assert.True(game.Shows("PausePanel"));
            Assert.True(File.Exists(Path.Combine(game.SaveFolder, "screenshot.png")));
            Assert.Contains(AndroidJavaObject.Calls, c => c.Contains("EXTRA_TEXT") && c.Contains("I reached stage 2!"));
            Assert.Contains(AndroidJavaObject.Calls, c => c.Contains("startActivity"));

            // Main from pause ends the run as a game over: the field is cleared, IsGameOver is
            // saved with zero balls, and a restart opens the title instead of the run.
            game.Click("Main");
            Assert.True(game.Shows("TitlePanel"));
            Assert.Empty(game.Blocks);
            Assert.True(game.Game.SaveData.Data.IsGameOver);
            Assert.Equal(0, game.Game.SaveData.Data.BallCount);
            Assert.Equal(50, game.Game.SaveData.Data.Coin);
            game.Restart();
            Assert.True(game.Shows("TitlePanel"));
        }
    }

    [Fact]
    public void StartingAgainMidRunRestoresTheStageBlocksItemsCoinsBuffsAndHero()
    {
        using (var game = WithCoins(500))
        {
            // The hero is saved as both owned and playing, then the game is restarted so the run
            // starts with it.
            game.Game.SaveData.SaveNewHero(HeroType.HeroCat);
            game.Game.SaveData.SavePlayingHero(HeroType.HeroCat);
            game.Restart();
            game.Click("Start");
            game.Click("ItemGoldX2");
            game.Click("ItemBounceBall10");
            game.Click("ShopStart");
            game.Wait(1f);

            game.Fire(0f, 0f);
            var ball = game.FlyingBalls.Single();
            // A 1 HP block is hit first, and later a 2 HP block that is then expected in row 1
            // with 1 HP left; collecting every ball item raises the ball count above one.
            var block = game.Blocks.First(b => b.Type != BlockType.Treasurechest && b.HP == 1);
            game.Hit(ball, block.Collider);
            game.Hit(ball, game.Wall("BottomWall"));
            game.Wait(1.5f);
            Turn(game);
            game.Fire(0f, 0f);
            ball = game.FlyingBalls.Single();
            block = game.Blocks.First(b => b.HP == 2);
            game.Hit(ball, block.Collider);
            foreach (var item in game.BallItems.ToList())
            {
                game.Hit(ball, item.Collider);
            }
            game.Hit(ball, game.Wall("BottomWall"));
            game.Wait(1.5f);
            Assert.Equal(4, game.Stage);
            Assert.True(game.Game.BallsController.BallCount > 1);
            Assert.Contains(game.Blocks, b => b.RowIndex == 1 && b.HP == 1);

            // Tuples are sorted by their string form so the comparison does not depend on the
            // order in which Blocks and BallItems return them.
            var blocks = game.Blocks.Select(b => (b.RowIndex, b.ColumnIndex, b.Type, b.HP, b.transform.position)).OrderBy(b => b.ToString()).ToList();
            var items = game.BallItems.Select(i => (i.RowIndex, i.ColumnIndex, i.transform.position)).OrderBy(i => i.ToString()).ToList();
            int balls = game.Game.BallsController.BallCount;
            int coins = game.Game.CoinControl.Coin;
            var data = game.Game.SaveData.Data;

            game.Restart();
            Assert.True(game.Shows("PlayingPanel"));
            Assert.Equal(4, game.Stage);
            Assert.Equal("4", game.Game.UIControl.PlayingUI.StageIndex.Text.text);
            Assert.Equal(blocks, game.Blocks.Select(b => (b.RowIndex, b.ColumnIndex, b.Type, b.HP, b.transform.position)).OrderBy(b => b.ToString()).ToList());
            Assert.Equal(items, game.BallItems.Select(i => (i.RowIndex, i.ColumnIndex, i.transform.position)).OrderBy(i => i.ToString()).ToList());
            Assert.Equal(balls, game.Game.BallsController.BallCount);
            // Only as many balls as BallsController counts may be drawn after load.
            Assert.Equal(balls, game.Balls.Count(b => b.Renderer.enabled));
            Assert.Equal(coins, game.Game.CoinControl.Coin);
            Assert.Equal("10", game.Game.Inventory.ItemList[(int)ItemType.BounceBall].ItemCount.Text.text);
            Assert.Equal(4f, game.Game.BuffControl.GetValue(BuffType.GoldEarnedMultiplied));
            Assert.Equal(HeroType.HeroCat, game.Game.HeroControl.SelectedHero.Type);
            Assert.True(game.Game.HeroControl.SelectedHero.gameObject.activeSelf);
            game.Click("Pause");
            Assert.True(game.Shows("BuffIconGoldX2"));
        }
    }

    [Fact]
    public void ARunSavedWithItsBallsFlyingFiresThatShotAgainAtLoad()
    {
        using (var game = new TestGame())
        {
            game.StartRun();
            game.Fire(2f, 1f);
            // Fire(2f, 1f) gives a velocity with positive x and y; it is kept to compare the
            // direction after load.
            var velocity = game.FlyingBalls.Single().Rigidbody.velocity;
            Assert.True(velocity.x > 0f && velocity.y > 0f);

            game.Restart();
            Assert.Equal(1, game.Stage);
            // Within a second of the restart the saved shot is fired again; only the normalized x
            // is compared, to three decimal places.
            game.Wait(1f);
            var ball = game.FlyingBalls.Single();
            Assert.Equal(velocity.normalized.x, ball.Rigidbody.velocity.normalized.x, 3);
            game.Hit(ball, game.Wall("BottomWall"));
            game.Wait(1.5f);
            Assert.Equal(2, game.Stage);
            Assert.Empty(game.FlyingBalls);
        }
    }

    [Fact]
    public void WithoutTheSaveFileTheGameStartsNew()
    {
        using (var game = WithCoins(70))
        {
            game.StartRun();
            Turn(game);
            // With save.dat deleted, the restart starts over: coins read 0 although 70 were saved,
            // IsGameOver is true, and the next run begins at stage 1.
            File.Delete(Path.Combine(game.SaveFolder, "save.dat"));
            game.Restart();
            Assert.True(game.Shows("TitlePanel"));
            Assert.Equal("0", game.Game.UIControl.TitleUI.Coin.Text.text);
            Assert.True(game.Game.SaveData.Data.IsGameOver);
            game.StartRun();
            Assert.Equal(1, game.Stage);
        }
    }
}
