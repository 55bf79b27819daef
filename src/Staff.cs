using UnityEngine;

/// <summary>
/// Fires on a left click while shooting is allowed, aimed from the screen's centre at the mouse.
/// </summary>
public class Staff : MonoBehaviour
{
    public delegate void Shoot(Vector2 dir);
    public static event Shoot OnShoot;

    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && GameManager.instance.canShoot)
        {
            Vector2 center = new Vector2(Screen.width / 2f, Screen.height / 2f);
            OnShoot?.Invoke(((Vector2)Input.mousePosition - center).normalized);
        }
    }
}
