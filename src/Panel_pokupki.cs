/*
 * Purchase panel for an unbought plot. Vivod takes the plot and a copy of the gold, reads the
 * price from the plot's component and shows the production it adds. Pokupka marks the plot bought,
 * raises Gamecontroller.proiz by that amount and sets up the greenhouse or apple-tree model. It
 * then charges through DelGold, or opens No_Gold with the shortfall when gold is short.
 */
using UnityEngine;

public class Panel_pokupki : MonoBehaviour
{
    public float Price;
    public UILabel Price_Text;
    public GameObject Target;
    GameObject Control;
    float Gold_Game;
    public GameObject Tepl_1;
    public GameObject Apples;
    public UILabel TextProiz;
    public GameObject NoGold;
    void Start()
    {
        Control = GameObject.FindWithTag("GameController");
    }

    // Update is called once per frame
    void Update()
    {
        // The label is refreshed every frame from Price, which Vivod sets.
        if(NGameMenu.Instance.State == GameState.PLAYING)
        {
            Price_Text.text = Price.ToString();
        }
    }
    public void Vivod(GameObject Target_Price,float Golden)
    {
        // A target with another tag keeps the previous Price and text.
        if(Target_Price.tag == "Bed")
        {
            // These texts match the proiz gains in Pokupka: 1, 2 and 16.
            TextProiz.text = "+ 1";
            Price = Target_Price.GetComponent<Bed>().Price;
        }
        else if (Target_Price.tag == "Teplise")
        {
            TextProiz.text = "+ 2";
            Price = Target_Price.GetComponent<Tiplica>().Price;
        }
        else if (Target_Price.tag == "Bed_Apples")
        {
            TextProiz.text = "+ 16";
            Price = Target_Price.GetComponent<Bed_Apples>().Price;
        }
        Gold_Game = Golden;
        Target = Target_Price;
    }
    public void Close()
    {
        gameObject.SetActive(false);
    }
    public void Pokupka()
    {
        if (Gold_Game >= Price)
        {
            if (Target.tag == "Bed")
            {
                Target.GetComponent<Bed>().bought = true;
                SoundPlayer.Instance.Play("grow");
                Control.GetComponent<Gamecontroller>().proiz += 1;
                Target.GetComponent<Bed>().Monet.SetActive(false);
            }
            else if (Target.tag == "Teplise")
            {
                Target.GetComponent<Tiplica>().bought = true;
                SoundPlayer.Instance.Play("grow");
                Control.GetComponent<Gamecontroller>().proiz += 2;
                Target.GetComponent<Tiplica>().Monet.SetActive(false);
                // The greenhouse model spawns at the plot's own position, turned 90 degrees about
                // y, and is stored on Tiplica before LvlUp(0).
                Target.GetComponent<Tiplica>().Pref = Instantiate(Tepl_1, Target.transform.position, Quaternion.Euler(0f, 90f, 0f));
                Target.GetComponent<Tiplica>().LvlUp(0);

            }
            else if (Target.tag == "Bed_Apples")
            {
                Target.GetComponent<Bed_Apples>().bought = true;
                SoundPlayer.Instance.Play("grow");
                Control.GetComponent<Gamecontroller>().proiz += 16;
                Target.GetComponent<Bed_Apples>().Monet.SetActive(false);
                GameObject Pref = Instantiate(Apples, new Vector3(Target.transform.position.x - 1.31f, Target.transform.position.y, Target.transform.position.z), Quaternion.Euler(0f, 90f, 0f));
                // Starts the 180-second apple cycle; Bed_Apples.Smena(0) later reuses this length.
                Target.GetComponent<Bed_Apples>().Rost(180, Pref);
            }
                // Gold is taken only after the plot has been set up.
                Control.GetComponent<Gamecontroller>().DelGold(Price);
            gameObject.SetActive(false);
        }
        else
        {
            NoGold.SetActive(true);
            gameObject.SetActive(false);
            // For example, a 75-gold apple plot with 50 gold shows " - 25".
            NoGold.GetComponent<No_Gold>().Nem(Price - Gold_Game);
        }
    }
}
