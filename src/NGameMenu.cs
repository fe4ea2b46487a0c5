using UnityEngine;

/// <summary>
/// The round's state: playing from the level's start until the results screen reports a win or a loss.
/// </summary>
public enum GameState { PLAYING, WON, LOST }

/// <summary>
/// Holds the game state that Bed, Gamecontroller, Panel_pokupki and Tiplica act on, and the HUD's
/// pause button.
/// </summary>
public class NGameMenu : MonoBehaviour
{
    public static NGameMenu Instance;
    public GameState State;
    public GameObject pauseButton;
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        State = GameState.PLAYING;
    }
    public void OnWon()
    {
        State = GameState.WON;
    }
    public void OnLost()
    {
        State = GameState.LOST;
    }
}
