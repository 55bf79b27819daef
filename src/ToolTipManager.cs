/*
 * Keeps a static reference to itself and to the tooltip shown last, so that stopLastToolTip can
 * hide it. When no tooltip has been set, stopLastToolTip does nothing.
 */
using UnityEngine;

public class ToolTipManager : MonoBehaviour
{
    public static ToolTipManager Instance { get; private set; }

    public GameObject lastToolTip;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Hides the tooltip shown last.
    /// </summary>
    public void stopLastToolTip()
    {
        if (lastToolTip != null)
        {
            lastToolTip.SetActive(false);
        }
    }
}
