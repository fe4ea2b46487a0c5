using UnityEngine;

public class Avtic : MonoBehaviour
{
    public GameObject Got;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// This only switches Got on; nothing in this class switches it off again.
    /// </summary>
    public void Visib()
    {
        Got.SetActive(true);
    }
}
