/*
 * Plays a sprite-sheet animation by shrinking the material's main texture to one grid cell and
 * then stepping its offset through the cells at a fixed frame rate.
 */
using UnityEngine;

class AnimateTiledTexture : MonoBehaviour {
    public int columns = 2;
    public int rows = 2;
    public float framesPerSecond = 10f;

    float elapsedTimeInSeconds;
    int index;
    // Use this for initialization
    void Start() {
        Vector2 scale = new Vector2(1f / (float)columns, 1f / (float)rows);
        GetComponent<Renderer>().sharedMaterial.SetTextureScale("_MainTex", scale);
    }

    // Update is called once per frame
    void Update() {
        elapsedTimeInSeconds += Time.deltaTime;
        if (elapsedTimeInSeconds < 1f / framesPerSecond) {
            return;
        }

        elapsedTimeInSeconds = 0;

        index++;
        if (index >= (rows * columns)) {
            index = 0;
        }

        // x is the fractional part of index/columns, i.e. (index % columns)/columns, and y is the
        // row over rows, so on a 2x2 grid index 3 gives the offset (0.5, 0.5).
        Vector2 offset = new Vector2((float)index / columns - (index / columns), (float)(index / columns) / rows);
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
	}
}
