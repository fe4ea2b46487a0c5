/*
 * Checks game rules through a Level: a purchase pressed without enough gold must open No_Gold with
 * the missing amount, leave gold unchanged and close its panel, and clicks are ignored while a
 * panel or the results screen is open.
 */
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on, played through the start's Level.
/// </summary>
public class RulesTests
{
    [Theory]
    [InlineData("Greenhouse", "Panel_Purchase Pokupka", 25, " - 25")]
    [InlineData("Bed1", "Panel_Bed_Purchase Purchase_Carrot", 5, " - 5")]
    [InlineData("Bed1", "Panel_Bed_Purchase Purchase_Strawberry", 5, " - 10")]
    [InlineData("Bed1", "Panel_Bed_Purchase Purchase_Potato", 5, " - 8")]
    [InlineData("Bed1", "Panel_Bed_Purchase Update_Bed", 5, " - 45")]
    [InlineData("Greenhouse", "Panel_Tiplic_Purchare UpDat_1", 45, " - 15")]
    [InlineData("Greenhouse", "Panel_Tiplic_Purchare UpDat_2", 45, " - 45")]
    [InlineData("Greenhouse", "Panel_Tiplic_Purchare Purchase_Tomato", 30, " - 10")]
    [InlineData("Greenhouse", "Panel_Tiplic_Purchare Purchase_Cucumber", 30, " - 30")]
    public void Shortfall_OpensNoGoldWithTheMissingGoldAndTakesNothing(string field, string press, float gold, string shortfall)
    {
        // Panel_Purchase presses use the plain bought setup; other presses pass the field to
        // Bought.
        var level = press.StartsWith("Panel_Purchase") ? JobsTests.Bought() : JobsTests.Bought(field);
        var game = JobsTests.Game(level);
        // Lowers gold to exactly the case's amount, e.g. 30 for Purchase_Tomato, which must then
        // report " - 10".
        game.DelGold(game.Gold - gold);
        string screen = JobsTests.Play(level, "click " + field).Run("press " + press);
        Assert.Contains("No_Gold\n  No: " + shortfall + "\n", screen);
        Assert.Equal(gold, game.Gold);
        // The first word of the press names the panel that must have closed.
        Assert.False(JobsTests.Shows(level, press.Split(' ')[0]));
    }

    [Fact]
    public void Click_IsIgnoredWhileAPanelOrTheResultsScreenIsOpen()
    {
        var level = JobsTests.Play(new Level(), "click Bed1");
        Assert.False(JobsTests.Shows(level, "Panel_Purchase"));
        // Closing Glav_Ekran lets Bed1 open Panel_Purchase, so the Greenhouse click lands while
        // that panel is open.
        JobsTests.Play(level, "press Glav_Ekran Close", "click Bed1", "click Greenhouse");
        // The target stays Bed1, showing the Greenhouse click was ignored.
        Assert.Equal("Bed1", level.Find("Panel_Purchase").GetComponent<Panel_pokupki>().Target.name);
        Assert.False(JobsTests.Shows(level, "Panel_Tiplic_Purchare"));
    }
}
