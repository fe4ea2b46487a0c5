/*
 * Plays the level as a player would and checks the screen text and script fields after each step.
 * Play sends commands and fails on any command Run rejects. Bought starts a fresh level, closes
 * the results screen and buys each named field by clicking it and pressing Pokupka on the purchase
 * panel. Game, Shows and Apples read state by object name. Each test builds its own Level because
 * the constructor clears the shared root list. The prefs and log files on disk persist across
 * tests, so the results tests either reset or only read their ends.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the process: the tests play one level at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of ../shared/JOBS.md, played through the start's Level and its commands.
/// </summary>
public class JobsTests
{
    /// <summary>
    /// Run answers "Unknown command or name" only when it cannot act, so an unmatched name or
    /// method fails the test here; the level is returned for chaining.
    /// </summary>
    internal static Level Play(Level level, params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.DoesNotContain("Unknown", level.Run(command));
        }
        return level;
    }

    /// <summary>
    /// A new level with the results screen closed and those field objects bought.
    /// </summary>
    internal static Level Bought(params string[] fields)
    {
        var level = Play(new Level(), "press Glav_Ekran Close");
        foreach (string field in fields)
        {
            // A click opens the purchase panel for that field, and the press buys it.
            Play(level, "click " + field, "press Panel_Purchase Pokupka");
        }
        return level;
    }

    internal static Gamecontroller Game(Level level) => level.Find("GameController").GetComponent<Gamecontroller>();
    internal static bool Shows(Level level, string name) => level.Find(name).activeInHierarchy;
    /// <summary>
    /// Apples(Clone) exists only once the orchard is bought; otherwise Find gives null and this
    /// throws.
    /// </summary>
    static GameObject[] Apples(Level level) => level.Find("Apples(Clone)").GetComponent<Apple>().Mas_Apples;

    [Fact]
    public void Hud_ShowsTheTimerCountingDownAndTheGold()
    {
        var level = new Level();
        Assert.Contains("Timer: 5 : 0\n", level.Screen());
        Assert.Contains("Gold_Text: 200\n", level.Screen());
        // 300 seconds is shown as "5 : 0"; after wait 10, that is 601 frames, it reads "4 : 50".
        Assert.Contains("Timer: 4 : 50\n", level.Run("wait 10"));
    }

    [Fact]
    public void Buying_TakesThePriceAndPutsTheGreenhouseModelAndTheOrchardTreesInPlace()
    {
        var level = Bought();
        string screen = level.Run("click Greenhouse");
        Assert.Contains("Price: 50\n  Proiz: + 2\n", screen);
        screen = Play(level, "press Panel_Purchase Pokupka", "click Orchard").Run("press Panel_Purchase Pokupka");
        // 200 less the greenhouse's 50 leaves 150, so reaching 75 puts the orchard's price at 75.
        Assert.Contains("Gold_Text: 75\n", screen);
        Assert.Equal(18, Game(level).proiz);
        // The greenhouse's first child is its Monet object, added right after the field was made.
        Assert.False(level.Find("Greenhouse").transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(level.Find("Greenhouse").transform.position.x, level.Find("Tepl_1(Clone)").transform.position.x);
        Assert.True(Shows(level, "Apples(Clone)"));
        // The trees are placed, but no apple shows until the orchard ripens.
        Assert.DoesNotContain(Apples(level), apple => apple.activeInHierarchy);
    }

    /// <summary>
    /// Each row gives the crop's price, seconds to ripen and pay; the bed itself costs 25, since
    /// 200 - 25 = 175. For carrot, 175 - 10 = 165 after planting and 165 + 13 = 178 after the
    /// harvest.
    /// </summary>
    [Theory]
    [InlineData("Purchase_Carrot", 10, 30, 13)]
    [InlineData("Purchase_Strawberry", 15, 40, 21)]
    [InlineData("Purchase_Potato", 13, 30, 18)]
    public void BedCrop_GrowsRipensAndIsHarvested(string crop, float price, int seconds, float pay)
    {
        var level = Play(Bought("Bed1"), "click Bed1", "press Panel_Bed_Purchase " + crop);
        var bed = level.Find("Bed1").GetComponent<Bed>();
        float planted = bed.Target.transform.position.y;
        Assert.Equal(175 - price, Game(level).Gold);
        // One second short of ripe, the plant has risen but the ripe effect has not started.
        Play(level, "wait " + (seconds - 1));
        Assert.True(bed.Target.transform.position.y > planted);
        Assert.False(bed.EffectViros.GetComponent<ParticleSystem>().isPlaying);
        Play(level, "wait 1");
        Assert.True(bed.EffectViros.GetComponent<ParticleSystem>().isPlaying);
        // Only the strawberry has Klubnika; for the others ?. gives null, so the comparison is
        // false.
        Assert.Equal(crop == "Purchase_Strawberry", bed.Target.GetComponent<Klubnika>()?.Jagoda.activeSelf == true);
        GameObject plant = bed.Target;
        Play(level, "click Bed1");
        Assert.Equal(175 - price + pay, Game(level).Gold);
        Assert.Equal(1, Game(level).ur);
        Assert.False(plant.activeInHierarchy);
        Assert.Equal(Bed.Condition.Free, bed.FreeCondition);
    }

    [Fact]
    public void BedUpgrade_HalvesLaterGrowTimeAndHidesItsButton()
    {
        var level = Play(Bought("Bed1"), "click Bed1");
        // Up shows the upgrade panel with its price and effect.
        Assert.Contains("Up_panel\n  Price: 50\n  Proiz:  + 0\n  Upgrate:  + 6\n", level.Run("press Panel_Bed_Purchase Up"));
        Play(level, "press Panel_Bed_Purchase Update_Bed");
        Assert.Equal(125, Game(level).Gold);
        Assert.Equal(6, Game(level).Upg);
        Assert.True(Shows(level, "UpdatePoliv"));
        Assert.False(Shows(level, "Up_panel"));
        Play(level, "click Bed1");
        Assert.False(level.Find("Panel_Bed_Purchase").GetComponent<Panel_Bed_Puchase>().Update_Button.activeSelf);
        // After the upgrade, a carrot, 30 seconds in the theory row, reaches Viros within 15.
        Play(level, "press Panel_Bed_Purchase Purchase_Carrot", "wait 15");
        Assert.Equal(Bed.Condition.Viros, level.Find("Bed1").GetComponent<Bed>().FreeCondition);
    }

    [Fact]
    public void GreenhouseCrop_FruitShowsAfter50SecondsAndEachPlantPays45()
    {
        var level = Play(Bought("Greenhouse"), "click Greenhouse");
        Assert.Contains("C:  * 2\n", level.Screen());
        Play(level, "press Panel_Tiplic_Purchare Purchase_Tomato");
        // 150 after the greenhouse, less 40 for tomatoes, gives 110.
        Assert.Equal(110, Game(level).Gold);
        GameObject[] plants = level.Find("Greenhouse").GetComponentsInChildren<Avtic>().Select(plant => plant.gameObject).ToArray();
        Assert.Equal(2, plants.Length);
        Play(level, "wait 49");
        Assert.DoesNotContain("Got", level.Screen());
        Play(level, "wait 1");
        Assert.All(plants, plant => Assert.True(plant.GetComponent<Avtic>().Got.activeInHierarchy));
        Play(level, "click Greenhouse");
        // 110 + 2 × 45 = 200.
        Assert.Equal(200, Game(level).Gold);
        Assert.Equal(2, Game(level).ur);
        Assert.All(plants, plant => Assert.False(plant.activeInHierarchy));
    }

    [Fact]
    public void GreenhouseUpgrades_EitherEndsBothAndTheSecondGivesEightBeds()
    {
        var level = Play(Bought("Greenhouse"), "click Greenhouse");
        var panel = level.Find("Panel_Tiplic_Purchare").GetComponent<Panel_teplic>();
        Assert.Contains("Update_panel_tepl\n  Price: 60\n  Proiz:  + 0\n  Upgrate:  + 6\n", level.Run("press Panel_Tiplic_Purchare Up_1"));
        Play(level, "press Panel_Tiplic_Purchare UpDat_1", "press Panel_Tiplic_Purchare UpDat_2", "click Greenhouse");
        // 150 - 60 = 90, so the second upgrade press after the first charged nothing.
        Assert.Equal(90, Game(level).Gold);
        Assert.Equal(6, Game(level).Upg);
        var model = level.Find("Tepl_1(Clone)").GetComponent<T_1>();
        Assert.True(model.p_1.activeInHierarchy && model.p_2.activeInHierarchy);
        Assert.False(panel.Update_Button.activeSelf || panel.Update_Button_2.activeSelf);

        level = Play(Bought("Greenhouse"), "click Greenhouse");
        Assert.Contains("Update_panel_tepl_2\n  Price: 90\n  Proiz:  + 6\n  Upgrate:  + 6\n", level.Run("press Panel_Tiplic_Purchare Up_2"));
        Play(level, "press Panel_Tiplic_Purchare UpDat_2");
        // 150 - 90 = 60, and the model grows from two beds to eight.
        Assert.Equal(60, Game(level).Gold);
        Assert.Equal(8, Game(level).proiz);
        Assert.Equal(6, Game(level).Upg);
        // The two-bed copy is gone, replaced by the eight-bed one.
        Assert.Null(level.Find("Tepl_1(Clone)"));
        Assert.Equal(8, level.Find("Tipl_2(Clone)").GetComponent<T_1>().Massiv.Length);
        Game(level).AddGold(100);
        Assert.Contains("C:  * 8\n", level.Run("click Greenhouse"));
        Assert.False(panel.Update_Button.activeSelf || panel.Update_Button_2.activeSelf);
        Play(level, "press Panel_Tiplic_Purchare Purchase_Tomato", "wait 50", "click Greenhouse");
        // From 160 after AddGold, the eight-bed tomato crop nets 200, ending at 360.
        Assert.Equal(360, Game(level).Gold);
    }

    [Fact]
    public void Orchard_RipensEvery180SecondsAndPays100And16Units()
    {
        var level = Play(Bought("Orchard"), "wait 179");
        Assert.DoesNotContain(Apples(level), apple => apple.activeInHierarchy);
        Play(level, "wait 1");
        Assert.All(Apples(level), apple => Assert.True(apple.activeInHierarchy));
        Play(level, "click Orchard");
        // 200 - 75 for the orchard = 125, plus 100 for the apples.
        Assert.Equal(225, Game(level).Gold);
        Assert.Equal(16, Game(level).ur);
        Assert.DoesNotContain(Apples(level), apple => apple.activeInHierarchy);
        // The orchard's timer is back at a full 180 after the harvest.
        Assert.Equal(180, level.Find("Orchard").GetComponent<Bed_Apples>().timer, 0);
    }

    [Fact]
    public void TimePanel_ShowsTheSecondsLeftOfAnyGrowingFieldObject()
    {
        // A click on a growing bed opens Time_Panel with its seconds left.
        var level = Play(Bought("Bed1", "Greenhouse", "Orchard"), "click Bed1", "press Panel_Bed_Purchase Purchase_Carrot", "click Bed1");
        Assert.Contains("Tim: 30\n", level.Screen());
        Assert.Contains("Tim: 20\n", level.Run("wait 10"));
        Play(level, "press Time_Panel Close", "click Greenhouse", "press Panel_Tiplic_Purchare Purchase_Tomato", "click Greenhouse");
        Assert.Contains("Tim: 50\n", level.Screen());
        Play(level, "press Time_Panel Close");
        // The orchard has grown since its purchase, so it shows 170 left.
        Assert.Contains("Tim: 170\n", level.Run("click Orchard"));
    }

    [Fact]
    public void Results_AWinWithTimeLeftIsTheNextStartsRecord()
    {
        // Without the prefs file the record starts at "0 : 0".
        File.Delete(PlayerPrefs.FilePath);
        var level = new Level();
        Assert.Contains("RecordText: 0 : 0\n", level.Screen());
        Play(level, "press Glav_Ekran Close");
        Assert.True(Shows(level, "PauseButton"));
        Play(level, "click Orchard", "press Panel_Purchase Pokupka", "click Bed1", "press Panel_Purchase Pokupka",
            "click Greenhouse", "press Panel_Purchase Pokupka", "click Greenhouse", "press Panel_Tiplic_Purchare Purchase_Tomato",
            "click Bed1", "press Panel_Bed_Purchase Up", "press Panel_Bed_Purchase Update_Bed");
        // 200 - 75 - 25 - 50 - 40 leaves 10 against the upgrade's 50, so the panel shows the 40
        // missing.
        Assert.Contains("No:  - 40\n", level.Screen());
        Play(level, "press No_Gold Close", "wait 50", "click Greenhouse", "click Bed1", "press Panel_Bed_Purchase Update_Bed",
            "click Bed1", "press Panel_Bed_Purchase Purchase_Carrot", "wait 15", "click Bed1", "wait 120", "click Orchard");
        string screen = level.Run("press GameController OpenGlav");
        Assert.Contains("Golden: 153  / 150\n  Upgate: 6  / 6\n  Proiz: 19  / 19\n  Sobr: 19  / 19\n  GoldenYes\n  UpgateYes\n  ProizYes\n  SobrYes\n", screen);
        // The two waits, 174 + 6 frames plus one extra frame each, straddle the moment the state
        // turns WON.
        Assert.StartsWith("State: PLAYING", level.Run("wait 2.9"));
        Assert.StartsWith("State: WON", level.Run("wait 0.1"));
        Assert.False(Shows(level, "Glav_Ekran"));
        // A new Level reads the record that the win saved to the prefs file.
        Assert.Contains("RecordText: 1 : 54\n", new Level().Screen());
    }

    [Fact]
    public void Results_ARoundThatRunsOutOfTimeIsLostWithTheLoseSound()
    {
        var level = Bought();
        Assert.StartsWith("State: PLAYING", level.Run("wait 299"));
        Assert.Contains("GoldenYes\n  UpgateNo\n  ProizNo\n  SobrNo\n", level.Run("wait 1"));
        // After the timer runs out, the state turns LOST within three more seconds.
        Assert.StartsWith("State: LOST", level.Run("wait 3"));
        Assert.False(Shows(level, "Glav_Ekran"));
        // The log is emptied only once per process, so this checks only its last line.
        Assert.EndsWith("Sound: lose\n", File.ReadAllText(Debug.LogPath));
    }

    [Fact]
    public void Sounds_ArePlayedIntoTheLog()
    {
        var level = Play(Bought("Bed1"), "click Bed1", "press Panel_Bed_Purchase Purchase_Carrot", "wait 30", "click Bed1");
        string[] sounds = File.ReadAllLines(Debug.LogPath).Where(line => line.StartsWith("Sound: ")).ToArray();
        // Lines from earlier tests stay in the log, so only the last four sounds are compared.
        Assert.Equal(new[] { "Sound: win", "Sound: grow", "Sound: grow2", "Sound: withered" }, sounds.TakeLast(4));
    }
}
