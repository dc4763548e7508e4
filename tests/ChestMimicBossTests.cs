/*
 * Drives whole runs through TestGame to check treasure chests, mimics, the all-clear bonus and
 * theme bosses. Each test either starts a run or writes a save and restarts into it, then fires
 * balls and reports hits by hand, and finally asserts on blocks, coins, items, sounds and saved
 * counters. The helpers wrap the common moves: Turn plays one shot that hits nothing and lets the
 * next row drop, HitUntilGone hits one block until its cell holds something else, and ResumeBefore
 * rewrites the save so a restart lands just before a chosen stage. Stage asserts after a turn rely
 * on game.Wait letting the drop finish.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChestMimicBossTests
{
    /// <summary>
    /// The three item kinds the chest test expects a chest to give out; ItemTotal sums their saved
    /// counts, so a total of zero means no item has been given yet.
    /// </summary>
    private static readonly ItemType[] Items = { ItemType.BounceBall, ItemType.Shuriken, ItemType.Fireball };

    /// <summary>
    /// One turn: fire the first ball, send it home, let the next row drop.
    /// </summary>
    private static void Turn(TestGame game)
    {
        var ball = game.Balls[0];
        // Fire(0f, 0f) is the shot used throughout; the ball goes straight to the bottom wall, so
        // no block is touched and only the next drop changes the field.
        game.Fire(0f, 0f);
        game.Hit(ball, game.Wall("BottomWall"));
        // One second of waiting lets the row finish dropping; every stage number checked after
        // Turn depends on it.
        game.Wait(1f);
    }

    private static int Coin(TestGame game)
    {
        return game.Game.CoinControl.Coin;
    }

    private static int ItemTotal(TestGame game)
    {
        return Items.Sum(i => game.Game.SaveData.ItemCount(i));
    }

    private static Block Chest(TestGame game, int row)
    {
        // Only chests whose parent is BlockGroup count, so chest objects elsewhere that Live also
        // returns are ignored. FirstOrDefault gives null for a row without a chest, which the
        // all-clear test uses to check that row 4 has none.
        return TestGame.Live<Block>().FirstOrDefault(b => b.Type == BlockType.Treasurechest && b.RowIndex == row && b.transform.parent == game.Game.BlockGroup);
    }

    private static void HitUntilGone(TestGame game, Ball ball, Block block)
    {
        // Row and column are read before hitting because the block leaves its cell once destroyed.
        // The loop stops when the cell no longer holds this block, or after 1000 hits, so a block
        // that never breaks makes the next assert fail instead of hanging the test.
        int row = block.RowIndex, col = block.ColumnIndex;
        for (int i = 0; i < 1000 && game.Block(row, col) == block; i++)
        {
            game.Hit(ball, block.Collider);
        }
    }

    /// <summary>
    /// From a run under way, writes the save through the game's own SaveData as the stage before
    /// STAGE (1-based) was reached, then starts the program again, which resumes there.
    /// </summary>
    private static void ResumeBefore(TestGame game, int stage)
    {
        // SaveStage takes a zero-based stage index, so stage - 2 is the stage before STAGE:
        // ResumeBefore(game, 40) saves index 38, which the boss test then reads back as Stage 39.
        game.Game.SaveData.SaveStage(null, stage - 2, -1, 1, 0f, false);
        game.Restart();
    }

    [Fact]
    public void ChestAppearsWhenItsRowHasDroppedOpensForARewardAndAnUnopenedOneGoes()
    {
        using (var game = new TestGame(3))
        {
            game.StartRun();
            // Row 0 is expected to hold a chest from the start; its column is kept so the test can
            // check later that this unopened chest leaves with its row.
            var left = Chest(game, 0);
            Assert.NotNull(game.Block(0, left.ColumnIndex));

            var ball = game.Balls[0];
            game.Fire(0f, 0f);
            game.Hit(ball, game.Wall("BottomWall"));
            // Frames run until the stage counter moves. At that moment the new row and its chest
            // exist but are still dropping, so the chest's mesh and collider are expected to be
            // off.
            while (game.Stage == 1)
            {
                game.Frame();
            }
            var chest = Chest(game, 1);
            Assert.False(chest.MeshObject.activeSelf);
            Assert.False(chest.Collider.enabled);
            // Once the drop ends, the new chest is shown and hittable, and the row 0 chest that
            // was never opened is gone from both the grid and TreasureBoxManager.
            game.Wait(1f);
            Assert.Same(chest, game.Block(1, chest.ColumnIndex));
            Assert.True(chest.Collider.enabled);
            Assert.Null(game.Block(0, left.ColumnIndex));
            Assert.False(game.Game.TreasureBoxManager.HasTreasureBox(0, left.ColumnIndex));

            game.Fire(0f, 0f);
            Assert.True(game.Hit(ball, chest.Collider));
            Assert.Null(game.Block(1, chest.ColumnIndex));
            var coins = Coin(game);
            var items = ItemTotal(game);
            // A chest gives either 10 coins or one of the Items, never both, so exactly one of the
            // two cases must hold; the message prints both values if neither does.
            Assert.True(coins == 10 && items == 0 || coins == 0 && items == 1, coins + " coins, " + items + " items");
            Assert.True(ball.IsFired);

            // The open count is read after Restart to show it was written to the save and not only
            // held in memory.
            game.Restart();
            Assert.Equal(1, game.Game.SaveData.Data.TreasureChestOpenCount);
        }
        using (var game = new TestGame(3))
        {
            // Leaving for the title while the chest's row drops: the chest goes and stays hidden.
            game.StartRun();
            game.Fire(0f, 0f);
            game.Hit(game.Balls[0], game.Wall("BottomWall"));
            while (game.Stage == 1)
            {
                game.Frame();
            }
            var chest = Chest(game, 1);
            game.Click("Pause");
            game.Click("Main");
            game.Wait(1f);
            Assert.False(chest.MeshObject.activeSelf);
            Assert.False(chest.Collider.enabled);
        }
    }

    [Fact]
    public void ChestGivesItemsByTheCumulativeProbabilitiesAndOnlyChestsGiveItems()
    {
        using (var game = new TestGame())
        {
            // Seeding UnityEngine.Random makes the 4000 draws repeatable. The ranges allow about
            // three points either side of 15% for each item and 55% for no item (Invalid), and
            // these shares add up to 100%.
            Random.InitState(7);
            var draws = Enumerable.Range(0, 4000).Select(i => BlockRewardProcedure.GetItem(BlockType.Treasurechest)).ToList();
            foreach (var item in Items)
            {
                Assert.InRange(draws.Count(d => d == item) / 4000f, 0.12f, 0.18f);
            }
            Assert.InRange(draws.Count(d => d == ItemType.Invalid) / 4000f, 0.51f, 0.59f);
            Assert.Equal(ItemType.Invalid, BlockRewardProcedure.GetItem(BlockType.Mimic));
            Assert.Equal(ItemType.Invalid, BlockRewardProcedure.GetItem(BlockType.Forest));
        }
    }

    [Fact]
    public void MimicEatsABallButNotAFireball()
    {
        using (var game = new TestGame(1))
        {
            game.StartRun();
            // Stages 1 to 4 have no mimic; four turns reach stage 5, where exactly one mimic with
            // 5 HP is expected.
            for (int i = 0; i < 4; i++)
            {
                Assert.DoesNotContain(game.Blocks, b => b.Type == BlockType.Mimic);
                Turn(game);
            }
            var mimic = Assert.Single(game.Blocks, b => b.Type == BlockType.Mimic);
            Assert.Equal(5, game.Stage);
            Assert.Equal(5, mimic.HP);

            var ball = game.Balls[0];
            game.Fire(0f, 0f);
            // A normal ball that hits the mimic is eaten (IsFired turns false) but still deals one
            // damage, and after the wait the stage moves on as usual.
            game.Hit(ball, mimic.Collider);
            Assert.False(ball.IsFired);
            Assert.Equal(4, mimic.HP);
            game.Wait(1f);
            Assert.Equal(6, game.Stage);

            // The fireball item is added, armed with its button and then taken by the next fired
            // ball. That ball bounces off the mimic, so it stays fired, and it deals one more
            // damage.
            game.Game.Inventory.AddItemCount(ItemType.Fireball, 1);
            game.Click("ItemFireball");
            ball = game.Balls[0];
            game.Fire(0f, 0f);
            Assert.Equal(ItemType.Fireball, ball.TypeControl.Type);
            game.Hit(ball, mimic.Collider);
            Assert.True(ball.IsFired);
            Assert.Equal(3, mimic.HP);
        }
    }

    [Fact]
    public void MimicsAreMadeOnlyOnEveryFifthStage()
    {
        using (var game = new TestGame(2))
        {
            for (int stage = 0; stage < 15; stage++)
            {
                var mimics = Enumerable.Range(0, 20).Sum(i => RandomStageGeneratorForNormal.GenRow(stage, 0).Count(c => c.Type == BlockType.Mimic));
                Assert.True((stage + 1) % 5 == 0 ? mimics > 0 : mimics == 0, "stage " + (stage + 1) + ": " + mimics);
            }
        }
    }

    [Fact]
    public void ShutMouthBuffKeepsTheBallAndAKilledMimicPaysWithTheGoldBuffAndCounts()
    {
        using (var game = new TestGame(1))
        {
            // The coins are saved and the game restarted before the start shop opens, so both
            // boosts can be bought from them.
            game.Game.SaveData.SaveCoin(500);
            game.Restart(1);
            game.Click("Start");
            game.Click("ItemShutMimicMouth");
            game.Click("ItemGoldX2");
            game.Click("ShopStart");
            game.Wait(1f);
            for (int i = 0; i < 4; i++)
            {
                Turn(game);
            }
            var mimic = Assert.Single(game.Blocks, b => b.Type == BlockType.Mimic);
            var coins = Coin(game);

            var ball = game.Balls[0];
            game.Fire(0f, 0f);
            // With the shut-mouth boost the mimic no longer eats the ball, so the same ball can
            // keep hitting it until it dies.
            game.Hit(ball, mimic.Collider);
            Assert.True(ball.IsFired);
            HitUntilGone(game, ball, mimic);
            // The kill pays 20 coins, doubled by the gold boost to 40 on top of the count taken
            // before the shot, and the saved kill counter rises to 1.
            Assert.Equal(coins + 2 * 20, Coin(game));
            Assert.Equal(1, game.Game.SaveData.Data.MimicKillCount);
        }
    }

    [Fact]
    public void BallThatOnlyHitsSideWallsLeavesATemporaryMimicThatEatsBallsUntilTheNextStage()
    {
        using (var game = new TestGame())
        {
            game.StartRun();
            var ball = game.Balls[0];
            game.Fire(0f, 0f);
            // The ball is put three units below the block group and sent six times between the
            // side wall with index 1 at x 3.5 and the one with index 0 at x -3.5.
            var y = game.Game.BlockGroup.position.y - 3f;
            for (int i = 0; i < 6; i++)
            {
                ball.transform.position = new Vector3(i % 2 == 0 ? 3.5f : -3.5f, y, ball.transform.position.z);
                game.Hit(ball, game.Wall("SideWall", i % 2 == 0 ? 1 : 0));
            }
            // Six side hits alone make no mimic yet; it appears on the next frame, at row -3
            // column 3, once the ball has moved to x 0.5.
            Assert.Null(game.Block(-3, 3));
            ball.transform.position = new Vector3(0.5f, y, ball.transform.position.z);
            game.Frame();
            var mimic = game.Block(-3, 3);
            Assert.Equal(BlockType.MimicTemp, mimic.Type);

            // The temporary mimic eats the ball like a real one; after the wait the stage has
            // moved on and no MimicTemp block is left.
            game.Hit(ball, mimic.Collider);
            Assert.False(ball.IsFired);
            game.Wait(1f);
            Assert.Equal(2, game.Stage);
            Assert.DoesNotContain(game.Blocks, b => b.Type == BlockType.MimicTemp);
            Assert.Equal(5, Coin(game));
        }
    }

    [Fact]
    public void ABlockHitResetsTheSideWallCount()
    {
        using (var game = new TestGame())
        {
            game.StartRun();
            var ball = game.Balls[0];
            var block = game.Blocks.First(b => b.Type != BlockType.Treasurechest);
            game.Fire(0f, 0f);
            // Twelve side hits with a block hit before the sixth. The block hit resets the count,
            // so after five side hits since the reset (checked at i == 10) there is no temporary
            // mimic, and after the remaining seven there is exactly one.
            for (int i = 0; i < 12; i++)
            {
                if (i == 5)
                {
                    game.Hit(ball, block.Collider);
                }
                if (i == 10)
                {
                    Assert.DoesNotContain(game.Blocks, b => b.Type == BlockType.MimicTemp);
                }
                ball.transform.position = new Vector3(i % 2 == 0 ? 3.5f : -3.5f, 0f, ball.transform.position.z);
                game.Hit(ball, game.Wall("SideWall", i % 2 == 0 ? 1 : 0));
            }
            Assert.Single(game.Blocks, b => b.Type == BlockType.MimicTemp);
        }
    }

    [Fact]
    public void AllClearPlaysItsSoundAndBannerAndTheNextDropPutsAChestInEachVisibleRow()
    {
        using (var game = new TestGame(1))
        {
            game.StartRun();
            // After three turns the stage is 4; after the all-clear, one more drop makes it 5.
            for (int i = 0; i < 3; i++)
            {
                Turn(game);
            }
            var ball = game.Balls[0];
            game.Fire(0f, 0f);
            // Chests are left standing, so the all-clear depends only on the other blocks. All of
            // them except the first are cleared before it, so the sound can be shown absent until
            // the very last one goes.
            var blocks = game.Blocks.Where(b => b.Type != BlockType.Treasurechest).ToList();
            foreach (var block in blocks.Skip(1))
            {
                HitUntilGone(game, ball, block);
            }
            Assert.DoesNotContain("sound_allclear", Host.PlayedSounds);
            HitUntilGone(game, ball, blocks[0]);
            Assert.Contains("sound_allclear", Host.PlayedSounds);
            Assert.True(game.Shows("AllClear"));

            game.Hit(ball, game.Wall("BottomWall"));
            game.Wait(1f);
            Assert.Equal(5, game.Stage);
            // After the drop, each of rows 0 to 3 holds exactly one chest, and Chest(game, 4) must
            // find none.
            for (int row = 0; row < 4; row++)
            {
                Assert.Single(game.Blocks, b => b.Type == BlockType.Treasurechest && b.RowIndex == row);
            }
            Assert.Null(Chest(game, 4));
        }
    }

    [Fact]
    public void BossAtStage40HoldsTheStageAndItsKillClearsTheFieldAndGoesToTheNextTheme()
    {
        using (var game = new TestGame())
        {
            game.StartRun();
            // Resuming at stage 39 lets a single turn reach the first boss stage.
            ResumeBefore(game, 40);
            Assert.Equal(39, game.Stage);
            Turn(game);
            Assert.Equal(40, game.Stage);
            var boss = Assert.Single(game.Blocks, b => b.IsBoss);
            Assert.Equal(BlockType.BossForest, boss.Type);
            Assert.Equal(160, boss.HP);
            // The boss row holds blocks in columns 1, 2 and 4, the boss among them; the boss has
            // 160 HP and every other block in its row has 40, the stage number.
            Assert.Equal(new[] { 1, 2, 4 }, game.Blocks.Where(b => b.RowIndex == boss.RowIndex).Select(b => b.ColumnIndex).OrderBy(c => c));
            Assert.All(game.Blocks.Where(b => b != boss && b.RowIndex == boss.RowIndex), b => Assert.Equal(40, b.HP));

            // The boss holds the stage: another turn leaves Stage at 40, and the row one index
            // above the boss has blocks only in columns 1 and 4.
            Turn(game);
            Assert.Equal(40, game.Stage);
            Assert.Equal(new[] { 1, 4 }, game.Blocks.Where(b => b.RowIndex == boss.RowIndex + 1).Select(b => b.ColumnIndex).OrderBy(c => c));

            var ball = game.Balls[0];
            game.Fire(0f, 0f);
            var coins = Coin(game);
            // Killing the boss removes every block, pays 100 coins, shows the clear banner and
            // sound, reports the achievement and opens the rating dialog; answering RATED is
            // saved.
            HitUntilGone(game, ball, boss);
            Assert.Empty(game.Blocks);
            Assert.Equal(coins + 100, Coin(game));
            Assert.True(game.Shows("BossClear"));
            Assert.Contains("sound_bossclear", Host.PlayedSounds);
            Assert.Contains("progress 100 on ACHIEVEMENT_ID_FOREST_SAVIOUR", GooglePlayGames.PlayGamesPlatform.Instance.Reports);
            Assert.True(MobileNativeRateUs.Answer(MNDialogResult.RATED));
            Assert.True(game.Game.SaveData.Data.Rated);

            // The next drop moves on to stage 41 in the next theme: every new block other than
            // chests is DarkForest, and the background switches from Forest to DarkForest.
            game.Hit(ball, game.Wall("BottomWall"));
            game.Wait(1f);
            Assert.Equal(41, game.Stage);
            Assert.All(game.Blocks.Where(b => b.Type != BlockType.Treasurechest), b => Assert.Equal(BlockType.DarkForest, b.Type));
            Assert.True(game.Shows("BackgroundDarkForest"));
            Assert.False(game.Shows("BackgroundForest"));
        }
    }

    [Fact]
    public void BossStageResumesFromTheSaveAndADeclinedRatingIsNotAskedAgain()
    {
        using (var game = new TestGame())
        {
            game.StartRun();
            ResumeBefore(game, 40);
            Turn(game);
            var ball = game.Balls[0];
            game.Fire(0f, 0f);
            // One hit takes the boss to 159 HP. Returning the ball and waiting saves the run, so
            // Restart resumes at stage 40 with that HP.
            game.Hit(ball, game.Blocks.Single(b => b.IsBoss).Collider);
            game.Hit(ball, game.Wall("BottomWall"));
            game.Wait(1f);

            game.Restart();
            Assert.Equal(40, game.Stage);
            var boss = game.Blocks.Single(b => b.IsBoss);
            Assert.Equal(159, boss.HP);
            Turn(game);
            Assert.Equal(40, game.Stage);
            Turn(game);
            Assert.Equal(40, game.Stage);
            // After two more turns, the rows at boss row plus 2 and plus 3 each hold blocks in
            // columns 0, 2, 4 and 6.
            foreach (var row in new[] { 2, 3 })
            {
                Assert.Equal(new[] { 0, 2, 4, 6 }, game.Blocks.Where(b => b.RowIndex == boss.RowIndex + row).Select(b => b.ColumnIndex).OrderBy(c => c));
            }
            ball = game.Balls[0];
            game.Fire(0f, 0f);
            HitUntilGone(game, ball, boss);
            Assert.Empty(game.Blocks);
            Assert.True(MobileNativeRateUs.Answer(MNDialogResult.DECLINED));
            game.Hit(ball, game.Wall("BottomWall"));
            game.Wait(1f);
            Assert.Equal(41, game.Stage);

            // The declined rating is saved as Rated, so killing the stage 80 boss opens no rating
            // dialog; that kill still reports its achievement and leads to the Sea theme at stage
            // 81.
            ResumeBefore(game, 80);
            Assert.True(game.Game.SaveData.Data.Rated);
            Turn(game);
            boss = game.Blocks.Single(b => b.IsBoss);
            Assert.Equal(BlockType.BossDarkForest, boss.Type);
            Assert.Equal(320, boss.HP);
            ball = game.Balls[0];
            game.Fire(0f, 0f);
            HitUntilGone(game, ball, boss);
            Assert.False(MobileNativeRateUs.IsOpen);
            Assert.Contains("progress 100 on ACHIEVEMENT_ID_EXORCIST", GooglePlayGames.PlayGamesPlatform.Instance.Reports);
            game.Hit(ball, game.Wall("BottomWall"));
            game.Wait(1f);
            Assert.Equal(81, game.Stage);
            Assert.True(game.Shows("BackgroundSea"));
        }
    }
}
