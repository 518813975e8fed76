/*
 * Drives the game with text scripts passed to Game.Run and checks the printed snapshot lines for
 * the title menu's screens: settings sliders, collection, credits, level map, button hover, and
 * save and load. Each script is a series of newline-ended commands such as wait, click, slide,
 * enter, exit and show. Each show prints lines that start with an object's path and carry fields
 * such as pos, scale, fill or volume, which Game.Lines and Game.Value pick out. Title waits until
 * the title screen is up before anything is clicked.
 */
using System.IO;
using System.Linq;
using Xunit;

public class MenuTests
{
    const string Title = "wait 4.5\n";

    [Fact]
    public void SlidersSetTheMusicAndTheVolumeOfLaterSounds()
    {
        string output = Game.Run(Title + "click TITLE/BottomFrame/Settings\nslide SETTINGS/AudioController/MusicSlider 0.2\n"
            + "slide SETTINGS/AudioController/SoundSlider 0.8\nshow Music\nclick SETTINGS/Back\n" + Game.Level(0) + "wait 2\nshow Board/Spawner/0/Boing\n");

        // Volumes print with two decimals, so slider 0.2 reads as volume=0.20 on the music and 0.8
        // on a donut sound in the level started afterwards; the show names the spawner's first
        // child by index 0, while output lists it as Donut(Clone).
        Assert.Contains("sound=playing volume=0.20", Game.Lines(output, "Music")[0]);
        Assert.Contains("volume=0.80", Game.Lines(output, "Board/Spawner/Donut(Clone)/Boing")[0]);
    }

    [Fact]
    public void CollectionRevealsCapsZeroOneTwoAndFive()
    {
        string output = Game.Run(Title + "click TITLE/BottomFrame/Collection\nshow COLLECTION\n");

        for (int i = 0; i < 6; i++)
        {
            // Only caps 3 and 4 stay hidden: for i = 3 the Unknown child must print once and Caps
            // never, and for i = 5 the reverse.
            bool revealed = i != 3 && i != 4;
            Assert.Single(Game.Lines(output, $"COLLECTION/Caps{i}/" + (revealed ? "Caps" : "Unknown")));
            Assert.Empty(Game.Lines(output, $"COLLECTION/Caps{i}/" + (revealed ? "Unknown" : "Caps")));
        }
    }

    [Fact]
    public void CreditsElementsSlideInOneAfterAnother()
    {
        string output = Game.Run(Title + "click TITLE/BottomFrame/Credits\nshow CREDITS\nwait 0.5\nshow CREDITS\nwait 2\nshow CREDITS\n");

        string[] upper = Game.Lines(output, "CREDITS/UpperFrame");
        Assert.True(Game.Value(upper[0], "pos", 1) > Game.Value(upper[1], "pos", 1));
        Assert.Equal(6, Game.Value(upper[2], "pos", 1));
        // Snapshots come at 0, 0.5 and 2.5 seconds; Elem0 and Elem1 print in two of them and the
        // rest only in the last, and every element ends at a second pos component of 3.
        Assert.Equal(new[] { 2, 2, 1, 1, 1 }, Enumerable.Range(0, 5).Select(i => Game.Lines(output, "CREDITS/Elem" + i).Length));
        Assert.All(Enumerable.Range(0, 5), i => Assert.Equal(3, Game.Value(Game.Lines(output, "CREDITS/Elem" + i).Last(), "pos", 1)));
    }

    [Fact]
    public void MenuScalesInAndTheMapStartsTheChosenLevel()
    {
        string output = Game.Run(Title + "click TITLE/MidFrame/Play\nwait 0.3\nshow MENU/Level\nwait 0.5\nshow MENU/Level\n"
            + "click MENU/Level\nwait 1.5\nshow LEVEL/Cells\nclick LEVEL/Cancel\nshow MENU\nwait 0.3\nclick MENU/Level\nwait 0.1\nclick LEVEL/Cells/4\nshow PLAY/LevelText\n");

        string[] level = Game.Lines(output, "MENU/Level");
        Assert.True(Game.Value(level[0], "scale") < 1);
        Assert.Equal(1, Game.Value(level[1], "scale"));
        // A fresh run has played nothing, so all nine cells print Empty, and clicking cell 4
        // starts the level labelled Level 5.
        Assert.Equal(9, Game.Lines(output, "LEVEL/Cells/Cell(Clone)/Empty").Length);
        Assert.Empty(Game.Lines(output, "LEVEL/Cells/Cell(Clone)/Played"));
        Assert.Single(Game.Lines(output, "MENU"));
        Assert.Contains("text=\"Level 5\"", Game.Lines(output, "PLAY/LevelText")[0]);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void HoveredButtonPulsesAndLeavingRestoresIt()
    {
        string output = Game.Run(Title + "enter TITLE/BottomFrame/Credits\nwait 0.3\nshow TITLE/BottomFrame/Credits\n"
            + "wait 0.3\nshow TITLE/BottomFrame/Credits\nexit TITLE/BottomFrame/Credits\nshow TITLE/BottomFrame/Credits\n");

        float[] scales = Game.Lines(output, "TITLE/BottomFrame/Credits").Select(l => Game.Value(l, "scale")).ToArray();
        Assert.InRange(scales[0], 0.65f, 0.75f);
        Assert.NotEqual(scales[0], scales[1]);
        Assert.Equal(1, scales[2]);
    }

    [Fact]
    public void SaveWritesWhatTheIntroLoads()
    {
        // A new temp directory means no save.txt exists yet, so the run logs level 0 last; the
        // file that Save writes, passed as the run's save contents, then makes it log 7.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory("save").FullName);
        Assert.Equal(0, Data.Instance.CurrentLevel);
        Assert.EndsWith("\n0\n", Game.Run(""));

        Data.Instance.CurrentLevel = 7;
        Data.Instance.Save();
        Assert.EndsWith("\n7\n", Game.Run("", File.ReadAllText("save.txt")));
    }
}
