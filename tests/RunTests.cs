using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 3 to 7: a run, coins, meteor effects, bonuses, death and game over. The player walks off
/// the 4-unit raft within a second unless taps turn it; the tap timings (frames between taps, found
/// by playing with the fixed seed) keep it on the raft, away from or under the meteors named.
/// </summary>
[Collection("In-process engine")]
public class RunTests
{
    private const string Play = "click GUICanvas/Characters(Clone)/ContinueArea/PlayButton\n";
    private const string PlayAgain = "click GUICanvas/MainMenu(Clone)/PlayButton\n";
    private const string Spin = "click GUICanvas/Fortune(Clone)/Buttons/FreeSpinButton\nwait 8\n";
    private const string CloseWheel = "click GUICanvas/Fortune(Clone)/CloseButton\nwait 1\n";
    // Two spins from the main menu's wheel give slow motion and shield.
    private const string SlowMotionAndShield = "click GUICanvas/Characters(Clone)/HomeButton\nwait 1\nclick GUICanvas/MainMenu(Clone)/FortuneButton\nwait 1\n" + Spin + Spin + CloseWheel;

    private static string Taps(string frames) =>
        string.Concat(frames.Split(' ').Select(f => "wait " + (int.Parse(f) / 60.0).ToString(CultureInfo.InvariantCulture) + "\ntap\n"));

    private static string[] Parts(string output, string from) => output.After(from.Trim()).Split("> screen");

    [Fact]
    public void ARunCountsTheScoreAndMeteorsBurstOnRaftAndWater()
    {
        // Taps keep the player on the raft for 9.4 s; left alone it walks into the water.
        var run = Parts(GameRun.Run(GameRun.Consent + Play + Taps("36 70 70 81 96 71 71 71") + "screen\nwait 2\n"), Play);

        Assert.Contains("[sound] DeathBurn", run[0]);
        Assert.Contains("[sound] DeathDrown", run[0]);
        Assert.DoesNotContain("RoundEnd", run[0]);
        Assert.Contains("[screen] GUICanvas/Game(Clone)\n  text Score: 9\n", run[1].Split("> wait")[0]);
        Assert.Contains("RoundEnd Score=11 DeathType=Water", run[1]);

        // The player walks right, a tap turns it; the camera follows behind it.
        var walk = Parts(GameRun.Run(GameRun.Consent + Play + "wait 0.3\nscreen\ntap\nwait 0.3\nscreen\n"), Play);
        Assert.Contains("skeleton Player: HipsterSkeleton, x 0.88, facing 1\n", walk[1]);
        Assert.Contains("camera: x 0.14, y 3.75", walk[1]);
        Assert.Contains("skeleton Player: HipsterSkeleton, x -0.05, facing -1\n", walk[2]);
        Assert.Contains("camera: x 0.39, y 3.75", walk[2]);

        // A meteor bursting on the raft shakes the camera.
        var shake = GameRun.Run(GameRun.Consent + Play + Taps("36 70 70 81") + string.Concat(Enumerable.Repeat("wait 0.1\nscreen\n", 10)));
        var burst = shake.LastIndexOf("[sound] DeathBurn");
        Assert.Contains("camera: x -1.11, y 3.75, rotation (0.00, 0.00, 0.00)", shake.Substring(0, burst));
        Assert.DoesNotContain("rotation (0.00, 0.00, 0.00)", System.Text.RegularExpressions.Regex.Match(shake.Substring(burst), "camera: [^\n]*").Value);

        // The first meteor falls a second after the start and bursts over a second later: within
        // the first second only at tripled speed.
        var fast = GameRun.Run(GameRun.Consent + Play + "key T\n" + Taps("12 24") + "wait 0.4\n");
        Assert.Contains("[sound] DeathBurn", fast.After("key T"));
    }

    [Fact]
    public void ACoinAddsItsValueTimesTheMultiplier()
    {
        var output = GameRun.Run(GameRun.Consent + Play + "wait 3\n" + Spin + CloseWheel + PlayAgain
            + Taps("35 55 55 6 6 70 70 70 70 70") + "wait 0.2\nscreen\nwait 0.5\nscreen\n");

        Assert.Contains("[log] Apply EffectResourceMultiply", output);
        var run = Parts(output, PlayAgain);
        Assert.Equal(2, run[0].Split("[sound] CoinGetting").Length - 1);
        Assert.Contains("text Coins: 3\n", run[1]);
        Assert.Contains("text Coins: 4\n", run[2]);
    }

