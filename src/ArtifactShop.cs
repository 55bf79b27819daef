using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Offers only the artifacts the player does not own yet.
/// </summary>
public class ArtifactShop : MonoBehaviour
{
    public List<int> ownedArtifacts = new List<int>();

    public void AddArtifact(int whichOne, bool fromLoad)
    {
        ownedArtifacts.Add(whichOne);
    }
}
