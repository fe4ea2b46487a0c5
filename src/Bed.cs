/*
 * Runs one crop bed. After planting, it counts down a grow timer and raises the planted model each
 * frame. At zero it switches the bed to a ripe state and plays a particle effect.
 * Panel_Bed_Puchase picks the crop through Smena and then calls Posadka, which spawns the model
 * and sets timer and Height. Gamecontroller reads FreeCondition and Target on a click, and
 * harvests with Smena(0) and a null Target. UpD halves the grow time of later plantings.
 */
using UnityEngine;
public class Bed : MonoBehaviour
{
    /// <summary>
    /// Free means empty and Viros means ready to harvest. Gamecontroller compares these names as
    /// strings, so renaming a member changes how a click on the bed is handled.
    /// </summary>
    public enum Condition { Free,Carrot,Strawberry,Potato,Viros}
    public enum Lvl { l_0,l_1}
    public Condition FreeCondition;
    public bool bought;
    public float Price;
    private GameObject Control;

    private float growth_rate;
    /// <summary>
    /// Multiplier on planting time: 1 on a base bed and 0.5 after UpD.
    /// </summary>
    private float reduction;
    public float timer;
    public Lvl Up;
    public GameObject Monet;
    public GameObject Bed_visible;
    private float Height;
    public GameObject Target;
    public GameObject UpdatePoliv;
    public GameObject EffectViros;
    // Start is called before the first frame update
    void Start()
    {
        bought = false;
        Control = GameObject.FindWithTag("GameController");
        FreeCondition = Condition.Free;
        Up = Lvl.l_0;
        Price = 25;
        reduction = 1f;
        // With no Target, a negative timer never meets the clamp in Update, so an empty bed stays
        // idle.
        timer = -1;
        EffectViros.GetComponent<ParticleSystem>().Stop();
    }
    // Update is called once per frame
    void Update()
    {
        if(NGameMenu.Instance.State == GameState.PLAYING)
        {
            timer -= Time.deltaTime;
            // The clamp only applies while a plant exists, which keeps the ripe branch running
            // every frame until harvest. Once Gamecontroller clears Target, the timer slips below
            // zero again and the bed goes quiet.
            if (timer < 0 && Target != null)
            {
                timer = 0;
            }
            if (timer == 0)
            {
                EffectViros.GetComponent<ParticleSystem>().Play();
                // Only strawberry models carry the Klubnika component that shows the berry.
                if (Target.tag == "Strawberry")
                {
                    Target.GetComponent<Klubnika>().visible();
                }
                FreeCondition = Condition.Viros;
                Debug.Log(FreeCondition);
            }
            else if (timer >0)
            {
                EffectViros.GetComponent<ParticleSystem>().Stop();
                // Height is a rise per second, so the plant gains H over timer seconds at any frame
                // rate.
                Target.transform.position = new Vector3(Target.transform.position.x, Target.transform.position.y + Height * Time.deltaTime, Target.transform.position.z);
            }
        }
    }
    /// <summary>
    /// Values outside 0 to 3 leave the state unchanged. Case 0 also stops the ripe effect after a
    /// harvest.
    /// </summary>
    public void Smena(int i)
    {
        switch(i)
        {
            case 0:FreeCondition = Condition.Free;
                EffectViros.GetComponent<ParticleSystem>().Stop();
                break;
            case 1:
                FreeCondition = Condition.Carrot;
                break;
            case 2:
                FreeCondition = Condition.Strawberry;
                break;
            case 3:
                FreeCondition = Condition.Potato;
                break;
        }
    }
    public void UpD()
    {
        Up = Lvl.l_1;
        // Takes effect on the next Posadka call only; a crop already growing keeps its timer.
        reduction = 0.5f;
        UpdatePoliv.SetActive(true);
    }

    /// <summary>
    /// Tags other than Carrot, Potato and Strawberry leave timer and Target unchanged. The model is
    /// placed 1.31 units left of Bed_visible on x. Panel_Bed_Puchase calls Smena first, so the bed
    /// no longer reads as Free on the next click.
    /// </summary>
    public void Posadka(GameObject Posadka, float tim,float H)
    {
        if (Posadka.tag == "Carrot")
        {
            timer = tim * reduction;
            // Rise per second for a carrot is 0.314 / 30 ≈ 0.0105; on an upgraded bed it is
            // 0.314 / 15 ≈ 0.0209.
            Height = H / timer;
            Target = Instantiate(Posadka, new Vector3(Bed_visible.gameObject.transform.position.x - 1.31f, Bed_visible.gameObject.transform.position.y , Bed_visible.gameObject.transform.position.z), Quaternion.Euler(-90f, 0f, 0f));
        }
        else if (Posadka.tag == "Potato")
        {
            timer = tim * reduction;
            Height = H / timer;
            Target = Instantiate(Posadka, new Vector3(Bed_visible.gameObject.transform.position.x - 1.31f, Bed_visible.gameObject.transform.position.y, Bed_visible.gameObject.transform.position.z), Quaternion.Euler(-90f, 0f, 0f));
        }
        else if (Posadka.tag == "Strawberry")
        {
            timer = tim * reduction;
            Height = H / timer;
            // Strawberry models spawn unrotated, unlike the -90 degree x tilt used for carrot and
            // potato.
            Target = Instantiate(Posadka, new Vector3(Bed_visible.gameObject.transform.position.x - 1.31f, Bed_visible.gameObject.transform.position.y, Bed_visible.gameObject.transform.position.z), Quaternion.Euler(0f, 0f, 0f));
        }
    }
}
