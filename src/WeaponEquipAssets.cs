using UnityEngine;

public class WeaponEquipAssets : MonoBehaviour
{
    public static WeaponEquipAssets Instance { get; private set; }

    /// <summary>
    /// The artifact prefab, an object with an Artifact.
    /// </summary>
    public GameObject ArtifactPf;

    private void Awake()
    {
        Instance = this;
    }
}
