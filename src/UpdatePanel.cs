/*
 * Fills three labels with an upgrade's price and its production and upgrade gains; Close hides the
 * panel.
 */
using UnityEngine;

public class UpdatePanel : MonoBehaviour {

	public UILabel Price;
	public UILabel Proiz;
	public UILabel Upgrate;

	void Start () {
	}

	void Update () {
	}

	public void Vivod(float Gold, float Pro, float Up)
	{
		Price.text = Gold.ToString();
		Proiz.text = " + " + Pro.ToString();
		Upgrate.text = " + " + Up.ToString();
	}
	public void Close()
	{
		gameObject.SetActive(false);
	}
}
