/*
 * Shows a rounded growth timer for a selected bed, greenhouse or apple bed. Rostet stores the
 * target and writes its current timer, and Update rewrites the label every frame from the
 * component chosen by the target's tag.
 */
using UnityEngine;

public class Rost : MonoBehaviour {

    public UILabel Tim;
    private float timer;
    private GameObject Target;
    // Use this for initialization
    void Start () {
        timer = - 1;      
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Targets with any other tag, or no target yet, leave the label unchanged.
		if (Target != null) {
			if (Target.tag == "Bed") {
				Tim.text = Mathf.RoundToInt (Target.GetComponent<Bed> ().timer).ToString ();
			} else if (Target.tag == "Teplise") {
				Tim.text = Mathf.RoundToInt (Target.GetComponent<Tiplica> ().timer).ToString ();
			} else if (Target.tag == "Bed_Apples") {
				Tim.text = Mathf.RoundToInt (Target.GetComponent<Bed_Apples> ().timer).ToString ();
			}
		}

	}
    public void Rostet(GameObject Targ)
    {
        Target = Targ;
        if(Target.tag == "Bed")
        {
            timer = Target.GetComponent<Bed>().timer;
            // The value is written unrounded here; the next Update replaces it with the rounded
            // value.
            Tim.text = Target.GetComponent<Bed>().timer.ToString();
        }
        else if(Target.tag == "Teplise")
        {
            timer = Target.GetComponent<Tiplica>().timer;
            Tim.text = Target.GetComponent<Tiplica>().timer.ToString();
        }
		else if(Target.tag == "Bed_Apples")
		{
			timer = Target.GetComponent<Bed_Apples>().timer;
			Tim.text = Target.GetComponent<Bed_Apples>().timer.ToString();
		}
    }
	public void Close()
	{
		gameObject.SetActive(false);
    }
}
