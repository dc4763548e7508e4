/// <summary>
/// Row of block types used for one stage type, including boss.
/// </summary>
public class StageBlockTypeSpec
{
	public StageType StageType;
	public BlockType BlockType1;
	public BlockType BlockType2;
	public BlockType BlockType3;
	public BlockType BlockType4;
	public BlockType BlockTypeBossSub;
	public BlockType BlockTypeBoss;
}
