/*
 * Holds named actions, a block type list, an action field, a y offset constant and a selected
 * block type. It has no methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class HotKey : MonoBehaviour
{
    private Dictionary<string, System.Action> MenuItems = new Dictionary<string, System.Action>();
    private List<BlockType> BlockTypeMenuItems = new List<BlockType>();

    private System.Action HotKeyUiProcedure;

    public const int UIBeginYOffset = 200;

    public BlockType SelectedBlockType { get; private set; }
}
