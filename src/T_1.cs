using UnityEngine;

/// <summary>
/// Holds the bed objects crops are planted on, plus the two objects the first upgrade switches on.
/// </summary>
public class T_1 : MonoBehaviour {
    public GameObject[] Massiv;
	public GameObject p_1;
	public GameObject p_2;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
