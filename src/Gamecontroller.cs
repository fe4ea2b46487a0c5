/*
 * Holds the round's gold, stats and countdown, and turns left clicks on plots into actions while
 * no panel is open. A click ray-casts into the scene and acts on a Bed, Teplise or Bed_Apples
 * plot: an unbought plot opens the purchase panel, an empty one the planting panel, a growing one
 * the grow-time panel, and a ripe one pays out a harvest. Panels spend gold back through DelGold.
 * Bought plots raise proiz, bed upgrades raise Upg and harvests raise ur. OpenGlav shows these
 * totals on the result screen.
 */
using UnityEngine;

public class Gamecontroller : MonoBehaviour
{
    Ray ray;
    RaycastHit Hit;
    /// <summary>
    /// Crop stock counts passed to the planting panel, which refuses a crop whose count is not
    /// above zero.
    /// </summary>
    public int Carrot;
    public int Tomato;
    public int Cucumber;
    public int Strawberry;
    public int Pumpkin;
    public int Potato;
    bool Bought;
    GameObject PanelOpen;
    public GameObject Panel_Purchase;
    public GameObject Panel_Bed_Purchase;
    public GameObject Panel_Tiplic_Purchare;
    public GameObject Glav_Ekran;
    public GameObject Up_panel;
    public GameObject Time_Panel;
    public GameObject No_Gold;



    public float Gold;
    public UILabel Gold_Text;



