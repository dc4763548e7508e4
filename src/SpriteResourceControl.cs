/*
 * Finds a sprite by exact name in the Sprites list and returns the first match, or null if none
 * matches.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SpriteResourceControl : MonoBehaviour
{
    public List<Sprite> Sprites;

    public UnityEngine.Sprite GetSprite(string name)
    {
        return Sprites.FirstOrDefault(x => x.name == name);
    }
}
