/*
 * Plain data row for one block type's color preset: four RGB triples read as ints, plus derived
 * Color values.
 */
using UnityEngine;
using System.Linq;

public class BlockColorPresetSpec
{
	public BlockType BlockType;
	public int R1;
	public int G1;
	public int B1;
	public int R2;
	public int G2;
	public int B2;
	public int R3;
	public int G3;
	public int B3;
	public int R4;
	public int G4;
	public int B4;

	// これらは編集しない
	public Color ColorMain;
	public Color ColorSub1;
	public Color ColorSub2;
	public Color ColorSub3;
}
