using UnityEngine;

public class Klubnika : MonoBehaviour
{
    public GameObject Jagoda;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Shows the berry; Bed calls this every frame once a strawberry ripens.
    /// </summary>
    public void visible()
    {
        Jagoda.SetActive(true);
    }
}
