using UnityEngine;

/// <summary>
/// Shows or hides every apple object of one orchard together; Bed_Apples opens them when the
/// orchard ripens and closes them on harvest.
/// </summary>
public class Apple : MonoBehaviour
{
    public GameObject[] Mas_Apples;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Open()
    {
        for (int i = 0; i<Mas_Apples.Length;i++)
        {
            Mas_Apples[i].SetActive(true);
        }
    }
    public void CloseAll()
    {
        for (int i = 0; i < Mas_Apples.Length; i++)
        {
            Mas_Apples[i].SetActive(false);
        }
    }
}
