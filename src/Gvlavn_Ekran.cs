/*
 * Shows the result screen. Scor fills four goal labels as "value / target" and marks each goal met
 * or not. When every goal is met with time left, it starts a three-second countdown to a win; when
 * time is out, a countdown to a loss. Update runs that countdown, then hides the screen and
 * reports to NGameMenu. A win also stores the time left as the record, which Start shows as
 * minutes and seconds. Close hides the screen and returns to play.
 */
using UnityEngine;

public class Gvlavn_Ekran : MonoBehaviour
{

    public UILabel Golden;
    public UILabel Upgate;
    public UILabel Proiz;
    public UILabel Sobr;

    public GameObject GoldeNo;
    public GameObject GoldenYes;
    public GameObject UpgateNo;
    public GameObject UpgateYes;
    public GameObject ProizNo;
    public GameObject ProizYes;
    public GameObject SobrNo;
    public GameObject SobrYes;
    public float MaxGolde;
    public float UpdProc;
    public float MaxProiz;
    public float MaxSobr;
    bool Finish;
    bool End;
    float tim;
    float timeLeft;
    public GameObject Control;
    float Record;
    public UILabel RecordText;
    // Start is called before the first frame update
    void Start()
    {
        Finish = false;
        End = false;
        tim = 0;
        // A missing key gives 0, which is shown as "0 : 0".
        Record = PlayerPrefs.GetFloat("Record", 0);
        minutes = Mathf.RoundToInt(Record) / 60;
        seconds = Mathf.RoundToInt(Record) % 60;
        RecordText.text = minutes.ToString() + " : " + seconds.ToString();
        
    }
    float minutes;
    float seconds;
    // Update is called once per frame
    void Update()
    {
        // Update only runs while the screen is active, so hiding it with Close stops the
        // countdown.
        if(Finish == true)
        {
            tim -= Time.deltaTime;
            if (tim < 0)
            {
                tim = 0;
            }
            if (tim == 0)
            {
                
                gameObject.SetActive(false);
                // Stores the remaining time captured in Scor under the same key that Start reads;
                // only a won round has time left.
                PlayerPrefs.SetFloat("Record", timeLeft);
                NGameMenu.Instance.OnWon();
            }
        }
        if(End == true)
        {
            tim -= Time.deltaTime;
            if (tim < 0)
            {
                tim = 0;
            }
            if (tim == 0)
            {
                gameObject.SetActive(false);
                SoundPlayer.Instance.Play("lose");
                NGameMenu.Instance.OnLost();
            }
        }
    }
    /// <summary>
    /// Lets the player return to the farm after checking the goals. Outside the PLAYING state, the
    /// screen stays up.
    /// </summary>
    public void Close()
    {
        if (NGameMenu.Instance.State == GameState.PLAYING)
        {
            gameObject.SetActive(false);
            SoundPlayer.Instance.Play("win");
            NGameMenu.Instance.pauseButton.SetActive(true);
        }
    }
    /// <summary>
    /// For example, Gold 120 against MaxGolde 100 shows "120  / 100" and the Yes mark.
    /// </summary>
    public void Scor(float Gold,float Upgt,float Proi,float Sobrano)
    {
        timeLeft = Control.GetComponent<Gamecontroller>().timer;
        Golden.text = Gold.ToString() + "  / " + MaxGolde.ToString();
        Upgate.text = Upgt.ToString() + "  / " + UpdProc.ToString();
        Proiz.text = Proi.ToString() + "  / " + MaxProiz.ToString();
        Sobr.text = Sobrano.ToString() + "  / " + MaxSobr.ToString();
        if (Gold >= MaxGolde)
        {
            GoldenYes.SetActive(true);
            GoldeNo.SetActive(false);
        }
        else
        {
            GoldenYes.SetActive(false);
            GoldeNo.SetActive(true);
        }
        if (Upgt >= UpdProc)
        {
            UpgateYes.SetActive(true);
            UpgateNo.SetActive(false);
        }
        else
        {
            UpgateYes.SetActive(false);
            UpgateNo.SetActive(true);
        }
        if (Proi >= MaxProiz)
        {
            ProizNo.SetActive(false);
            ProizYes.SetActive(true);
        }
        else
        {
            ProizNo.SetActive(true);
            ProizYes.SetActive(false);
        }
        if (Sobrano >= MaxSobr)
        {
            SobrNo.SetActive(false);
            SobrYes.SetActive(true);
        }
        else
        {
            SobrNo.SetActive(true);
            SobrYes.SetActive(false);
        }
        // The tim == 0 test keeps repeated calls, which arrive every frame once the round timer is
        // zero, from restarting the three-second countdown.
        if(Gold >= MaxGolde && Upgt >= UpdProc && Proi >= MaxProiz && Sobrano >= MaxSobr && timeLeft > 0 && tim == 0)
        {
            tim = 3;
            Finish = true;
        }
        else if(timeLeft <= 0 && tim == 0)
        {
            // No time left ends the round through End, whatever the targets.
            tim = 3;
            End = true;
        }
    }
}