    /// <summary>
    /// Progress totals for the result screen. proiz grows with each plot bought, ur with each
    /// harvest (16 for an apple tree), and Upg by 6 per bed upgrade.
    /// </summary>
    public float proiz;
    public float ur;
    public float Upg;
    float minutes;
    float seconds;
    public UILabel Timer;
    /// <summary>
    /// Round time left in seconds; at zero the result screen opens.
    /// </summary>
    public float timer;
    // Start is called before the first frame update
    void Start()
    {
        Gold_Text.text = Gold.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if(NGameMenu.Instance.State == GameState.PLAYING)
        {
            timer -= Time.deltaTime;
            if (timer < 0)
            {
                timer = 0;
            }
            // Rounding and division happen in int before the float is stored. For example, 125.4
            // seconds rounds to 125 and is shown as "2 : 5", with no zero padding.
            minutes = Mathf.RoundToInt(timer) / 60;
            seconds = Mathf.RoundToInt(timer) % 60;
            Timer.text = minutes.ToString() + " : " + seconds.ToString();
            // This runs every frame once time is up. Gvlavn_Ekran.Scor ignores the repeats while
            // its closing countdown runs.
            if (timer == 0)
            {
                OpenGlav();
            }
            // Clicks only count while every panel and the result screen are closed, so a click on
            // a panel does not also reach a plot behind it.
            if (Input.GetMouseButtonDown(0) && Panel_Purchase.activeSelf == false && Panel_Bed_Purchase.activeSelf == false && Panel_Tiplic_Purchare.activeSelf == false && Glav_Ekran.activeSelf == false
                && Up_panel.activeSelf == false && Time_Panel.activeSelf == false && No_Gold.activeSelf == false)
            {

                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out Hit))
                {
                    // Plots are told apart by tag alone, and each tag expects its own component:
                    // Bed, Tiplica or Bed_Apples.
                    if (Hit.collider.gameObject.tag == "Bed" || Hit.collider.gameObject.tag == "Teplise" || Hit.collider.gameObject.tag == "Bed_Apples")
                    {
                        if (Hit.collider.gameObject.tag == "Bed")
                        {
                            Bought = Hit.collider.gameObject.GetComponent<Bed>().bought;

                        }
                        else if (Hit.collider.gameObject.tag == "Teplise")
                        {
                            Bought = Hit.collider.gameObject.GetComponent<Tiplica>().bought;
                        }
                        else if(Hit.collider.gameObject.tag == "Bed_Apples")
                        {
                            Bought = Hit.collider.gameObject.GetComponent<Bed_Apples>().bought;
                        }
                        // The branches below compare enum names as strings. The literals must
                        // match the members of Bed.Condition, Bed_Apples.Sost and the type of
                        // Tiplica.Real.
                        if (Bought == true)
                        {
                            if (Hit.collider.gameObject.tag == "Bed" && Hit.collider.gameObject.GetComponent<Bed>().FreeCondition.ToString() == "Free")
                            {
                                Panel_Bed_Purchase.SetActive(true);
                                // The panel gets a copy of Gold and the stocks, and checks prices
                                // against that copy rather than this field.
                                Panel_Bed_Purchase.GetComponent<Panel_Bed_Puchase>().Bed_Purchase_Vivod(Hit.collider.gameObject, Gold, Carrot, Strawberry, Potato);
                            }
                            else if (Hit.collider.gameObject.tag == "Teplise" && Hit.collider.gameObject.GetComponent<Tiplica>().Real.ToString() == "Free")
                            {
                                Panel_Tiplic_Purchare.SetActive(true);
                                Panel_Tiplic_Purchare.GetComponent<Panel_teplic>().Teplica_vivod(Hit.collider.gameObject, Gold, Tomato, Cucumber);
                            }
                            else if (Hit.collider.gameObject.tag == "Bed" && Hit.collider.gameObject.GetComponent<Bed>().FreeCondition.ToString() == "Viros")
                            {
                                // The payout depends on the crop's tag: 13 gold for carrot, 18 for
                                // potato and 21 for strawberry. Each adds 1 to ur.
                                if (Hit.collider.gameObject.GetComponent<Bed>().Target.tag == "Carrot")
                                {
                                    Gold += 13;
                                    SoundPlayer.Instance.Play("withered");
                                    ur++;
                                    Gold_Text.text = Gold.ToString();
                                    // Target is cleared after Destroy so the bed's Update stops
                                    // treating it as ripe.
                                    Hit.collider.gameObject.GetComponent<Bed>().Smena(0);
                                    Destroy(Hit.collider.gameObject.GetComponent<Bed>().Target);
                                    Hit.collider.gameObject.GetComponent<Bed>().Target = null;
                                }
                                else if (Hit.collider.gameObject.GetComponent<Bed>().Target.tag == "Potato")
                                {
                                    Gold += 18;
                                    Gold_Text.text = Gold.ToString();
                                    SoundPlayer.Instance.Play("withered");
                                    ur++;
                                    Hit.collider.gameObject.GetComponent<Bed>().Smena(0);
                                    Destroy(Hit.collider.gameObject.GetComponent<Bed>().Target);
                                    Hit.collider.gameObject.GetComponent<Bed>().Target = null;
                                }
                                else if (Hit.collider.gameObject.GetComponent<Bed>().Target.tag == "Strawberry")
                                {
                                    Gold += 21;
                                    SoundPlayer.Instance.Play("withered");
                                    ur++;
                                    Gold_Text.text = Gold.ToString();
                                    Hit.collider.gameObject.GetComponent<Bed>().Smena(0);
                                    Destroy(Hit.collider.gameObject.GetComponent<Bed>().Target);
                                    Hit.collider.gameObject.GetComponent<Bed>().Target = null;
                                }
                            }
                            else if (Hit.collider.gameObject.tag == "Bed_Apples" && Hit.collider.gameObject.GetComponent<Bed_Apples>().Real.ToString() == "Viros")
                            {
                                Gold += 100;
                                SoundPlayer.Instance.Play("withered");
                                ur += 16;
                                Gold_Text.text = Gold.ToString();
                                // Smena(0) restarts the tree's timer from its saved length before
                                // the apples are hidden.
                                Hit.collider.gameObject.GetComponent<Bed_Apples>().Smena(0);
                                Hit.collider.gameObject.GetComponent<Bed_Apples>().AllClose();
                            }
                            else if (Hit.collider.gameObject.tag == "Teplise" && Hit.collider.gameObject.GetComponent<Tiplica>().Real.ToString() == "Viros")
                            {
                                // No gold is added here for a greenhouse harvest; Tiplica handles
                                // it through Sn.
                                Hit.collider.gameObject.GetComponent<Tiplica>().Sn();
                                Hit.collider.gameObject.GetComponent<Tiplica>().Smena(0);
                                SoundPlayer.Instance.Play("withered");
                            }
                            else if (Hit.collider.gameObject.tag == "Bed" && Hit.collider.gameObject.GetComponent<Bed>().FreeCondition.ToString() != "Viros" && Hit.collider.gameObject.GetComponent<Bed>().FreeCondition.ToString() != "Free")
                            {
                                Time_Panel.SetActive(true);
                                Time_Panel.GetComponent<Rost>().Rostet(Hit.collider.gameObject);
                            }
                            else if (Hit.collider.gameObject.tag == "Teplise" && Hit.collider.gameObject.GetComponent<Tiplica>().Real.ToString() != "Free" && Hit.collider.gameObject.GetComponent<Tiplica>().Real.ToString() != "Viros")
                            {
                                Time_Panel.SetActive(true);
                                Time_Panel.GetComponent<Rost>().Rostet(Hit.collider.gameObject);
                            }
                            else if(Hit.collider.gameObject.tag == "Bed_Apples" && Hit.collider.gameObject.GetComponent<Bed_Apples>().Real.ToString() != "Viros")
                            {
                                Time_Panel.SetActive(true);
                                Time_Panel.GetComponent<Rost>().Rostet(Hit.collider.gameObject);
                            }
                        }
                        else if (Bought == false)
                        {
                            Panel_Purchase.SetActive(true);
                            Panel_Purchase.GetComponent<Panel_pokupki>().Vivod(Hit.collider.gameObject, Gold);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// There is no lower bound here. Callers compare their own copy of Gold with the price before
    /// calling.
    /// </summary>
    public void DelGold(float price_del)
    {
        Gold -= price_del;
        Gold_Text.text = Gold.ToString();
    }
    public void AddGold(float price_add)
    {
        Gold += price_add;
        Gold_Text.text = Gold.ToString();
    }
    /// <summary>
    /// Scor runs before the screen is shown, so the labels are filled when it appears. Scor may
    /// also start the win or loss countdown.
    /// </summary>
    public void OpenGlav()
    {
        Glav_Ekran.GetComponent<Gvlavn_Ekran>().Scor(Gold, Upg, proiz, ur);
        NGameMenu.Instance.pauseButton.SetActive(false);
        Glav_Ekran.SetActive(true);
    }
}
