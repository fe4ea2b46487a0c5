/*
 * Builds a playable scene wholly in code and drives it with text commands. The constructor clears
 * the engine's shared root list and creates every object. It then wires each script's public
 * fields to the objects it needs and runs one frame of zero length. Run reads a command and acts
 * on it: a click goes through the main camera, a press calls a public method directly, and a wait
 * runs a series of fixed frames. Every accepted command ends with one more frame and answers with
 * Screen's indented tree of active objects. Find and Button locate a command's target by object
 * name and by method name.
 */
using System;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The engine's part for the level: builds its scene in code (each object named after the script
/// field that holds it), plays the commands through the engine stand-in and draws a text screen.
/// </summary>
public class Level
{
    /// <summary>
    /// One frame of game time; a wait is converted into a count of these frames, so wait 10 runs
    /// 600 of them.
    /// </summary>
    const float FrameTime = 1f / 60;

    public Level()
    {
        // Roots is static, so this drops any scene an earlier Level built in the same process;
        // every later root object registers into the emptied list.
        Engine.Roots.Clear();
        // Camera.main finds the camera by this tag; clicks are projected through a camera 20 units
        // above the fields.
        var camera = Make("Main Camera", null, "MainCamera");
        camera.transform.position = new Vector3(0, 20, 0);
        camera.AddComponent<Camera>();

        // Templates live under an inactive root, so none of their scripts start or update; copies
        // from Instantiate become roots, keep each template's own active flag, and therefore run.
        var prefabs = Make("Prefabs", null, "Untagged", false);
        var carrotPref = Make("CarrotPref", prefabs, "Carrot");
        var potatoPref = Make("PotatoPref", prefabs, "Potato");
        var strawberryPref = Make("StrawberryPref", prefabs, "Strawberry");
        // The berry child starts hidden; the crop test expects it shown only on a ripe strawberry.
        strawberryPref.AddComponent<Klubnika>().Jagoda = Make("Jagoda", strawberryPref, "Untagged", false);
        var tomate = Make("Tomate", prefabs, "Tom");
        tomate.AddComponent<Avtic>().Got = Make("Got", tomate, "Untagged", false);
        var cucu = Make("Cucu", prefabs, "Tom");
        cucu.AddComponent<Avtic>().Got = Make("Got", cucu, "Untagged", false);
        // The first model gets two beds and the one below gets eight; the greenhouse tests read
        // these counts back as "C:  * 2" and "C:  * 8".
        var tepl_1 = Greenhouse("Tepl_1", prefabs, 2);
        tepl_1.GetComponent<T_1>().p_1 = Make("p_1", tepl_1, "Untagged", false);
        tepl_1.GetComponent<T_1>().p_2 = Make("p_2", tepl_1, "Untagged", false);
        var tipl_2 = Greenhouse("Tipl_2", prefabs, 8);
        var apples = Make("Apples", prefabs);
        // The array is sized here and filled with four hidden children, Apple1 to Apple4.
        apples.AddComponent<Apple>().Mas_Apples = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            apples.GetComponent<Apple>().Mas_Apples[i] = Make("Apple" + (i + 1), apples, "Untagged", false);
        }

        var controller = Make("GameController", null, "GameController");
        var game = controller.AddComponent<Gamecontroller>();
        game.Gold = 200;
        // A 300-second round, which the HUD prints as "5 : 0".
        game.timer = 300;
        game.Carrot = game.Strawberry = game.Potato = game.Tomato = game.Cucumber = 10;
        game.Gold_Text = Label("Gold_Text", controller);
        game.Timer = Label("Timer", controller);

        var menu = Make("Menu", null);
        menu.AddComponent<NGameMenu>().pauseButton = Make("PauseButton", menu, "Untagged", false);
        menu.AddComponent<AudioSource>();
        // Play matches clips by name, so only the five names matter, not their order; the array
        // length must equal the name count.
        menu.AddComponent<SoundPlayer>().Clips = new AudioClip[5];
        string[] clips = { "grow", "grow2", "withered", "win", "lose" };
        for (int i = 0; i < clips.Length; i++)
        {
            menu.GetComponent<SoundPlayer>().Clips[i] = new AudioClip { name = clips[i] };
        }

        for (int i = 1; i <= 2; i++)
        {
            // Beds land at x = -4 for i = 1 and x = -2 for i = 2, clear of the greenhouse at 2 and
            // the orchard at 5, so a downward ray hits only one field.
            var bed = Field("Bed" + i, "Bed", new Vector3(-6 + 2 * i, 0, 0));
            var script = bed.AddComponent<Bed>();
            script.Monet = Make("Monet", bed);
            script.Bed_visible = Make("Bed_visible", bed);
            script.UpdatePoliv = Make("UpdatePoliv", bed, "Untagged", false);
            script.EffectViros = Make("EffectViros", bed);
            // The effect starts stopped; Screen marks it "(playing)" once a script calls Play.
            script.EffectViros.AddComponent<ParticleSystem>();
        }
        var greenhouse = Field("Greenhouse", "Teplise", new Vector3(2, 0, 0));
        greenhouse.AddComponent<Tiplica>().Monet = Make("Monet", greenhouse);
        var orchard = Field("Orchard", "Bed_Apples", new Vector3(5, 0, 0));
        orchard.AddComponent<Bed_Apples>().Monet = Make("Monet", orchard);

