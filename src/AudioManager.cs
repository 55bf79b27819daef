/*
 * Keeps the instance that woke last in a static, so others can reach the footstep clip.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance { get; private set; }

    public AudioClip PlayerMovementAudio;

    private void Awake()
    {
        Instance = this;
    }
}
