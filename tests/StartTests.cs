/*
 * Checks start-up: the intro logs the saved level, plays music and hands over to the title, and
 * each title button opens its screen, which its back or cancel button closes.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void IntroPlaysMusicLogsTheSavedLevelAndSwitchesToTitle()
    {
        string output = Game.Run("show\nwait 3.2\nshow\n", "{\"CurrentLevel\":4}");

        // The first part ends with level 4, read from the JSON save contents and logged before the
        // first music line; the next two parts are the snapshots at 0 and 3.2 seconds.
        string[] shows = output.Split("\nMusic pos=");
        Assert.EndsWith("\n4", shows[0]);
        Assert.Contains("sound=playing volume=0.50", shows[1]);
        Assert.Single(Game.Lines(shows[1], "INIT"));
        Assert.Empty(Game.Lines(shows[1], "TITLE"));
        Assert.Empty(Game.Lines(shows[2], "INIT"));
        Assert.Single(Game.Lines(shows[2], "TITLE"));
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void TitleButtonsOpenTheirScreensAndBackReturns()
    {
        string input = "wait 3.1\nshow TITLE/BottomFrame\nwait 1.2\nshow TITLE/BottomFrame\n";
        foreach (string screen in new[] { "MidFrame/Skills SKILL Back", "MidFrame/Play MENU Cancel", "BottomFrame/Settings SETTINGS Back",
            "BottomFrame/Collection COLLECTION Cancel", "BottomFrame/Credits CREDITS Back" })
        {
            string[] words = screen.Split(' ');
            // Each round shows the title twice, once while its screen is open and once after
            // closing it, so the ten title snapshots yield only five TITLE lines.
            input += $"click TITLE/{words[0]}\nwait 1.5\nshow {words[1]}\nshow TITLE\nclick {words[1]}/{words[2]}\nwait 0.3\nshow TITLE\n";
        }
        string output = Game.Run(input);

        string[] frame = Game.Lines(output, "TITLE/BottomFrame");
        Assert.True(Game.Value(frame[0], "pos", 1) < -5.5f);
        Assert.Equal(-5, Game.Value(frame[1], "pos", 1));
        foreach (string screen in new[] { "SKILL", "MENU", "SETTINGS", "COLLECTION", "CREDITS" })
            Assert.Single(Game.Lines(output, screen));
        Assert.Equal(5, Game.Lines(output, "TITLE").Length);
        Assert.DoesNotContain("Exception", output);
    }
}
