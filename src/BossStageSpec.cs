/// <summary>
/// Boss stage row: base index plus a block-spec index range.
/// </summary>
public class BossStageSpec
{
	public int BaseIndex;
	public int BlockSpecIndexBegin;
	public int BlockSpecIndexEnd;
}
