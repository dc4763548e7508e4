/*
 * Walks a first run from the title screen, with zero coins and best score, through the start shop
 * to the first block row. A throw, a block hit and a return at the bottom wall then move play to
 * stage 2, with a new row 1 and the ball back at rest.
 */
using System.Linq;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstTurnRunsThroughTheStart()
    {
        using (var game = new TestGame())
        {
            Assert.True(game.Shows("TitlePanel"));
            Assert.Equal("0", game.Game.UIControl.TitleUI.Coin.Text.text);
            Assert.Equal("0", game.Game.UIControl.TitleUI.BestScore.Text.text);

            game.Click("Start");
            Assert.True(game.Shows("StartShopContents"));
            game.Click("ShopStart");
            game.Wait(1f);
            Assert.True(game.Shows("PlayingPanel"));
            Assert.Equal("1", game.Game.UIControl.PlayingUI.StageIndex.Text.text);
            Assert.NotEmpty(game.Blocks);
            Assert.All(game.Blocks, b => Assert.Equal(0, b.RowIndex));
            var ball = Assert.Single(game.Balls);

            // A press and release at the origin starts the hero's throw animation before the ball
            // leaves.
            game.Touch(0f, 0f);
            game.Release();
            Assert.True(game.Game.HeroControl.SelectedHero.AnimationControl.Animation.IsPlaying("throw"));
            game.Wait(0.5f);
            Assert.True(ball.IsFired);

            var block = game.Blocks.First(b => b.Type != BlockType.Treasurechest);
            Assert.True(game.Hit(ball, block.Collider));
            Assert.Null(game.Block(block.RowIndex, block.ColumnIndex));

            Assert.True(game.Hit(ball, game.Wall("BottomWall")));
            game.Wait(1f);
            Assert.Equal(2, game.Stage);
            Assert.Equal("2", game.Game.UIControl.PlayingUI.StageIndex.Text.text);
            Assert.Contains(game.Blocks, b => b.RowIndex == 1);
            Assert.False(ball.IsFired);
        }
    }
}
