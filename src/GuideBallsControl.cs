using UnityEngine;

/// <summary>
/// A row of guide dots along the aim, Interval apart, starting one Interval from the ball.
/// </summary>
public class GuideBallsControl : MonoBehaviour
{
    public Transform[] GuideBalls;
    public float Interval = 0.5f;

    /// <summary>
    /// The direction is taken in x and y only; the dots keep the z of from.
    /// </summary>
    public void SetGuide(Vector3 from, Vector3 to)
    {
        Vector3 direction = new Vector3(to.x - from.x, to.y - from.y, 0f).normalized;

        for (int i = 0; i < GuideBalls.Length; i++)
        {
            Transform guideBall = GuideBalls[i];
            guideBall.gameObject.SetActive(true);

            Vector3 pos = from + direction * Interval * (i + 1);
            pos.z = from.z;
            guideBall.position = pos;
        }
    }

    public void Clear()
    {
        for (int i = 0; i < GuideBalls.Length; i++)
        {
            GuideBalls[i].gameObject.SetActive(false);
        }
    }
}
