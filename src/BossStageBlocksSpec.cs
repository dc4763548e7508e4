/*
 * Plain data row naming up to seven block types for one boss stage index.
 */
using System.Collections.Generic;

public class BossStageBlocksSpec
{
	public int StageIndex;
	public BossStageBlockType BlockType1;
	public BossStageBlockType BlockType2;
	public BossStageBlockType BlockType3;
	public BossStageBlockType BlockType4;
	public BossStageBlockType BlockType5;
	public BossStageBlockType BlockType6;
	public BossStageBlockType BlockType7;

	// CSVから読み込んだ値をリストに突っ込む
	public List<BossStageBlockType> BlockTypes;
}
