using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("In-process engine")]
public class LocationTests
{
    private const string Play = "click GUICanvas/Characters(Clone)/ContinueArea/PlayButton\n";

    // The player's part, found for the fixed seed: a number is that many frames of waiting, t a tap
    // (the player turns), T the key T (the game runs three times as fast), s the screen command.
    private const string ThroughMountain = "38 t 74 t 57 t 57 t 74 t 74 t 74 t 68 t 68 t 74 t 73 t 73 t 47 t 47 t 74 t 74 t 59 t 59 t 74 t 74 t 23 t 2 t 1 t 1 t 1 t 1 t 53 t 10 s 64 t 56 s 18 t 14 t 186 s";

    private const string FromDesertRoundAndUnderItsBoss = "1 T 12 t 24 t 19 t 19 t 24 t 24 t 24 t 24 t 24 t 24 t 24 t 24 t 17 t 17 t 24 t 24 t 24 t 21 t 21 t 24 t 7 t 7 t 24 t 24 t 24 t 23 t 23 t 19 t 19 t 24 t 23 t 23 t 24 t 24 t 24 t 24 t 24 t 24 t 24 t 24 t 19 t 19 t 24 t 22 t 22 t 24 t 24 t 24 t 23 t 23 t 24 t 21 t 17 t 20 t 24 t 24 t 24 t 21 t 21 t 24 t 10 t 10 t 24 t 24 t 24 t 21 t 21 t 24 t 24 t 24 t 19 t 19 t 24 t 24 t 20 t 20 t 24 t 24 t 24 t 24 t 17 t 17 t 24 t 24 t 24 t 19 t 19 t 12 s 12 t 24 t 24 t 24 t 24 t 23 t 23 t 24 t 24 t 24 t 24 t 16 t 16 t 24 t 12 120";

    private static string Moves(string moves) => string.Concat(moves.Split(' ').Select(m =>
        m == "t" ? "tap\n" : m == "T" ? "key T\n" : m == "s" ? "screen\n" : "wait " + (int.Parse(m) / 60.0).ToString("0.####", CultureInfo.InvariantCulture) + "\n"));

    private static string[] Screens(string output) => output.Split("> screen").Select(s => s.Split("\n> ")[0]).ToArray();

    private static string Unlocked(string data) => File.ReadAllText(Path.Combine(data, "ProfileData.json")).Split("\"UnlockedLocations\":")[1].Split(']')[0] + "]";

    [Fact]
    public void AfterTheBossTheNextLocationSlidesInIsUnlockedAndGameOverBringsTheFirstBack()
    {
        var data = GameRun.NewData();

        var output = GameRun.Run(GameRun.Consent + Play + Moves(ThroughMountain), data);
        var screens = Screens(output);

        // A second after the boss pack is gone: the mountain slides out, the volcano in.
        Assert.Matches(@"MountainFront\(Clone\): x -\d", screens[1]);
        Assert.Matches(@"VolcanoFront\(Clone\): x [1-9]", screens[1]);
        Assert.Contains("VolcanoMiddle(Clone)", screens[1]);
        Assert.Contains("VolcanoFront(Clone): x 0.0", screens[2]);
        Assert.DoesNotContain("Mountain", screens[2]);
        Assert.Matches(@"Wave1: x \S+, color 0.55 0.15 0.10", screens[2]);
        Assert.Contains("BackgroundGradient: x 0.0, color 0.85 0.35 0.15", screens[2]);
        Assert.Equal("[1]", Unlocked(data));
        // Killed in the volcano: game over brings back the mountain with its colours.
        Assert.Contains("[analytics] RoundEnd", output.Split("> screen")[2]);
        Assert.Contains("MountainFront(Clone): x 0.0", screens[3]);
        Assert.DoesNotContain("Volcano", screens[3]);
        Assert.Matches(@"Wave1: x \S+, color 0.20 0.45 0.70", screens[3]);

        // Killed by the mountain's boss pack while the rest of it falls: no defeat, nothing unlocked.
        data = GameRun.NewData();
        output = GameRun.Run(GameRun.Consent + Play + Moves(string.Join(" ", ThroughMountain.Split(' ').Take(40))) + "wait 3\nscreen\n", data);
        Assert.Contains("GenerationType=Boss BossPackID=0", output);
        Assert.Equal("[]", Unlocked(data));
        Assert.Contains("MountainFront(Clone): x 0.0", output.After("screen"));
    }

    [Fact]
    public void UnlockedLocationsComeFirstThenTheLockedOnesAndAfterTheLastTheFirstAgain()
    {
        var data = GameRun.NewData();
        GameRun.Run(GameRun.Consent, data);
        var profile = Path.Combine(data, "ProfileData.json");
        File.WriteAllText(profile, File.ReadAllText(profile).Replace("\"UnlockedLocations\":[]", "\"UnlockedLocations\":[3]"));

        var output = GameRun.Run("wait 6\nscreen\n" + Play + Moves(FromDesertRoundAndUnderItsBoss), data);
        var screens = Screens(output);

        // Only the desert (3) is unlocked: it comes first, then mountain, volcano and forest are
        // unlocked in turn, and after the forest the desert comes again.
        Assert.Contains("DesertFront(Clone): x 0.0", screens[1]);
        Assert.DoesNotContain("Mountain", screens[1]);
        Assert.Equal("[3,0,1,2]", Unlocked(data));
        Assert.Contains("DesertFront(Clone): x 0.0", screens[2]);
        Assert.DoesNotContain("Forest", screens[2]);
        // A meteor of the boss pack kills: its pack and its place in it are reported.
        Assert.Matches(@"RoundEnd Score=\d+ DeathType=Ground GenerationType=Boss BossPackID=1 ProjectileID=2", output);
    }

    [Fact]
    public void GravityAndRaftMassRiseWithEachBossUpToTheirMaxAndGameOverSetsThemBackAndTheRaftSpinsBothWays()
    {
        var raft = new GameObject("Raft") { tag = "Raft" }.AddComponent<Rigidbody2D>();
        var gravity = new Gravity(new Gravity.Settings { ScaleBase = 1, ScaleMax = 1.5f, ScaleIncreaseRate = 0.25f, MassReducePower = 2 });
        new Raft(new Raft.Settings { MinMass = 1, MaxMass = 2, MassIncreaseRate = 0.75f, MaxAngularVelocity = 10 });

        var seen = Enumerable.Range(0, 3).Select(_ =>
        {
            EventSystem.Default.Queue(new BossDefeatedEvent());
            EventSystem.Default.Tick();
            return (gravity.CurrentGravityScale.Value, raft.mass);
        }).ToList();
        EventSystem.Default.Queue(new GameOverEvent());
        EventSystem.Default.Tick();

        Assert.Equal(new[] { (1.25f, 1.75f), (1.5f, 2f), (1.5f, 2f) }, seen);
        Assert.Equal((1f, 1f), (gravity.CurrentGravityScale.Value, raft.mass));

        // Spin either way is held to the raft's top angular velocity.
        raft.angularVelocity = -15;
        Host.Wait(0.02);
        Assert.Equal(-10, raft.angularVelocity);
    }
}
