/*
 * Drives the greenhouse panel for one greenhouse object at a time: Teplica_vivod stores the
 * target, a gold snapshot and the seed counts, then the panel buttons call the upgrade and
 * purchase methods. Upgrades and purchases check that snapshot, charge through the Gamecontroller
 * found by tag in Start, update the target's Tiplica fields and close the panel. When gold falls
 * short they open the NoGold panel with the missing amount instead. Up_1 and Up_2 hand off to the
 * upgrade confirmation panels, whose displayed numbers match what UpDat_1 and UpDat_2 apply.
 */
using UnityEngine;
using System.Collections;

public class Panel_teplic : MonoBehaviour {

    private GameObject Target;
    /// <summary>
    /// Copied from the caller in Teplica_vivod and not refreshed in this class, so the checks below
    /// compare against the gold held when the panel opened, not after later charges.
    /// </summary>
    private float Gold_Game;
    private int price;
    private GameObject Control;
    //переменные кнопки
    public GameObject Update_Button;
    public GameObject Update_Button_2;

    //количество семян
    private int Amount_Tomato;
    private int Amount_Cucumber;

    //префабы помидорок и огурцов
    public GameObject Tomate;
	public GameObject Cucu;
    public GameObject Tipl_2;
	//массивы
	public GameObject[] MassBed;
	public Transform[] MassPosad;
	//Update панелька
	public GameObject Update_panel_tepl;
	public GameObject Update_panel_tepl_2;
	//Инструменты вызова панели
	public GameObject NoGold;
    public UILabel C;
    public UILabel T;
	ArrayList list = new ArrayList();

    void Start()
    {
        Control = GameObject.FindWithTag("GameController");
    }

