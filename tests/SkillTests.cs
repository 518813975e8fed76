/*
 * Builds skill decks on the SKILL screen by dragging cards, then checks the energy budget and deck
 * order, and what clicked deck cards do during a level: an explosion that pushes donuts outward
 * and glazes them, a slowdown, a larger cookie, and a glaze that lets touched donuts complete and
 * raise health. Deck writes the drag script for a list of card numbers and ends with Back, and
 * Game.Level then starts a level whose PLAY/Deck holds those cards.
 */
using System.Linq;
using Xunit;

public class SkillTests
{
    const string Skills = "wait 4.5\nclick TITLE/MidFrame/Skills\n";

    static string Deck(params int[] cards) => Skills + string.Concat(cards.Select(c => $"drag SKILL/Hand/Skill{c}(Clone) SKILL/Deck\n")) + "click SKILL/Back\n";

    [Fact]
    public void DraggingCardsBuildsTheDeckWithinTheEnergy()
    {
        string output = Game.Run(Skills + "show SKILL/Hand\ndrag SKILL/Hand/Skill0(Clone) SKILL/Deck\ndrag SKILL/Hand/Skill1(Clone) SKILL/Deck\n"
            + "show SKILL/EnergyText\ndrag SKILL/Hand/Skill2(Clone) SKILL/Deck\ndrag SKILL/Hand/Skill3(Clone) SKILL/Deck\nshow SKILL/EnergyText\n"
            + "show SKILL/Energy\nclick SKILL/Back\ndrag SKILL/Deck/Skill3(Clone) SKILL/Deck/Skill0(Clone)\nshow SKILL/Deck\n"
            + "drag SKILL/Deck/Skill2(Clone) SKILL/Hand\nshow SKILL/EnergyText\nshow SKILL/Energy\nclick SKILL/Back\nwait 1.5\n"
            + "click TITLE/MidFrame/Skills\nshow SKILL/Hand\n");

        // Card 2 prints twice in the hand, in the first snapshot and again after it is dragged
        // back and the screen reopened; the others print once.
        Assert.Equal(new[] { 1, 1, 2, 1 }, Enumerable.Range(0, 4).Select(i => Game.Lines(output, $"SKILL/Hand/Skill{i}(Clone)").Length));
        string[] energy = Game.Lines(output, "SKILL/EnergyText");
        // Energy reads 7 after cards 0 and 1, -6 after adding 2 and 3, and 1 once card 2 goes
        // back, so card 2 costs 7 and card 3 costs 6.
        Assert.Equal(new[] { "7", "-6", "1" }, energy.Select(e => e.Split('"')[1]));
        string[] tint = Game.Lines(output, "SKILL/Energy");
        // While energy is below zero the energy image is tinted (0.81, 0.55, 0.55); back at 1 it
        // turns white again.
        Assert.EndsWith("color=(0.81, 0.55, 0.55, 1.00)", tint[0]);
        Assert.EndsWith("color=(1.00, 1.00, 1.00, 1.00)", tint[1]);
        string[] deck = output.Split('\n').Where(l => l.StartsWith("SKILL/Deck/Skill") && !l.Contains("/Cost")).ToArray();
        Assert.Equal(4, deck.Length);
        // Dropping Skill3(Clone) onto Skill0(Clone) puts it directly after Skill0 in the deck
        // listing.
        Assert.Contains("Skill3(Clone)", deck[System.Array.FindIndex(deck, l => l.Contains("Skill0(Clone)")) + 1]);
        Assert.Single(Game.Lines(output, "SKILL/Deck"));
    }

