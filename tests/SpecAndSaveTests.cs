/*
 * Checks the data side of the game: the spec tables loaded at start, the CSV reader behind them,
 * and the file SaveData writes and reads. Spec checks run against a new TestGame's SpecInstances.
 * The CSV test builds a reader over bytes in memory. The save test writes through the game's
 * SaveData and reads back through a new SaveData on the same folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

public class SpecAndSaveTests
{
    [Fact]
    public void SpecTablesLoadAndAnswerForEveryThemeAndBossStage()
    {
        using (var game = new TestGame())
        {
            var specs = game.Game.SpecInstances;
            // Every StageType must have a block-type spec whose boss entry is a boss type, and
            // each block type that spec names must have a colour preset.
            foreach (StageType theme in Enum.GetValues(typeof(StageType)))
            {
                var spec = specs.StageBlockTypeSpec.FindSpec(theme);
                Assert.NotNull(spec);
                Assert.True(BlockTypeProcedure.IsBossType(spec.BlockTypeBoss));
                foreach (var type in new[] { spec.BlockType1, spec.BlockType4, spec.BlockTypeBossSub, spec.BlockTypeBoss })
                {
                    Assert.NotNull(specs.BlockColorPresetSpec.FindSpec(type));
                }
            }
            Assert.NotNull(specs.BlockColorPresetSpec.FindSpec(BlockType.Mimic));
            Assert.NotNull(specs.BlockColorPresetSpec.FindSpec(BlockType.MimicTemp));
            Assert.Equal(1f, specs.BlockColorPresetSpec.FindSpec(BlockType.Mimic).ColorMain.a);

            // Boss stages are found by probing indices 0 to 399. They fall every 40 stages from
            // 39, and stage 239 returns the very same spec object as stage 39.
            var bossStages = Enumerable.Range(0, 400).Where(i => specs.BossStageSpec.FindSpec(i) != null).ToList();
            Assert.Equal(new[] { 39, 79, 119, 159, 199, 239, 279, 319, 359, 399 }, bossStages);
            Assert.Same(specs.BossStageSpec.FindSpec(39), specs.BossStageSpec.FindSpec(239));
            // For the first five bosses, the opening block row has seven cells with exactly one B,
            // and every index from begin to end resolves to a spec.
            foreach (var stage in bossStages.Take(5))
            {
                var boss = specs.BossStageSpec.FindSpec(stage);
                var first = specs.BossStageBlocksSpec.FindSpec(boss.BlockSpecIndexBegin);
                Assert.Equal(7, first.BlockTypes.Count);
                Assert.Equal(1, first.BlockTypes.Count(t => t == BossStageBlockType.B));
                for (int i = boss.BlockSpecIndexBegin; i <= boss.BlockSpecIndexEnd; i++)
                {
                    Assert.NotNull(specs.BossStageBlocksSpec.FindSpec(i));
                }
            }
        }
    }

    /// <summary>
    /// Target type for the CSV reader, whose fields are matched to the header names.
    /// </summary>
    private class Row
    {
        public int Number;
        public float Ratio;
        public StageType Theme;
    }

    [Fact]
    public void CsvReaderParsesFieldsByHeaderAndNamesABadCell()
    {
        // The input has a byte-order mark, a column with no matching field and a blank line. Two
        // rows still come out, with the float and the negative int parsed.
        var rows = new CSVReader<Row>("Rows", Encoding.UTF8.GetBytes("\uFEFFTheme,Number,Ratio,Unknown\nSea,3,0.5,x\n\nVolcano,-1,2,y\n")).ReadCSV();
        Assert.Equal(2, rows.Count);
        Assert.Equal(StageType.Sea, rows[0].Theme);
        Assert.Equal(0.5f, rows[0].Ratio);
        Assert.Equal(-1, rows[1].Number);

        // Lake fails to parse as a StageType, and the error message names both the table and the
        // column.
        var error = Assert.ThrowsAny<Exception>(() => new CSVReader<Row>("Rows", Encoding.UTF8.GetBytes("Theme,Number\nLake,1\n")).ReadCSV());
        Assert.Contains("Rows", error.Message);
        Assert.Contains("Theme", error.Message);
    }

    [Fact]
    public void SaveDataWritesAnEncryptedFileThatANewSaveDataReadsBack()
    {
        using (var game = new TestGame())
        {
            var save = game.Game.SaveData;
            var blocks = new List<SaveBlockItem>
            {
                new SaveBlockItem { Type = BlockType.Sea, HP = 7, RowIndex = 4, ColumnIndex = 2, StageIndex = 6 },
                new SaveBlockItem { Type = BlockType.Empty, RowIndex = 4, ColumnIndex = 5, IsBallItem = true }
            };
            // One block entry and one ball-item entry are saved with stage 6 and a ball count of
            // 9, followed by coins, a hero and items.
            save.SaveStage(blocks, 6, -1, 9, 1.5f, false);
            save.SaveCoin(1234);
            save.SaveNewHero(HeroType.HeroCat);
            save.AddItemCount(ItemType.Fireball, 3);

            // A new SaveData reads the file back from disk, with HeroMan listed ahead of the added
            // HeroCat among owned heroes.
            var read = new SaveData();
            Assert.Equal(1234, read.Data.Coin);
            Assert.Equal(new[] { HeroType.HeroMan, HeroType.HeroCat }, read.OwnHeroTypes);
            Assert.Equal(3, read.ItemCount(ItemType.Fireball));
            Assert.Equal(6, read.Data.LastPlayedStageIndex);
            Assert.Equal(9, read.Data.BallCount);
            Assert.False(read.Data.IsGameOver);
            Assert.Equal(2, read.Data.SavedBlocks.Count);
            Assert.Equal(BlockType.Sea, read.Data.SavedBlocks[0].Type);
            Assert.Equal(7, read.Data.SavedBlocks[0].HP);
            Assert.True(read.Data.SavedBlocks[1].IsBallItem);

            // The raw file contains neither an XML declaration nor the type name, so it is not
            // stored as readable serialized XML.
            var bytes = File.ReadAllBytes(Path.Combine(game.SaveFolder, "save.dat"));
            var text = Encoding.UTF8.GetString(bytes);
            Assert.DoesNotContain("<?xml", text);
            Assert.DoesNotContain("SaveDataType", text);
        }
    }
}
