/*
 * Keeps one greenhouse's state: its upgrade level, crop state, growth countdown, yield multiplier
 * x and the transforms of its planted children. Start sets the defaults, LvlUp and Smena map
 * integer codes to the two enums, and Rost sets the countdown. When the countdown reaches zero
 * with a crop planted, Update calls Visib on each child tagged Tom and marks the crop Viros. Sn
 * removes those children and pays for each one.
 */
using UnityEngine;
using System.Collections;

public class Tiplica : MonoBehaviour
{
    public bool bought;
    public float Price;
    GameObject Control;
    public enum Statuse
    {
        lvl_0, 
        lvl_1, 
        lvl_2
    };
    public Statuse Real_Status;
    public GameObject Monet;
    public enum StatusSosto
    {
        Free,
        Tomato,
        Cuc,
		Viros
    };
    [HideInInspector]
    public StatusSosto Real;
    public GameObject Pref;
    public float timer;
    public float Sok;
	//Массив грядок
	public Transform[] MassivBede;
    public int x;
    public ArrayList aa = new ArrayList();

    // Use this for initialization
    void Start()
    {
        Real_Status = Statuse.lvl_0;
        Real = StatusSosto.Free;
        Control = GameObject.FindWithTag("GameController");
        bought = false;
        Price = 50;
        Sok = 1;
        x = 2;

    }

    // Update is called once per frame
    void Update()
    {
        // The countdown only runs while the game is playing, so it stops once the round is won or
        // lost.
        if (NGameMenu.Instance.State == GameState.PLAYING)
        {
            timer -= Time.deltaTime;
            if (timer < 0)
            {
                timer = 0;
            }
            // The clamp above makes this exact comparison reliable. Viros is not Free either, so
            // this branch repeats every frame until the state returns to Free or the timer is
            // reset.
            if (timer == 0 && Real != StatusSosto.Free)
            {
                Debug.Log("1");
                // MassivBede must be set by this point; the panel's purchase methods set it
                // together with the crop state.
                for(int i = 0; i < MassivBede.Length; i++)
                {
                    if (MassivBede[i].gameObject.tag == "Tom")
                    {
                        MassivBede[i].gameObject.GetComponent<Avtic>().Visib();
                    }
                }
                Smena(3);
            }
        }
    }
	//Функция изменения LVLa
    public void LvlUp(int i)
    {
        // Codes outside 0 to 2 leave the level unchanged.
        switch (i)
        {
            case 0:
                Real_Status = Statuse.lvl_0;
                break;
            case 1:
                Real_Status = Statuse.lvl_1;
                break;
            case 2:
                Real_Status = Statuse.lvl_2;
                break;
        }
    }
	//Выбора модели новой Грядки
    public void Smena(int i)
    {
        // Codes outside 0 to 3 leave the state unchanged.
        switch (i)
        {
            case 0:
                Real = StatusSosto.Free;
                break;
            case 1:
                Real = StatusSosto.Tomato;
                break;
            case 2:
                Real = StatusSosto.Cuc;
                break;
            case 3:
                Real = StatusSosto.Viros;
                break;
        }
    }
	//Функция изменения цыкла роста
    public void Rost(float tim)
    {
        timer = tim;
    }

    public void Sn()
    {
        for (int i = 0; i < MassivBede.Length; i++)
        {
            if (MassivBede[i].gameObject.tag == "Tom")
            {
                Destroy(MassivBede[i].gameObject);
                Control.GetComponent<Gamecontroller>().ur += 1;
                // Each Tom child pays 45 gold, so four ripe tomatoes give 180.
                Control.GetComponent<Gamecontroller>().AddGold(45);
            }
        }
    }
}
