/*
 * Covers the title screen's hero carousel, the start shop, the in-app shops, and the sound, exit,
 * social and share buttons. Tests either seed the save through SaveData and call Restart so the
 * title reads it, or drive the interface with Click, Touch and Escape. TestGame.Button only finds
 * interactable buttons inside the topmost open dialog, so a click that succeeds also shows the
 * button was reachable. Purchase, banner, social and share outcomes are read from what BannerView,
 * PlayGamesPlatform, AndroidJavaObject and Host record.
 */
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class TitleAndShopTests
{
    /// <summary>
    /// Finds a hero's carousel item by its type.
    /// </summary>
    private static HeroSelectionItem Item(TestGame game, HeroType type)
    {
        return game.Game.UIControl.TitleUI.HeroSelection.HeroItems.First(i => i.Type == type);
    }

    /// <summary>
    /// A tap at the item's world position, which Touch turns into a screen point through the main
    /// camera.
    /// </summary>
    private static void TapHero(TestGame game, HeroType type)
    {
        game.Touch(Item(game, type).transform.position.x, Item(game, type).transform.position.y);
        game.Release();
    }

    [Fact]
    public void NextHeroSelectsAnOwnedHeroTurnsTheCarouselAndPlaysTheNextRun()
    {
        using (var game = new TestGame())
        {
            // Coins and a second hero are written to the save, then Restart rebuilds the title
            // from it.
            game.Game.SaveData.SaveCoin(1200);
            game.Game.SaveData.SaveNewHero(HeroType.HeroViking);
            game.Restart();
            Assert.Equal("1200", game.Game.UIControl.TitleUI.Coin.Text.text);
            var bottom = Item(game, HeroType.HeroMan).transform.position;
            // An owned next hero waits at x -2.5 beside the current one in the bottom spot.
            Assert.Equal(new Vector3(-2.5f, 0f, 0f), Item(game, HeroType.HeroViking).transform.position);

            // NextHero selects Viking. Viking is saved as the last played hero and turns into the
            // bottom spot within half a second.
            game.Click("NextHero");
            game.Wait(0.5f);
            Assert.Equal(HeroType.HeroViking, game.Game.SaveData.Data.LastPlayedHero);
            Assert.Equal(bottom, Item(game, HeroType.HeroViking).transform.position);

            // After Restart, Viking is still in the bottom spot, and the run plays Viking with
            // HeroMan hidden.
            game.Restart();
            Assert.Equal(bottom, Item(game, HeroType.HeroViking).transform.position);
            game.StartRun();
            Assert.Equal(HeroType.HeroViking, game.Game.HeroControl.SelectedHero.Type);
            Assert.True(game.Game.HeroControl.SelectedHero.gameObject.activeSelf);
            Assert.False(game.Game.HeroControl.GetHero(HeroType.HeroMan).gameObject.activeSelf);
            // Every inventory item after the first starts this run with a count of 2.
            Assert.All(game.Game.Inventory.ItemList.Skip(1), i => Assert.Equal("2", i.ItemCount.Text.text));
        }
    }

    [Fact]
    public void AnUnownedHeroIsRefusedWithAShakeATurnIsOneAtATimeAndALockedHeroTapOpensTheHeroShop()
    {
        using (var game = new TestGame())
        {
            // With only HeroMan owned, NextHero moves him away and he settles back within half a
            // second, which is the refused turn; BeforeHero leaves him in place as well.
            var man = Item(game, HeroType.HeroMan);
            var bottom = man.transform.position;
            game.Click("NextHero");
            Assert.NotEqual(bottom, man.transform.position);
            game.Wait(0.5f);
            Assert.Equal(bottom, man.transform.position);
            game.Click("BeforeHero");
            game.Wait(0.5f);
            Assert.Equal(bottom, man.transform.position);
            Assert.Equal(HeroType.HeroMan, game.Game.SaveData.Data.LastPlayedHero);

            // Tapping the owned hero opens nothing. Tapping the locked Viking opens the hero shop,
            // and after it closes Viking's click box is still live.
            TapHero(game, HeroType.HeroMan);
            Assert.False(game.Shows("ShopContents"));
            TapHero(game, HeroType.HeroViking);
            Assert.True(game.Shows("HeroPanel"));
            game.Click("ShopCloseButton");
            Assert.False(game.Shows("ShopContents"));
            Assert.True(Item(game, HeroType.HeroViking).ClickBox.Collider.enabled);

            // With three heroes owned, two quick NextHero clicks move only one step, to Woman, and
            // BeforeHero returns to Man.
            game.Game.SaveData.SaveNewHero(HeroType.HeroWoman);
            game.Game.SaveData.SaveNewHero(HeroType.HeroViking);
            game.Restart();
            game.Click("NextHero");
            game.Click("NextHero");
            game.Wait(0.5f);
            Assert.Equal(HeroType.HeroWoman, game.Game.SaveData.Data.LastPlayedHero);
            game.Click("BeforeHero");
            game.Wait(0.5f);
            Assert.Equal(HeroType.HeroMan, game.Game.SaveData.Data.LastPlayedHero);
        }
    }

    [Fact]
    public void StartShopSpendsTheChosenCostsAppliesBoostsAndStartsAtStageOne()
    {
        using (var game = new TestGame(5))
        {
            // 700 coins and one continue are saved, and seed 5 keeps a chest in the first row.
            game.Game.SaveData.SaveCoin(700);
            game.Game.SaveData.AddContinueCount();
            game.Restart(5);
            var shop = game.Game.StartShop;
            game.Click("Start");
            Assert.Equal("700", shop.GoldRepository.Text.text);
            // A choice that is made and then closed is dropped, so reopening shows 700 again.
            game.Click("ItemGoldX2");
            game.Click("ShopClose");
            game.Click("Start");
            Assert.Equal("700", shop.GoldRepository.Text.text);
            // GoldX2 then TreasureChest10 take 700 down to 300. Clicking GoldX2 again gives back
            // 300 and shows 600, so GoldX2 costs 300 and the chest costs 100; a third click takes
            // the 300 again.
            game.Click("ItemGoldX2");
            game.Click("ItemTreasureChest10");
            Assert.Equal("300", shop.GoldRepository.Text.text);
            game.Click("ItemGoldX2");
            Assert.Equal("600", shop.GoldRepository.Text.text);
            game.Click("ItemGoldX2");
            game.Click("ItemReviceOnce");
            // ReviceOnce costs more than the 300 left, so it opens the not-enough-gold notice over
            // the coin shop, and closing the notice leaves 300.
            Assert.True(game.Shows("NotEnoughGold"));
            Assert.True(game.Shows("CoinPanel"));
            game.Click("ShopCloseButton");
            Assert.False(game.Shows("NotEnoughGold"));
            Assert.Equal("300", shop.GoldRepository.Text.text);

            // Starting spends the choices for real: the coin total and the saved coins both read
            // 300, the saved continue count reads 0, and the chest chance becomes 0.2.
            game.Click("ShopStart");
            game.Wait(1f);
            Assert.True(game.Shows("PlayingPanel"));
            Assert.Equal(1, game.Stage);
            Assert.Equal(300, game.Game.CoinControl.Coin);
            Assert.Equal(300, game.Game.SaveData.Data.Coin);
            Assert.Equal(0, game.Game.SaveData.Data.ContinueCount);
            Assert.Equal(0.2f, BuffProcedure.TreasureChestChance(), 4);
            var chest = game.Blocks.Single(b => b.Type == BlockType.Treasurechest);
            game.Fire(0f, 0f);
            game.Hit(game.Balls[0], chest.Collider);
            // A chest hit pays 20 here against 10 in an unboosted run, which is the GoldX2 boost
            // at work.
            Assert.Equal(320, game.Game.CoinControl.Coin);
        }
    }

    [Fact]
    public void ShopsOpenAndCloseByButtonAndEscapeCallBackAndUnpaidBuyingGrantsNothing()
    {
        using (var game = new TestGame())
        {
            int closed = 0;
            // The callback counts closes; Escape closes the ad shop and calls it exactly once.
            game.Game.Shop.OpenShop(ShopType.Ad, () => closed++);
            Assert.True(game.Shows("AdPanel"));
            // With no paid answer, the remove-ads product leaves ads on and the banner showing.
            // The hero and coin products below grant nothing either.
            game.Click(IAPControl.ProductRemoveAds);
            game.Escape();
            Assert.False(game.Shows("ShopContents"));
            Assert.Equal(1, closed);
            Assert.False(game.Game.SaveData.Data.AdRemoved);
            Assert.True(BannerView.All.Single().IsShowing);

            TapHero(game, HeroType.HeroCat);
            Assert.True(game.Shows("HeroPanel"));
            Assert.False(game.Shows("CoinPanel"));
            game.Click(IAPControl.ProductHeroCat);
            game.Click("ShopCloseButton");
            Assert.DoesNotContain(HeroType.HeroCat, game.Game.SaveData.OwnHeroTypes);

            game.Click("Start");
            game.Click("ItemTreasureChest10");
            Assert.True(game.Shows("CoinPanel"));
            game.Click(IAPControl.ProductCoin1000);
            Assert.Equal(0, game.Game.CoinControl.Coin);
            // Escape backs out one layer at a time: the coin shop closes to the start shop, then
            // the start shop closes without opening the exit dialog.
            game.Escape();
            Assert.True(game.Shows("StartShopContents"));
            Assert.False(game.Shows("NotEnoughGold"));
            game.Escape();
            Assert.False(game.Shows("StartShopContents"));
            Assert.False(game.Shows("ExitContents"));
        }
    }

    [Fact]
    public void PaidPurchasesGrantCoinsUpToMaxCoinTheHeroAndAdRemovalAndRestoreGivesBackOnlyNonConsumables()
    {
        using (var game = new TestGame())
        {
            // After AnswerPaidForTest, the coin products clicked below grant their amounts.
            StandInStore.AnswerPaidForTest();
            game.Click("Start");
            game.Click("ItemReviceOnce");
            game.Click(IAPControl.ProductCoin1000);
            Assert.Equal("1000", game.Game.UIControl.TitleUI.Coin.Text.text);
            Assert.Equal("1000", game.Game.StartShop.GoldRepository.Text.text);
            // The total stops at 81000, although 1000 plus five buys of 20000 would make 101000.
            for (int i = 0; i < 5; i++)
            {
                game.Click(IAPControl.ProductCoin20000);
            }
            Assert.Equal(81000, game.Game.CoinControl.Coin);
            game.Restart();
            Assert.Equal("81000", game.Game.UIControl.TitleUI.Coin.Text.text);

            StandInStore.AnswerPaidForTest();
            // Buying Viking gives the item back its own material and disables its click box. The
            // box stays off after the shop closes, while the unowned Woman stays tappable.
            var viking = Item(game, HeroType.HeroViking);
            TapHero(game, HeroType.HeroViking);
            game.Click(IAPControl.ProductHeroViking);
            Assert.Same(viking.OriMat, viking.Renderer.sharedMaterial);
            Assert.False(viking.ClickBox.Collider.enabled);
            game.Click("ShopCloseButton");
            Assert.False(viking.ClickBox.Collider.enabled);
            Assert.True(Item(game, HeroType.HeroWoman).ClickBox.Collider.enabled);

            // Remove-ads hides the banner at once.
            game.Game.Shop.OpenShop(ShopType.Ad, null);
            game.Click(IAPControl.ProductRemoveAds);
            Assert.False(BannerView.All.Single().IsShowing);
            game.Click("ShopCloseButton");

            // After the save is reset, restoring gives back Viking but no coins, because only the
            // non-consumables return.
            game.Game.SaveData.Reset();
            game.Click("Restore");
            game.Click("RestorePurchases");
            Assert.False(game.Shows("RestoreContents"));
            Assert.Equal(new[] { HeroType.HeroMan, HeroType.HeroViking }, game.Game.SaveData.OwnHeroTypes);
            Assert.Equal(0, game.Game.SaveData.Data.Coin);

            // On the next start no banner is created, and Viking still shows its own material with
            // a disabled click box.
            game.Restart();
            Assert.Empty(BannerView.All);
            game.Game.PlayingBannerTopControl.Hide();
            Assert.Equal("HeroViking", Item(game, HeroType.HeroViking).Renderer.sharedMaterial.name);
            Assert.False(Item(game, HeroType.HeroViking).ClickBox.Collider.enabled);
        }
    }

    [Fact]
    public void SoundButtonTogglesSavesSurvivesARestartAndMutesOneShotsAndEveryClickPlaysTheClickSound()
    {
        using (var game = new TestGame())
        {
            // Four clicks each play sound_click: Start, ShopClose, Rank and a hero tap.
            Host.PlayedSounds.Clear();
            game.Click("Start");
            game.Click("ShopClose");
            game.Click("Rank");
            TapHero(game, HeroType.HeroCat);
            Assert.Equal(Enumerable.Repeat("sound_click", 4), Host.PlayedSounds);
            game.Click("ShopCloseButton");

            // Sound mutes the game: the state is saved, every sound button shows the off sprite,
            // and after Restart the pressed sprite matches as well.
            game.Click("Sound");
            Assert.Equal(SoundAndVibrationState.Mute, game.Game.SaveData.Data.SoundAndVibrationState);
            Assert.All(game.Game.SoundAndVibrationControl.SoundButtons, b => Assert.Equal("ui_sound_off", b.ButtonImage.sprite.name));
            game.Restart();
            Assert.All(game.Game.SoundAndVibrationControl.SoundButtons, b => Assert.Equal("ui_sound_off_on", b.ButtonPressedImage.sprite.name));
            // While muted, a shot, a block hit and the pause click play nothing.
            game.StartRun();
            game.Fire(0f, 0f);
            game.Hit(game.Balls[0], game.Blocks[0].Collider);
            game.Click("Pause");
            Assert.Empty(Host.PlayedSounds);

            // PauseSound unmutes, and its own click is already heard. The setting survives a
            // Restart.
            game.Click("PauseSound");
            Assert.Equal(new[] { "sound_click" }, Host.PlayedSounds);
            Assert.All(game.Game.SoundAndVibrationControl.SoundButtons, b => Assert.Equal("ui_sound_on", b.ButtonImage.sprite.name));
            game.Restart();
            Assert.True(game.Game.SoundAndVibrationControl.IsSound());
        }
    }

    [Fact]
    public void EscapeOnTheTitleOpensTheExitDialogThatHoldsTheCarouselUntilClosedAndYesQuits()
    {
        using (var game = new TestGame())
        {
            // While the exit dialog is open, a hero tap opens no shop. Escape closes the dialog,
            // and so does ExitNo.
            game.Escape();
            Assert.True(game.Shows("ExitContents"));
            TapHero(game, HeroType.HeroCat);
            Assert.False(game.Shows("ShopContents"));
            game.Escape();
            Assert.False(game.Shows("ExitContents"));
            game.Escape();
            game.Click("ExitNo");
            Assert.False(game.Shows("ExitContents"));
            // Once the dialog is closed, the same tap opens the hero shop.
            TapHero(game, HeroType.HeroCat);
            Assert.True(game.Shows("HeroPanel"));
            game.Escape();

            // During play a press shows the guide. After release, Escape then ExitYes ask Host to
            // quit.
            game.StartRun();
            game.Touch(0f, 0f);
            Assert.Contains(game.Game.BallsController.SingleBallControl.GuideBallsControl.GuideBalls, d => d.gameObject.activeSelf);
            game.Release();
            game.Escape();
            game.Click("ExitYes");
            Assert.True(Host.QuitRequested);
        }
    }

    [Fact]
    public void SocialSignsInAtStartOpensTheScreensAndReportsOnlyANewBestStage()
    {
        using (var game = new TestGame())
        {
            // Sign-in is done at start, and Rank then Achievement open the leaderboard and
            // achievements screens in that order.
            var social = PlayGamesPlatform.Instance;
            Assert.True(social.authenticated);
            game.Click("Rank");
            game.Click("Achievement");
            Assert.Equal(new[] { "leaderboard", "achievements" }, social.Opened);

            game.StartRun();
            // Stages 1 and 2 are each reported once as new bests. Going back to the title and
            // starting again reports nothing new, and the title shows 2 as the best.
            game.Fire(0f, 0f);
            game.Hit(game.Balls[0], game.Wall("BottomWall"));
            game.Wait(1f);
            Assert.Equal(new[] { "score 1 to LEADERBOARD_ID_HIGH_SCORE", "score 2 to LEADERBOARD_ID_HIGH_SCORE" }, social.Reports.Where(r => r.StartsWith("score")));
            game.Click("Pause");
            game.Click("Main");
            Assert.Equal("2", game.Game.UIControl.TitleUI.BestScore.Text.text);
            game.StartRun();
            Assert.Equal(2, social.Reports.Count(r => r.StartsWith("score")));
        }
    }

    [Fact]
    public void ShareFromTheTitleWritesAScreenshotAndSendsTheTitleTextOnce()
    {
        using (var game = new TestGame())
        {
            // Two Share clicks still send a single intent with the title text and a single
            // startActivity, and the screenshot is written into the save folder.
            game.Click("Share");
            game.Click("Share");
            game.Wait(1f);
            Assert.True(File.Exists(Path.Combine(game.SaveFolder, "screenshot.png")));
            var text = Assert.Single(AndroidJavaObject.Calls, c => c.Contains("EXTRA_TEXT"));
            Assert.Contains("See my collections!", text);
            Assert.Single(AndroidJavaObject.Calls, c => c.Contains("startActivity"));
        }
    }
}