    void Update()
    {
    }
    //Функция вывода панельки
    public void Teplica_vivod(GameObject Targ, float Golden, int Tom, int Cuc)
    {
        // Every other handler dereferences Target, so this must be called before any button on the
        // panel is used.
        Target = Targ;
        Gold_Game = Golden;
        Amount_Tomato = Tom;
        Amount_Cucumber = Cuc;
        C.text = " * " + Target.GetComponent<Tiplica>().x.ToString();
        T.text = " * " + Target.GetComponent<Tiplica>().x.ToString();
        // Both upgrades move the greenhouse straight from lvl_0 to lvl_2, so once either is bought
        // the upgrade buttons stay hidden when the panel reopens.
        if (Target.GetComponent<Tiplica>().Real_Status.ToString() != "lvl_2")
        {
            Update_Button.SetActive(true);
            Update_Button_2.SetActive(true);
        }
        else
        {
            Update_Button.SetActive(false);
            Update_Button_2.SetActive(false);
        }
    }
    //Функция первого Lvl UP
    public void UpDat_1()
    {
        // Acts only at lvl_0; at any other level the click does nothing and the panel stays open.
        if (Target.GetComponent<Tiplica>().Real_Status.ToString() == "lvl_0")
        {
            price = 60;
            if (Gold_Game >= price)
            {
                SoundPlayer.Instance.Play("withered");
                Control.GetComponent<Gamecontroller>().DelGold(price);
                Target.GetComponent<Tiplica>().LvlUp(2);
                Target.GetComponent<Tiplica>().Sok = 0.4f;
                Target.GetComponent<Tiplica>().Smena(0);
                Target.GetComponent<Tiplica>().Pref.GetComponent<T_1>().p_1.SetActive(true);
                Target.GetComponent<Tiplica>().Pref.GetComponent<T_1>().p_2.SetActive(true);
                // Adds 6 to Upg and nothing to proiz, the same 60, 0 and 6 that Up_1 shows on the
                // confirmation panel.
                Control.GetComponent<Gamecontroller>().Upg += 6;
                Update_panel_tepl.SetActive(false);
                gameObject.SetActive(false);
                C.text = " * " + Target.GetComponent<Tiplica>().x.ToString();
                T.text = " * " + Target.GetComponent<Tiplica>().x.ToString();
            }
            else
            {
                NoGold.SetActive(true);
                gameObject.SetActive(false);
                // Passes the shortfall as a float; for example, price 60 with 45 gold gives 15.
                NoGold.GetComponent<No_Gold>().Nem(price - Gold_Game);
            }
        }
    }
    //Функция второго Lvl UP
    public void UpDat_2()
    {
        if (Target.GetComponent<Tiplica>().Real_Status.ToString() == "lvl_0")
        {
            price = 90;
            if (Gold_Game >= price)
            {
                SoundPlayer.Instance.Play("withered");
                Control.GetComponent<Gamecontroller>().DelGold(price);
                // Replaces the model: the Tipl_2 copy is placed at the greenhouse with a 90 degree
                // Y rotation, the old Pref is destroyed and the copy becomes Pref, and x is set to
                // 8.
                GameObject _Target = Instantiate(Tipl_2, Target.transform.position, Quaternion.Euler(0, 90f, 0));
                Destroy (Target.GetComponent<Tiplica>().Pref);
                Target.GetComponent<Tiplica>().LvlUp(2);
                Target.GetComponent<Tiplica>().x = 8;
                Target.GetComponent<Tiplica>().Pref = _Target;
                Target.GetComponent<Tiplica>().Sok = 0.6f;
                Target.GetComponent<Tiplica>().Smena(0); 
                Control.GetComponent<Gamecontroller>().proiz += 6;
                Control.GetComponent<Gamecontroller>().Upg += 6;
                Update_panel_tepl_2.SetActive(false);
                C.text = " * " + Target.GetComponent<Tiplica>().x.ToString();
                T.text = " * " + Target.GetComponent<Tiplica>().x.ToString();
                gameObject.SetActive(false);
            }
            else
            {
                NoGold.SetActive(true);
                gameObject.SetActive(false);
                NoGold.GetComponent<No_Gold>().Nem(price - Gold_Game);
            }
        }
    }
    //Функция Покупки помидорок
    public void Purchase_Tomato()
    {
        price = 20;
        // The total cost scales with the greenhouse multiplier: x of 2 gives 20 * 2 = 40, and x of
        // 8 gives 160.
        float pr = price * Target.GetComponent<Tiplica>().x;
        if (Gold_Game >= price * Target.GetComponent<Tiplica>().x && Amount_Tomato > 0)
        {
            C.text = " * " + Target.GetComponent<Tiplica>().x.ToString();
            T.text = " * " + Target.GetComponent<Tiplica>().x.ToString();
			SoundPlayer.Instance.Play("grow2");
			MassBed = Target.GetComponent<Tiplica>().Pref.GetComponent<T_1>().Massiv;
			for(int i = 0; i < MassBed.Length; i++)
			{
				GameObject _Target = Instantiate(Tomate, new Vector3(MassBed[i].transform.position.x, MassBed[i].transform.position.y, 
				                                                     MassBed[i].transform.position.z + 1.31f), Quaternion.Euler(0,0,0));
				// Gold is charged once per bed in Massiv rather than from pr, so the amount taken
				// is 20 times the number of beds.
				Control.GetComponent<Gamecontroller>().DelGold(price);
				_Target.transform.parent = Target.transform;
			}
            // GetComponentsInChildren returns Target's own transform plus every descendant,
            // including the new plants; Tiplica later picks out the entries tagged Tom.
            MassPosad = Target.GetComponentsInChildren<Transform>();
            Target.GetComponent<Tiplica>().Smena(1);
            // Starts a 50 second countdown that Tiplica.Update reduces by the frame time.
            Target.GetComponent<Tiplica>().Rost(50);
			Target.GetComponent<Tiplica>().MassivBede=MassPosad;
            gameObject.SetActive(false);
        }
        else if (Gold_Game < pr)
        {
            NoGold.SetActive(true);
            gameObject.SetActive(false);
            NoGold.GetComponent<No_Gold>().Nem(pr - Gold_Game);
        }
    }
    //Функция Покупки огурчиков
    public void Purchase_Cucumber()
    {
        Debug.Log(Gold_Game >= price * Target.GetComponent<Tiplica>().x);
        price = 30;
        float pr = price * Target.GetComponent<Tiplica>().x;
        Debug.Log(pr);
        if (Gold_Game >= pr && Amount_Cucumber > 0)
        {
            C.text = " * " + Target.GetComponent<Tiplica>().x.ToString();
            T.text = " * " + Target.GetComponent<Tiplica>().x.ToString();
			SoundPlayer.Instance.Play("grow2");
			MassBed = Target.GetComponent<Tiplica>().Pref.GetComponent<T_1>().Massiv;
			for(int i = 0; i < MassBed.Length; i++)
			{
				// Cucumbers sit 0.25 higher than tomatoes; both are offset 1.31 along Z from their
				// bed.
				GameObject _Target = Instantiate(Cucu, new Vector3(MassBed[i].transform.position.x, MassBed[i].transform.position.y + 0.25f, 
				                            MassBed[i].transform.position.z + 1.31f), Quaternion.Euler(0,0,0));
				Control.GetComponent<Gamecontroller>().DelGold(price);
				_Target.transform.parent = Target.transform;
			}
            MassPosad = Target.GetComponentsInChildren<Transform>();
            Target.GetComponent<Tiplica>().Smena(2);
            Target.GetComponent<Tiplica>().Rost(50);
			Target.GetComponent<Tiplica>().MassivBede = MassPosad;
            gameObject.SetActive(false);
        }
        else if (Gold_Game < pr)
        {
            NoGold.SetActive(true);
            gameObject.SetActive(false);
            NoGold.GetComponent<No_Gold>().Nem(pr - Gold_Game);
        }
    }
    public void Close()
    {
        gameObject.SetActive(false);
    }

	public void Up_1()
	{
		gameObject.SetActive(false);
		Update_panel_tepl.SetActive(true);
		// The 60, 0 and 6 shown here are the price and the proiz and Upg gains that UpDat_1
		// applies.
		Update_panel_tepl.GetComponent<UpdatePanel>().Vivod(60, 0, 6);
	}
	public void Up_2()
	{
		gameObject.SetActive(false);
		Update_panel_tepl_2.SetActive(true);
		// Matches UpDat_2: 90 gold, plus 6 to proiz and 6 to Upg.
		Update_panel_tepl_2.GetComponent<UpdatePanel>().Vivod(90, 6, 6);
	}
}
