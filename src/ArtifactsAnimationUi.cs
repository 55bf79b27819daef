using UnityEngine;

/// <summary>
/// The popup that shows a newly found artifact.
/// </summary>
public class ArtifactsAnimationUi : MonoBehaviour
{
    public int shownArtifact;

    [SerializeField] private GameObject popup;

    public void InitUi(int whichOne)
    {
        shownArtifact = whichOne;
        popup.SetActive(true);
    }
}
