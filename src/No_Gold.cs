/*
 * Shows how much gold a purchase lacks, as a minus figure, and hides on Close.
 */
using UnityEngine;

public class No_Gold : MonoBehaviour
{
    public UILabel No;
    public void Nem(float i)
    {
        No.text = " - "+i.ToString();
    }
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
