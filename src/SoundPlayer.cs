using UnityEngine;

/// <summary>
/// Plays a clip by its name (grow, grow2, withered, win, lose) through the object's AudioSource.
/// </summary>
public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer Instance;
    public AudioClip[] Clips;
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
    }
    public void Play(string name)
    {
        for (int i = 0; i < Clips.Length; i++)
        {
            if (Clips[i].name == name)
            {
                GetComponent<AudioSource>().PlayOneShot(Clips[i]);
            }
        }
    }
}