    [Fact]
    public void RedKillsBlueSlowsGreenTurnsAndAShieldStopsThem()
    {
        var red = GameRun.Run(GameRun.Consent + Play + "wait 0.5\ntap\nwait 1\ntap\nwait 2\n").After(Play.Trim());
        Assert.Contains("[sound] HipsterPhrase1\n[analytics] RoundEnd Score=2 DeathType=Ground GenerationType=Random BossPackID=-1 ProjectileID=0", red);
        Assert.Contains("[sound] DeathBurn", red.Split("[analytics] RoundEnd")[1]);

        // A blue meteor hits the player 1.7 from the left edge, heading there: at full speed it
        // would be in the water within 1.1 s.
        var blue = GameRun.Run(GameRun.Consent + Play + Taps("36 70 70") + "wait 0.8\nwait 1.1\nwait 0.5\n").After(Play.Trim());
        Assert.Contains("[sound] DeathBurn", blue.After("wait 0.8").Split("> wait 1.1")[0]);
        Assert.DoesNotContain("RoundEnd", blue.After("wait 1.1").Split("> wait 0.5")[0]);
        Assert.Contains("RoundEnd Score=4 DeathType=Water", blue.After("wait 0.5"));

        // In the second location a green meteor hits the player heading for the far edge, 3.3
        // away: turned, it falls off the near one within a second (1.5 s to the far one).
        var green = GameRun.Run(GameRun.Consent + Play + Taps("36 70 70 81 96 71 71 71 71 71 71 95 83 71 31 31 22 22 71 71 24 24 79 76 14 14 71 71 71 71 40 40 38 38") + "wait 0.3\nwait 1\n");
        Assert.Contains("[sound] DeathBurn", green.After("wait 0.3").Split("> wait 1")[0]);
        Assert.Contains("RoundEnd Score=33 DeathType=Water", green.After("wait 1"));

        // Shielded, the player stands at the raft's end under a red meteor that misses the raft: it
        // bursts on the player (DeathBurn, not the water's DeathDrown), who lives on.
        var shield = GameRun.Run(GameRun.Consent + Play + "wait 3\n" + Spin + Spin + CloseWheel + PlayAgain
            + Taps("33 69 72 69 68 68 66 70 70 67 68 70 72 72 90 73 69") + "screen\n" + Taps("69") + "wait 0.05\nscreen\n" + Taps("70 71 67 67"));
        var parts = Parts(shield, PlayAgain);
        Assert.Contains("[sound] Shield", parts[0]);
        Assert.Contains("[sound] DeathBurn", parts[1]);
        Assert.DoesNotContain("RoundEnd", shield.After(PlayAgain.Trim()));
    }

    [Fact]
    public void BonusesComeAfterTheCooldownTakeTurnsAndEndInTimeOrAtDeath()
    {
        const string toSecondSlowMotion = "268 239 106 51 70 88 67 54 38 44 57 52 52 55 56 69 63 59";
        var output = GameRun.Run(GameRun.Consent + SlowMotionAndShield + PlayAgain + Taps("22 39 44 58 63 78 60 60") + "screen\n"
            + Taps("55 48 46 38 44 74") + "screen\n" + Taps(toSecondSlowMotion + " 65 259 257 116 64 64 56 64 66"));

        var run = Parts(output, PlayAgain);
        Assert.DoesNotContain("[sound] Time", run[0]);
        Assert.DoesNotContain("[sound] Shield", run[0]);
        Assert.Contains("[sound] Time\n[log] True", run[1]);
        Assert.DoesNotContain("[log] False", run[1]);
        var bonusLines = run[2].Split('\n').Where(l => l == "[sound] Time" || l == "[sound] Shield" || l.StartsWith("[log] "));
        Assert.Equal("[log] False,[sound] Shield,[sound] Time,[log] True,[log] False,[sound] Shield", string.Join(",", bonusLines));

        // Dying while slow motion runs ends it with the run, before its ten seconds.
        var death = GameRun.Run(GameRun.Consent + SlowMotionAndShield + PlayAgain + Taps("22 39 44 58 63 78 60 60 55 48 46 38 44 74 " + toSecondSlowMotion) + "wait 1\nwait 8\n");
        Assert.Contains("[sound] Time\n[log] True", death.After("wait 1"));
        Assert.Contains("RoundEnd", death.After("wait 8"));
        Assert.Contains("[log] False", death.After("wait 8"));
    }

    [Fact]
    public void DeathOpensTheWheelOnceThenTheMainMenuAndKeepsTheScores()
    {
        var output = GameRun.Run(GameRun.Consent + Play + Taps("36 70 70") + "wait 2.5\nscreen\nwait 0.7\nscreen\n" + CloseWheel + "screen\n"
            + PlayAgain + "wait 0.5\nscreen\nwait 2\nscreen\n");

        var run = Parts(output, Play);
        Assert.Contains("[analytics] RoundEnd Score=4 DeathType=Water GenerationType=None BossPackID=-1 ProjectileID=-1", run[0]);
        Assert.Contains("[sound] DeathDrown", run[0].Split("[analytics] RoundEnd")[1]);
        Assert.Contains("[screen] GUICanvas/Game(Clone)", run[1]);
        Assert.Contains("text GameOver: Game over", run[1]);
        Assert.Contains("[screen] GUICanvas/Fortune(Clone)", run[2]);
        Assert.Contains("text BestScore: 4\n  text LastScore: 4\n", run[3]);
        Assert.Contains("text Score: 0\n", run[4]);
        Assert.Contains("RoundEnd Score=1 DeathType=Water", run[4]);
        Assert.Contains("[screen] GUICanvas/MainMenu(Clone)\n  text BestScore: 4\n  text LastScore: 1\n", run[5]);

        // With the effect cooldown running, the first death opens the main menu.
        var spun = GameRun.Run(GameRun.Consent + SlowMotionAndShield + PlayAgain + "wait 3\nscreen\n");
        Assert.Contains("[screen] GUICanvas/MainMenu(Clone)", spun.After(PlayAgain.Trim()));
    }

