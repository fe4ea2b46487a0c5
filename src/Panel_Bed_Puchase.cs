/*
 * Planting panel for an empty, bought bed. Bed_Purchase_Vivod stores the bed, a copy of the
 * player's gold and the crop stocks. Each Purchase_ method checks price and stock, charges through
 * Gamecontroller.DelGold, sets the bed's crop with Smena and plants with Posadka. Short gold opens
 * No_Gold with the missing amount. Up opens the upgrade panel, and Update_Bed buys the upgrade.
 */
using UnityEngine;

public class Panel_Bed_Puchase : MonoBehaviour
{
    GameObject Target;
    /// <summary>
    /// Gold copy taken when the panel opened; it is not refreshed after DelGold.
    /// </summary>
    float Gold_Game;
    int price;
    GameObject Control;
    public GameObject Update_Button;
    int Amount_Carrot;
    int Amount_Strawberry;
    int Amount_Potato;
    public GameObject CarrotPref;
    public GameObject StrawberryPref;
    public GameObject PotatoPref;
    public GameObject Update_panel;
    public GameObject NoGold;
    private float timer;
    private float Height;
    void Start()
    {
        Control = GameObject.FindWithTag("GameController");
    }
    // Update is called once per frame
    void Update()
    {
    }
    public void Bed_Purchase_Vivod(GameObject Bed_Target, float Golden, int A_Carrot, int A_Strawberry, int A_Potato)
    {
        Target = Bed_Target;
        Gold_Game = Golden;
        Amount_Carrot = A_Carrot;
        Amount_Potato = A_Potato;
        Amount_Strawberry = A_Strawberry;
        // The upgrade button is hidden on a bed already at l_1.
        if (Target.gameObject.GetComponent<Bed>().Up.ToString() == "l_1")
        {
            Update_Button.SetActive(false);
        }
        else
        {
            Update_Button.SetActive(true);
        }
    }
    public void Purchase_Carrot()
    {
        price = 10;
        // With enough gold but a zero stock, neither branch runs and the panel stays open.
        if (Gold_Game >= price && Amount_Carrot > 0)
        {
            // Grow time and total rise go to Posadka, which scales the time by the bed's reduction
            // and derives a per-second rise.
            timer = 30;
            SoundPlayer.Instance.Play("grow2");
            Height = 0.314f;
            Control.GetComponent<Gamecontroller>().DelGold(price);
            Target.GetComponent<Bed>().Smena(1);
            Target.GetComponent<Bed>().Posadka(CarrotPref,timer,Height);
            gameObject.SetActive(false);
        }
        else if (Gold_Game < price)
        {
            NoGold.SetActive(true);
            gameObject.SetActive(false);
            gameObject.SetActive(false);
            // Shortfall example: 7 gold against a price of 10 shows " - 3".
            NoGold.GetComponent<No_Gold>().Nem(price - Gold_Game);
        }
    }
    public void Purchase_Strawberry()
    {
        price = 15;
        if (Gold_Game >= price && Amount_Strawberry > 0)
        {
            // Strawberry grows for 40 seconds, or 20 on an upgraded bed, and rises 0.15 units in
            // total.
            timer = 40;
            SoundPlayer.Instance.Play("grow2");
            Height = 0.15f;
            Control.GetComponent<Gamecontroller>().DelGold(price);
            Target.GetComponent<Bed>().Smena(2);
            Target.GetComponent<Bed>().Posadka(StrawberryPref,timer,Height);
            gameObject.SetActive(false);
        }
        else if (Gold_Game < price)
        {
            NoGold.SetActive(true);
            gameObject.SetActive(false);
            gameObject.SetActive(false);
            NoGold.GetComponent<No_Gold>().Nem(price - Gold_Game);
        }
    }
    public void Purchase_Potato()
    {
        price = 13;
        if (Gold_Game >= price && Amount_Potato > 0)
        {
            // Potato grows for 30 seconds, or 15 on an upgraded bed, and rises 0.25 units.
            timer = 30;
            Height = 0.25f;
            Control.GetComponent<Gamecontroller>().DelGold(price);
            Target.GetComponent<Bed>().Smena(3);
            Target.GetComponent<Bed>().Posadka(PotatoPref,timer,Height);
            SoundPlayer.Instance.Play("grow2");
            gameObject.SetActive(false);
        }
        else if (Gold_Game < price)
        {
            NoGold.SetActive(true);
            gameObject.SetActive(false);
            gameObject.SetActive(false);
            NoGold.GetComponent<No_Gold>().Nem(price - Gold_Game);
        }
    }
    public void Update_Bed()
    {
        price = 50;
        if (Gold_Game >= price)
        {
            // UpD only runs on an l_0 bed, but the price is charged and Upg raised by 6 in either
            // case.
            if (Target.gameObject.GetComponent<Bed>().Up.ToString() == "l_0")
            {
                Target.gameObject.GetComponent<Bed>().UpD();
            }
            SoundPlayer.Instance.Play("withered");
            Control.GetComponent<Gamecontroller>().DelGold(price);
            Control.GetComponent<Gamecontroller>().Upg += 6;
            Update_panel.SetActive(false);
            gameObject.SetActive(false);
        }
        else
        {
            NoGold.SetActive(true);
            gameObject.SetActive(false);
            Update_panel.SetActive(false);
            gameObject.SetActive(false);
            NoGold.GetComponent<No_Gold>().Nem(price - Gold_Game);
        }
    }
    public void Up()
    {
        gameObject.SetActive(false);
        Update_panel.SetActive(true);
        // Passes 50 and 6, the same price and Upg gain that Update_Bed applies.
        Update_panel.GetComponent<UpdatePanel>().Vivod(50,0,6);
    }
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
