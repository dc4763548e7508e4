/*
 * Keeps one instance pool for each BlockType, each seeded from one template block. CreateBlock
 * draws from the pool for the requested type. RemoveBlock returns a block to the pool chosen by
 * that block's own Type.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BlockResourceControl : MonoBehaviour
{
    public Block[] BaseItems;

    private Dictionary<BlockType, ResourceInstancePool<Block>> instancePools;

    private void Awake()
    {
        instancePools = new Dictionary<BlockType, ResourceInstancePool<Block>>();
        for (int i = 0; i < BaseItems.Length; i++)
        {
            string name = BaseItems[i].name;
            // Replace strips every occurrence of "Block", not just a suffix. The remaining text
            // must exactly match a BlockType member name, or Enum.Parse throws.
            string blockName = name.Replace("Block", string.Empty);

            BlockType type = (BlockType)Enum.Parse(typeof(BlockType), blockName);

            instancePools[type] = new ResourceInstancePool<Block>();
            instancePools[type].Init(BaseItems[i]);
        }
    }

    public Block CreateBlock(BlockType type)
    {
        Block item = instancePools[type].GetItem();

        return item;
    }

    public void RemoveBlock(Block item)
    {
        // item.Type must match the pool the block came from, or the block joins another type's
        // free list.
        instancePools[item.Type].Release(item);
    }
}
