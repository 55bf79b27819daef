using UnityEngine;

/// <summary>
/// Colours set in the scene.
/// </summary>
public class ColorAssets : MonoBehaviour
{
    public static ColorAssets Instance { get; private set; }

    public Color GetGoldColor;
    public Color UpgradedColor;

    private void Awake()
    {
        Instance = this;
    }
}
