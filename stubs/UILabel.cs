// Stand-in for NGUI's label (not NGUI itself): only its text, which the start's screen shows.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}