    [Fact]
    public void DeckCardsFireTheirSkillsOnceCooledDown()
    {
        string output = Game.Run(Deck(0, 1, 3) + Game.Level(0) + "wait 5\nshow PLAY/Deck\nclick PLAY/Deck/Skill0(Clone)\nshow Board/CenterOfScene\nshow Board/Camera3D\nwait 0.1\n"
            + "show Board/Spawner\nclick PLAY/Deck/Skill1(Clone)\nshow Board/Spawner\nclick PLAY/Deck/Skill0(Clone)\nclick PLAY/Deck/Skill3(Clone)\n"
            + "show Board/Cookie\nshow PLAY/Deck\nwait 5\nshow Board/Cookie\n");

        Assert.Empty(Game.Lines(output, "PLAY/Deck/Skill0(Clone)/CostImage"));
        Assert.Contains("particles=playing", Game.Lines(output, "Board/CenterOfScene/SkillExplosion(Clone)")[0]);
        Assert.StartsWith("Board/CenterOfScene/SkillExplosion(Clone) pos=(0.00, 0.00, 0.00)", Game.Lines(output, "Board/CenterOfScene/SkillExplosion(Clone)")[0]);
        Assert.DoesNotContain("pos=(0.00, 20.00, 0.00)", Game.Lines(output, "Board/Camera3D")[0]);
        string[] donuts = Game.Lines(output, "Board/Spawner/Donut(Clone)");
        // A positive dot product of position and velocity on the first and third axes means each
        // of the first three donuts is moving away from the centre after the explosion.
        Assert.All(donuts.Take(3), d => Assert.True(Game.Value(d, "pos", 0) * Game.Value(d, "velocity", 0) + Game.Value(d, "pos", 2) * Game.Value(d, "velocity", 2) > 0));
        float Speed(string d) => System.Math.Abs(Game.Value(d, "velocity", 0)) + System.Math.Abs(Game.Value(d, "velocity", 2));
        // After card 1 is clicked, the summed donut speeds come to 22 to 25 percent of those
        // before it.
        Assert.InRange(donuts.Skip(3).Sum(Speed) / donuts.Take(3).Sum(Speed), 0.22f, 0.25f);
        string[] cookie = Game.Lines(output, "Board/Cookie");
        Assert.Contains("scale=(2.00, 1.00, 2.00)", cookie[0]);
        Assert.Contains("scale=(1.00, 1.00, 1.00)", cookie[1]);
        // Four deck clicks are sent but only three click log lines are expected; Skill0's fill is
        // 1 before its first use and between 0.02 and 0.06 in the later snapshot.
        Assert.Equal(3, output.Split('\n').Count(l => l == "click"));
        string[] fills = Game.Lines(output, "PLAY/Deck/Skill0(Clone)");
        Assert.Equal(1, Game.Value(fills[0], "fill"));
        Assert.InRange(Game.Value(fills[1], "fill"), 0.02f, 0.06f);
    }

    [Fact]
    public void ExplosionAtThePathsEndShakesThenGlazesEveryDonut()
    {
        string output = Game.Run("wait 4.5\nclick TITLE/BottomFrame/Settings\nslide SETTINGS/AudioController/SoundSlider 0.3\nclick SETTINGS/Back\n"
            + "wait 1.5\nclick TITLE/MidFrame/Skills\n" + Deck(0).Substring(Skills.Length) + Game.Level(0)
            + "wait 5\nclick PLAY/Deck/0\nshow Board/CenterOfScene\nwait 0.3\nshow Board/Spawner\nwait 0.2\nshow Board/Spawner\n");

        string explosion = Game.Lines(output, "Board/CenterOfScene/SkillExplosion(Clone)/Explosion")[0];
        Assert.StartsWith("Board/CenterOfScene/SkillExplosion(Clone)/Explosion pos=(0.00, 0.00, 0.00)", explosion);
        Assert.EndsWith("particles=playing sound=playing volume=0.30", explosion);
        Assert.Contains("shake", output);
        string[] donuts = Game.Lines(output, "Board/Spawner/Donut(Clone)");
        // The first three donut lines, 0.3 seconds after the click, carry no glaze colour; every
        // later one, 0.2 seconds on, does.
        Assert.All(donuts.Take(3), d => Assert.DoesNotContain("_ShapeColor", d));
        Assert.All(donuts.Skip(3), d => Assert.Contains("_ShapeColor=(0.93, 0.11, 0.72, 1.00)", d));
    }