        var noGold = Panel("No_Gold");
        noGold.AddComponent<No_Gold>().No = Label("No", noGold);

        var purchase = Panel("Panel_Purchase");
        var pokupki = purchase.AddComponent<Panel_pokupki>();
        pokupki.Price_Text = Label("Price", purchase);
        pokupki.TextProiz = Label("Proiz", purchase);
        // The purchase panel is given the templates themselves, not copies; its copies appear in
        // the scene as "Tepl_1(Clone)" and "Apples(Clone)".
        pokupki.Tepl_1 = tepl_1;
        pokupki.Apples = apples;
        pokupki.NoGold = noGold;

        var upPanel = UpdatePanel("Up_panel");
        var bedPanel = Panel("Panel_Bed_Purchase");
        var bedPurchase = bedPanel.AddComponent<Panel_Bed_Puchase>();
        bedPurchase.Update_Button = Make("Update_Button", bedPanel);
        bedPurchase.CarrotPref = carrotPref;
        bedPurchase.StrawberryPref = strawberryPref;
        bedPurchase.PotatoPref = potatoPref;
        bedPurchase.Update_panel = upPanel;
        bedPurchase.NoGold = noGold;

        var teplicPanel = Panel("Panel_Tiplic_Purchare");
        var teplic = teplicPanel.AddComponent<Panel_teplic>();
        teplic.Update_Button = Make("Update_Button", teplicPanel);
        teplic.Update_Button_2 = Make("Update_Button_2", teplicPanel);
        teplic.Tomate = tomate;
        teplic.Cucu = cucu;
        teplic.Tipl_2 = tipl_2;
        // Each greenhouse upgrade has its own hidden panel, built by UpdatePanel with the same
        // three labels.
        teplic.Update_panel_tepl = UpdatePanel("Update_panel_tepl");
        teplic.Update_panel_tepl_2 = UpdatePanel("Update_panel_tepl_2");
        teplic.NoGold = noGold;
        teplic.C = Label("C", teplicPanel);
        teplic.T = Label("T", teplicPanel);

        var timePanel = Panel("Time_Panel");
        timePanel.AddComponent<Rost>().Tim = Label("Tim", timePanel);

        var glav = Make("Glav_Ekran", null);
        var results = glav.AddComponent<Gvlavn_Ekran>();
        results.Control = controller;
        // The results screen prints each value over these targets, as "Golden: 153  / 150" in the
        // winning test.
        results.MaxGolde = 150;
        results.UpdProc = 6;
        results.MaxProiz = 19;
        results.MaxSobr = 19;
        results.Golden = Label("Golden", glav);
        results.Upgate = Label("Upgate", glav);
        results.Proiz = Label("Proiz", glav);
        results.Sobr = Label("Sobr", glav);
        results.GoldeNo = Make("GoldeNo", glav, "Untagged", false);
        results.GoldenYes = Make("GoldenYes", glav, "Untagged", false);
        results.UpgateNo = Make("UpgateNo", glav, "Untagged", false);
        results.UpgateYes = Make("UpgateYes", glav, "Untagged", false);
        results.ProizNo = Make("ProizNo", glav, "Untagged", false);
        results.ProizYes = Make("ProizYes", glav, "Untagged", false);
        results.SobrNo = Make("SobrNo", glav, "Untagged", false);
        results.SobrYes = Make("SobrYes", glav, "Untagged", false);
        results.RecordText = Label("RecordText", glav);

        // These references are assigned last because the panels they point at are only built
        // above.
        game.Panel_Purchase = purchase;
        game.Panel_Bed_Purchase = bedPanel;
        game.Panel_Tiplic_Purchare = teplicPanel;
        game.Glav_Ekran = glav;
        game.Up_panel = upPanel;
        game.Time_Panel = timePanel;
        game.No_Gold = noGold;

