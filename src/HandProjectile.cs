using UnityEngine;

/// <summary>
/// A thrown hand; its hit tells the direction it flew in.
/// </summary>
public class HandProjectile : MonoBehaviour
{
    public delegate void Hit(Vector2 dir);
    public static event Hit OnHit;

    public Vector2 direction;

    private void OnCollisionEnter2D(Collision2D col)
    {
        OnHit?.Invoke(direction);
    }
}
