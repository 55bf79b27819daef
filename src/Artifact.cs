using UnityEngine;

/// <summary>
/// An artifact the player holds, and how many of it.
/// </summary>
public class Artifact : MonoBehaviour
{
    public int whichArtifact;
    public int count;

    [SerializeField] private string[] names;

    public void SetArtifact(int whichOne, bool inInventory)
    {
        whichArtifact = whichOne;
        count = 1;
    }

    public string getName()
    {
        return names[whichArtifact];
    }
}
