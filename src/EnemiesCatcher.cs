/*
 * Raises the static hitAwall event when it collides with an object tagged Collision or StopsSpear;
 * any other tag is ignored.
 */
using UnityEngine;

public class EnemiesCatcher : MonoBehaviour
{
    public delegate void HitAWall();
    public static event HitAWall hitAwall;

    private void OnCollisionEnter2D(Collision2D col)
    {
        string colliderTag = col.transform.tag;

        if (colliderTag == "Collision" || colliderTag == "StopsSpear")
        { hitAwall?.Invoke(); }
    }
}