    [Fact]
    public void GlazedAndSprinkledDonutsCompleteRaiseHealthAndGo()
    {
        string output = Game.Run(Deck(2) + Game.Level(8) + "wait 5.5\nshow PLAY/HealthBar\nclick PLAY/Deck/0\nshow Board/CenterOfScene\nwait 1\nshow Board/Spawner\n" + Game.Sweep()
            + "show Board/Spawner\nshow PLAY/HealthBar\nwait 5\nshow Board/Spawner\n");

        // Splitting on the health bar path gives the text before the first health snapshot,
        // between the two, and after the second; each later part begins with the rest of a health
        // bar line, and its fill is read from there.
        string[] parts = output.Split("\nPLAY/HealthBar");
        Assert.StartsWith("Board/CenterOfScene/SkillNappage(Clone) pos=(0.00, 0.18, 0.00)", Game.Lines(parts[1], "Board/CenterOfScene/SkillNappage(Clone)")[0]);
        string[] donuts = Game.Lines(parts[1], "Board/Spawner/Donut(Clone)");
        Assert.All(donuts.TakeWhile(d => !d.Contains("hidden")), d => Assert.Contains("_ShapeColor=(0.93, 0.11, 0.72, 1.00)", d));
        string[] done = donuts.Where(d => d.Contains("hidden")).Select(d => d.Substring(0, d.IndexOf(" scale"))).ToArray();
        Assert.NotEmpty(done);
        // The drain is 114 * 0.02 / 36, about 0.063; with two completed donuts the fill should
        // rise by 2 * 0.06 - 0.063, about 0.057, give or take 0.01.
        float drain = 114 * 0.02f / 36;
        Assert.InRange(Game.Value(parts[2], "fill") - Game.Value(parts[1], "fill") + drain - 0.06f * done.Length, -0.01f, 0.01f);
        Assert.Equal(done.Length, Game.Lines(parts[1], "Board/Spawner/Donut(Clone)/Completion").Count(c => c.Contains("sound=playing")));
        Assert.Equal(done.Length, Game.Lines(parts[1], "Board/Spawner/Donut(Clone)/Completed").Count(c => c.Contains("particles=playing")));
        Assert.DoesNotContain(Game.Lines(parts[2], "Board/Spawner/Donut(Clone)"), l => done.Any(l.StartsWith));
    }

    [Fact]
    public void FullHealthWinsMarksTheCellAndReplays()
    {
        // win runs once for each play of level 1: fire the first deck card, sweep, then watch
        // Star2 grow from scale 0 to between 1 and 1.1 at 2.5 seconds and keep changing.
        string win = "wait 5\nclick PLAY/Deck/0\n" + Game.Sweep() + "show VICTORY\nwait 2.5\nshow VICTORY/Star2\nwait 0.1\nshow VICTORY/Star2\n";
        string output = Game.Run(Deck(2) + Game.Level(0) + win + "click VICTORY/Replay\nshow PLAY/LevelText\n" + win + "click VICTORY/Levels\nshow LEVEL/Cells\n");

        Assert.Equal(2, Game.Lines(output, "VICTORY/Sound").Count(l => l.Contains("sound=playing volume=0.50")));
        string[] stars = Game.Lines(output, "VICTORY/Star2");
        Assert.Contains("scale=(0.00, 0.00, 0.00)", stars[0]);
        Assert.InRange(Game.Value(stars[1], "scale"), 1, 1.1f);
        Assert.NotEqual(Game.Value(stars[1], "scale"), Game.Value(stars[2], "scale"));
        Assert.Contains("text=\"Level 1\"", Game.Lines(output, "PLAY/LevelText")[0]);
        // Two wins of the same level mark only one cell as Played, the first one listed.
        Assert.Single(Game.Lines(output, "LEVEL/Cells/Cell(Clone)/Played"));
        Assert.Equal(8, Game.Lines(output, "LEVEL/Cells/Cell(Clone)/Empty").Length);
        Assert.Contains("Played", output.Split('\n').First(l => l.StartsWith("LEVEL/Cells/Cell(Clone)/")));
    }
}
