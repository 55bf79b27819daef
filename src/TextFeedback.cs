using UnityEngine;

/// <summary>
/// Floating text over a target; with no renderer here its text goes to the log.
/// </summary>
public class TextFeedback : MonoBehaviour
{
    public static TextFeedback Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void InitFeedback(int style, string text, GameObject target, bool bigger, bool follows, Color color)
    {
        Debug.Log(text);
    }
}
