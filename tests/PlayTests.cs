/*
 * Starts levels from Game.Level scripts and checks play from snapshot lines: health drain, donut
 * spawning, failing and replaying, dragging and throwing the cookie, and what the cookie does to
 * donuts. Game.Value reads vector fields by component, so indexes 0 and 2 are the first and third
 * coordinates.
 */
using System.Linq;
using Xunit;

public class PlayTests
{
    [Fact]
    public void LevelSetsHealthDrainsItAndSpawnsDonutsInTheZone()
    {
        string output = Game.Run(Game.Level(0) + "show PLAY\nwait 0.4\nshow Board/Spawner\nwait 4.6\nshow PLAY/HealthBar\nshow Board/Spawner\n"
            + "click PLAY/Levels\nshow LEVEL\n");

        Assert.Contains("text=\"Level 1\"", Game.Lines(output, "PLAY/LevelText")[0]);
        Assert.Single(Game.Lines(output, "PLAY/Level1(Clone)"));
        string[] health = Game.Lines(output, "PLAY/HealthBar");
        // Fill starts between 0.79 and 0.80 and, five seconds later, sits between 0.71 and 0.72, a
        // drop of roughly 0.08.
        Assert.InRange(Game.Value(health[0], "fill"), 0.79f, 0.80f);
        Assert.InRange(Game.Value(health[1], "fill"), 0.71f, 0.72f);
        // One donut is on its way at a time.
        Assert.Single(output.Substring(0, output.IndexOf("Board/Spawner pos=")).Split('\n'), l => l.StartsWith("spawn + threshold"));
        // The spawner snapshots at 0.4 and 5 seconds give three donut lines in total, each checked
        // against the first-axis and third-axis bounds.
        string[] donuts = Game.Lines(output, "Board/Spawner/Donut(Clone)");
        Assert.Equal(3, donuts.Length);
        Assert.All(donuts, d => Assert.InRange(Game.Value(d, "pos", 0), -3.5f, 3.5f));
        Assert.All(donuts, d => Assert.InRange(Game.Value(d, "pos", 2), -1f, 6f));
        Assert.Single(Game.Lines(output, "LEVEL"));
    }

    [Fact]
    public void EmptyHealthFailsAndReplayRestartsTheSameLevel()
    {
        string output = Game.Run(Game.Level(8) + "wait 21\nshow FAIL/Sound\nshow PLAY\nclick FAIL/Replay\nshow PLAY/HealthBar\nshow Board/Spawner\n"
            + "show PLAY/LevelText\nwait 21\nclick FAIL/Levels\nshow LEVEL\n");

        Assert.Contains("sound=playing volume=0.50", Game.Lines(output, "FAIL/Sound")[0]);
        Assert.Empty(Game.Lines(output, "PLAY"));
        // Replaying level 9 restarts the fill near 0.55 and clears every donut from the spawner.
        Assert.InRange(Game.Value(Game.Lines(output, "PLAY/HealthBar")[0], "fill"), 0.55f, 0.56f);
        Assert.Empty(Game.Lines(output, "Board/Spawner/Donut(Clone)"));
        Assert.Contains("text=\"Level 9\"", Game.Lines(output, "PLAY/LevelText")[0]);
        Assert.Single(Game.Lines(output, "LEVEL"));
    }

    [Fact]
    public void CookieFollowsTheCursorIsThrownPastABorderAndRespawns()
    {
        string output = Game.Run(Game.Level(0) + "mouse down 540 360\nmouse move 540 400\nshow Board/Cookie\nmouse move 540 420\n"
            + "mouse move 540 420\nmouse move 540 140\nshow Board/Cookie\nmouse up\nwait 5\nshow Board/Cookie\n");

        // Pressing at pixel (540, 360) and dragging to 400 puts the cookie at -5.60 on the third
        // axis; the move from 420 to 140 gives it a velocity of -70 there, and after release and
        // five seconds it sits at -6.00.
        string[] cookie = Game.Lines(output, "Board/Cookie");
        Assert.StartsWith("Board/Cookie pos=(0.00, 0.00, -5.60)", cookie[0]);
        Assert.EndsWith("velocity=(0.00, 0.00, -70.00)", cookie[1]);
        Assert.StartsWith("Board/Cookie pos=(0.00, 0.00, -6.00)", cookie[2]);
        Assert.Contains("particles=playing", Game.Lines(output, "Board/Cookie/Explosion").Last());
        // Exactly two respawn log lines are expected over the whole run.
        Assert.Equal(2, output.Split('\n').Count(l => l == "J'ai respawn"));
    }

    [Fact]
    public void CookieSprinklesTheDonutsItTouchesAndTheyBounceWhenItLeaves()
    {
        string output = Game.Run(Game.Level(0) + "wait 5\n" + Game.Sweep("show Board/Spawner\n") + "show Board/Spawner\nwait 0.6\nshow Board/Spawner\n");

        string[] donuts = Game.Lines(output, "Board/Spawner/Donut(Clone)");
        string[] rest = donuts.TakeLast(3).ToArray();
        // The last three donut lines come from the final snapshot, 0.6 seconds after the sweep,
        // squashed to 53.76 in y against 57.60 in x and z; an earlier line at the same place had
        // equal x and y scale.
        Assert.All(rest, d => Assert.Contains("scale=(57.60, 53.76, 57.60)", d));
        foreach (string place in rest.Select(d => d.Substring(0, d.IndexOf(" scale"))))
            Assert.Contains(donuts, d => d.StartsWith(place) && Game.Value(d, "scale", 0) == Game.Value(d, "scale", 1));
        Assert.All(Game.Lines(output, "Board/Spawner/Donut(Clone)/Topping").TakeLast(3), t => Assert.Contains("particles=playing", t));
        Assert.All(Game.Lines(output, "Board/Spawner/Donut(Clone)/Hit").TakeLast(3), t => Assert.Contains("particles=playing", t));
        Assert.All(Game.Lines(output, "Board/Spawner/Donut(Clone)/Boing").TakeLast(3), t => Assert.Contains("sound=playing volume=0.50", t));
    }
}