        // The level's first frame: every script starts, no time has passed yet.
        Engine.Frame(0);
    }

    /// <summary>
    /// new GameObject first registers itself as a root; giving it a parent takes it back out of
    /// Engine.Roots and keeps its world position, still the origin here.
    /// </summary>
    static GameObject Make(string name, GameObject parent, string tag = "Untagged", bool active = true)
    {
        var gameObject = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            gameObject.transform.parent = parent.transform;
        }
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// The label's object carries the field's name, so Screen prints it as "Name: text".
    /// </summary>
    static UILabel Label(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<UILabel>();
    }

    /// <summary>
    /// The collider is what Physics.Raycast hits when a click lands on the field.
    /// </summary>
    static GameObject Field(string name, string tag, Vector3 position)
    {
        var field = Make(name, null, tag);
        field.transform.position = position;
        field.AddComponent<BoxCollider>();
        return field;
    }

    /// <summary>
    /// Panels are hidden roots; their scripts get Start only in the first frame after something
    /// shows them.
    /// </summary>
    static GameObject Panel(string name)
    {
        return Make(name, null, "Untagged", false);
    }

    static GameObject UpdatePanel(string name)
    {
        var panel = Panel(name);
        var script = panel.AddComponent<UpdatePanel>();
        script.Price = Label("Price", panel);
        script.Proiz = Label("Proiz", panel);
        script.Upgrate = Label("Upgrate", panel);
        return panel;
    }

    /// <summary>
    /// Bed i sits at (i % 2, 0, i / 2), two columns deep; with eight beds, i = 5 gives (1, 0, 2).
    /// Moving a copy later shifts all its beds with it.
    /// </summary>
    static GameObject Greenhouse(string name, GameObject parent, int beds)
    {
        var model = Make(name, parent);
        model.AddComponent<T_1>().Massiv = new GameObject[beds];
        for (int i = 0; i < beds; i++)
        {
            model.GetComponent<T_1>().Massiv[i] = Make("Gryadka" + (i + 1), model);
            model.GetComponent<T_1>().Massiv[i].transform.position = new Vector3(i % 2, 0, i / 2);
        }
        return model;
    }

    /// <summary>
    /// The first object of that name in the scene, active or not; null if there is none.
    /// </summary>
    public GameObject Find(string name)
    {
        // All walks the roots in list order, depth first, so among the repeated names (Price,
        // Proiz, Monet, Got, Update_Button) the earliest one wins.
        foreach (GameObject gameObject in Engine.All())
        {
            if (gameObject.name == name)
            {
                return gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Plays one command and answers with the screen, or with what is wrong with the command.
    /// </summary>
    public string Run(string command)
    {
        // Empty entries are dropped, so extra spaces are harmless; an empty line gives no words
        // and ends as an unknown command.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every command with a second word looks it up, a wait's number included, where the lookup
        // simply finds nothing.
        GameObject target = words.Length > 1 ? Find(words[1]) : null;
        // A press needs exactly three words, a found object and a script on it with a public
        // parameterless method of that name.
        MonoBehaviour button = words.Length == 3 && words[0] == "press" && target != null ? Button(target, words[2]) : null;
        if (words.Length == 2 && words[0] == "click" && target != null)
        {
            // Example: Bed1 at (-4, 0, 0) and the camera at (0, 20, 0) give the screen point (-4,
            // 0, 20), which ScreenPointToRay turns back into a downward ray from (-4, 20, 0).
            Engine.Click(Camera.main.WorldToScreenPoint(target.transform.position));
            // The mouse flag is seen only in this frame; Frame clears it at its end.
            Engine.Frame(FrameTime);
        }
        else if (button != null)
        {
            // The method runs outside any frame; Engine.Call logs an exception it throws instead
            // of passing it on.
            Engine.Call(button, words[2]);
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds))
        {
            // Rounding sets the frame count: wait 2.9 runs 174 frames and wait 0.1 runs 6; zero or
            // a negative number runs none.
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
            {
                Engine.Frame(FrameTime);
            }
        }
        else
        {
            // An unknown command runs no frame, so game time does not move.
            return "Unknown command or name: " + command;
        }
        // Every accepted command ends with this extra frame, so wait 10 advances 601 frames,
        // slightly over 10 seconds.
        Engine.Frame(FrameTime);
        return Screen();
    }

    /// <summary>
    /// The script on the object with that public method, which a press calls as an NGUI button does.
    /// </summary>
    static MonoBehaviour Button(GameObject target, string method)
    {
        // Scripts are tried in the order they were added, and the first with the method wins;
        // non-public methods are not matched here.
        foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
        {
            if (behaviour.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes) != null)
            {
                return behaviour;
            }
        }
        return null;
    }

    /// <summary>
    /// The game state, then every active object as a tree of names, a label with its text and a
    /// playing particle system marked.
    /// </summary>
    public string Screen()
    {
        // Instance is set by the menu's Start, which the constructor's zero-length frame runs, so
        // this needs a constructed Level.
        var screen = new StringBuilder("State: " + NGameMenu.Instance.State + "\n");
        foreach (GameObject root in Engine.Roots)
        {
            Draw(screen, root.transform, "");
        }
        return screen.ToString();
    }

    static void Draw(StringBuilder screen, Transform transform, string indent)
    {
        // Skipping an inactive object also skips its whole subtree, so only objects active in the
        // hierarchy are drawn.
        if (!transform.gameObject.activeSelf)
        {
            return;
        }
        screen.Append(indent + transform.gameObject.name);
        UILabel label = transform.GetComponent<UILabel>();
        if (label != null)
        {
            screen.Append(": " + label.text);
        }
        ParticleSystem particles = transform.GetComponent<ParticleSystem>();
        if (particles != null && particles.isPlaying)
        {
            screen.Append(" (playing)");
        }
        screen.Append("\n");
        for (int i = 0; i < transform.childCount; i++)
        {
            // Each level of depth adds two spaces, which the tests match, as in "Up_panel\n
            // Price: 50".
            Draw(screen, transform.GetChild(i), indent + "  ");
        }
    }
}
