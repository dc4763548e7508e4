/*
 * Draws a block's HP bar whose width and color follow the remaining HP. Awake caches the material
 * and its original color, Init attaches and offsets the bar under the block, InitHP sets the
 * maximum and resets the look, and SetHP scales and tints it.
 */
using UnityEngine;

public class HPGauge : MonoBehaviour
{
    private Material material;
    private Color oriColor;
    private int maxHP;
    private int hp;
    private bool isBoss;

    void Awake()
    {
        var renderer = gameObject.GetComponentInChildren<Renderer>();
        // Renderer.material gives this renderer its own material instance, so tinting one gauge
        // leaves the others unchanged.
        material = renderer.material;
        oriColor = material.GetColor("_Color");
    }

    public void Init(Transform parent, bool isBoss)
    {
        this.isBoss = isBoss;
        transform.parent = parent;
        var pos = Vector3.zero;
        pos.x = -0.5f;
        pos.y = 0.38f;
        pos.z = 4;
        if (isBoss)
        {
            pos.x -= 1;
            pos.y += 1;
        }
        transform.localPosition = pos;
    }

    public void InitHP(int hp)
    {
        maxHP = hp;
        this.hp = hp;
        SetOriginalColor();
        SetOriginalScale();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetHP(int hp)
    {
        this.hp = hp;

        // The ratio t is 1 at full HP and 0 when empty. With maxHP 10 and hp 5, t is 0.5: the
        // color sits halfway between red and the original, and the x scale is 0.5 for a block or 1
        // for a boss. InitHP must have set a nonzero maxHP first.
        var t = (float)hp / (float)maxHP;
        var baseColor = Color.red;
        baseColor.a = 1f;
        var deltaColor = (oriColor - baseColor);
        var currentColor = baseColor + deltaColor * t;
        SetColor(currentColor);

        var scale = GetOriginalScale();
        scale.x *= t;
        transform.localScale = scale;
    }

    private void SetColor(Color color)
    {
        material.SetColor("_Color", color);
    }

    private void SetOriginalColor()
    {
        material.SetColor("_Color", oriColor);
    }

    private void SetOriginalScale()
    {
        transform.localScale = GetOriginalScale();
    }

    private Vector3 GetOriginalScale()
    {
        if (isBoss)
        {
            return new Vector3(2, 1, 1);
        }
        return Vector3.one;
    }
}
