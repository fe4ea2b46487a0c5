/*
 * Runs a bought apple tree. Rost starts a timer; at zero the tree turns Viros and shows its
 * apples. After a harvest, Smena(0) restarts the same timer. Pust marks a tree not yet started.
 */
using UnityEngine;

public class Bed_Apples : MonoBehaviour
{
    public enum Sost { Free,Viros,Pust}
    public bool bought;
    public float Price;
    private GameObject Control;
    public GameObject Monet;
    public Sost Real;
    public float timer;
    private float SaveTimer;
    public GameObject Target;
    // Start is called before the first frame update
    void Start()
    {
        bought = false;
        Control = GameObject.FindWithTag("GameController");
        Price = 75;
        Real = Sost.Pust;
    }

    // Update is called once per frame
    void Update()
    {
        // Unlike Bed, this countdown runs whatever the game state.
        timer -= Time.deltaTime;
        if(timer < 0)
        {
            timer = 0;
        }
        if(timer == 0 && Real == Sost.Free)
        {
            Real = Sost.Viros;
            Target.GetComponent<Apple>().Open();
        }    
    }
    public void Rost(float tim, GameObject T)
    {
        Real = Sost.Free;
        Target = T;
        timer = tim;
        SaveTimer = tim;
    }
    /// <summary>
    /// Only 0 is handled. It reuses SaveTimer, so every cycle is as long as the first, for example
    /// 180 seconds when started by Panel_pokupki.
    /// </summary>
    public void Smena(int i)
    {
        switch(i)
        {
            case 0:
                Real = Sost.Free;
                timer = SaveTimer;
                break;
        }
    }
    public void AllClose()
    {
        Target.GetComponent<Apple>().CloseAll();
    }
}
