using UnityEngine;

public class EnemiesCatcher : MonoBehaviour
{
    public delegate void HitAWall();
    public static event HitAWall hitAwall;

    private void OnCollisionEnter2D(Collision2D col)
    {
        string collidertag = col.transform.tag;

        if (collidertag == "Collision" || collidertag == "StopsSpear")
        { hitAwall?.Invoke(); }
    }
}