    [Fact]
    public void ThePoolReusesParkedObjectsGrowsWhenEmptyAndTakesEachBackOnce()
    {
        var pool = new ObjectPoolSystem(null);
        pool.CreatePool(PoolableType.ParticleWater, 2);
        var first = pool.Spawn(PoolableType.ParticleWater, new Vector3(1, 2, 0));
        var second = pool.Spawn(PoolableType.ParticleWater);
        var grown = pool.Spawn(PoolableType.ParticleWater);

        Assert.Equal((0, 3), (pool.CountPooled(PoolableType.ParticleWater), pool.CountSpawned(PoolableType.ParticleWater)));
        Assert.True(first.Transform.gameObject.activeSelf);
        Assert.Equal(new Vector3(1, 2, 0), first.Transform.position);
        pool.Recycle(second);
        pool.Recycle(second);
        Assert.Equal((1, 2), (pool.CountPooled(PoolableType.ParticleWater), pool.CountSpawned(PoolableType.ParticleWater)));
        Assert.False(second.Transform.gameObject.activeSelf);
        Assert.Same(second, pool.Spawn(PoolableType.ParticleWater));
        pool.RecycleAll();
        Assert.Equal((3, 0), (pool.CountPooled(PoolableType.ParticleWater), pool.CountSpawned(PoolableType.ParticleWater)));
        Assert.False(grown.Transform.gameObject.activeSelf);
        Assert.Null(pool.Spawn(PoolableType.Coin));
    }

    [Fact]
    public void PackCountsAndDelayFollowTheCurvesThroughTheLocationAndStartOverOnReset()
    {
        var loader = new GameObject("Loader").AddComponent<ResourceLoader>();
        Host.Apply(loader, "Settings/ResourceLoader");
        var hard = new HardController(loader);
        (int, int, float) Pack() => (hard.CountObstacle, hard.CountCoin, hard.Delay);

        hard.ResetTimer();
        Assert.Equal((3, 2, 1f), Pack());
        Host.Wait(10.5);
        Assert.Equal((4, 3, 0.75f), Pack());
        Host.Wait(20);
        Assert.Equal((6, 4, 0.5f), Pack());
        hard.ResetTimer();
        Assert.Equal((3, 2, 1f), Pack());
        Host.Wait(10.5);
        Assert.Equal((4, 3, 0.75f), Pack());
    }

    [Fact]
    public void ABonusIsOneOfTheActiveEffectsNeverTheSameTwiceInARow()
    {
        var loader = new GameObject("Loader").AddComponent<ResourceLoader>();
        loader.BonusPool = new BonusPool();
        foreach (var type in new[] { Effects.Shield, Effects.SlowMotion, Effects.ResourceMagnit })
        {
            var bonus = new GameObject(type.ToString()).AddComponent<Bonus>();
            bonus.EffectType = type;
            bonus.Recycle();
            loader.BonusPool.Add(type, bonus);
        }
        var effect = new Effect(new Effect.Settings());
        var bonuses = new BonusController(loader, effect);
        string Shown()
        {
            bonuses.Spawn(Vector3.zero);
            var shown = loader.BonusPool.Values.FirstOrDefault(b => b.gameObject.activeSelf);
            shown?.Recycle();
            return shown == null ? "-" : "HSM"[new[] { Effects.Shield, Effects.SlowMotion, Effects.ResourceMagnit }.ToList().IndexOf(shown.EffectType)].ToString();
        }
        string Picks(params Effects[] active)
        {
            effect.ActiveEffects = active.ToList();
            bonuses.UpdateEffectList();
            bonuses.StartBonusTimer();
            var picks = Shown();
            for (var i = 0; i < 12; i++)
            {
                Host.Wait(1.1);
                picks += Shown();
            }
            return picks;
        }

        Assert.Equal("-------------", Picks());
        Assert.Equal("-HHHHHHHHHHHH", Picks(Effects.Shield));
        var three = Picks(Effects.Shield, Effects.SlowMotion, Effects.ResourceMagnit);
        Assert.Matches("^-[HSM]{12}$", three);
        Assert.DoesNotMatch("HH|SS|MM", three);
        Assert.True(three.Distinct().Count() == 4);
    }
}
