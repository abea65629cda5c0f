/*
 * Checks that game progress survives a quit and restart by running scripted GameRun sessions
 * against one data directory, then comparing the later run's screens and log with the earlier
 * run's screens and with ProfileData.json. Scripts are newline-separated commands (click, wait,
 * toggle, screen, pause, resume, quit) built from the constants below. Some tests edit or corrupt
 * the saved JSON between runs to set up a case. Helpers read the profile, drop its time-dependent
 * fields, and pull labelled lines and mm:ss values out of a screen dump.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class SaveTests
{
    private const string Menu = "GUICanvas/MainMenu(Clone)/";
    private const string ToMenu = "click GUICanvas/Characters(Clone)/HomeButton\nwait 1\n";
    private const string Chest = "click " + Menu + "ChestButton\nwait 1\n";
    private const string Spin = "click " + Menu + "FortuneButton\nwait 1\nclick GUICanvas/Fortune(Clone)/Buttons/SpinButton\nwait 10\nclick GUICanvas/Fortune(Clone)/HomeButton\nwait 1\n";

    [Fact]
    public void QuitThenANewStartBringsTheProfileBack()
    {
        var data = GameRun.NewData();
        var first = GameRun.Run(GameRun.Consent + "click GUICanvas/Characters(Clone)/ContinueArea/PlayButton\nwait 15\n"
            + "click GUICanvas/Fortune(Clone)/HomeButton\nwait 1\n" + Chest + "wait 60\n" + Chest
            + "click " + Menu + "CharactersButton\nwait 1\nclick GUICanvas/Characters(Clone)/Scroll/Content/#2\nwait 1\n"
            + "click GUICanvas/Characters(Clone)/BuyButtons/SoftButton\nclick GUICanvas/Characters(Clone)/HomeButton\nwait 1\n" + Spin
            + "click " + Menu + "SettingsButton\nwait 1\ntoggle GUICanvas/Settings(Clone)/SoundToggle\n"
            + "toggle GUICanvas/Settings(Clone)/Languages/German\nclick GUICanvas/Settings(Clone)/CloseButton\nwait 1\nscreen\nquit\n", data);
        Assert.Contains("CharacterUnlock CharacterName=Discoman", first);
        Assert.Contains("SpinActivate IsFree=False", first);
        // No boss is reached in a short run: the unlocked location is put in the save as the game writes it.
        var saved = Profile(data);
        saved["UnlockedLocations"] = new JsonArray(1);
        File.WriteAllText(Path.Combine(data, "ProfileData.json"), saved.ToJsonString());

        var second = GameRun.Run("wait 3\n" + ToMenu + "screen\nclick " + Menu + "FortuneButton\nwait 1\nscreen\n"
            + "click GUICanvas/Fortune(Clone)/HomeButton\nwait 1\nclick " + Menu + "SettingsButton\nwait 1\nscreen\nquit\n", data);

        // Splitting on "> screen" puts the first screen dump (the main menu) at index 1 and the
        // wheel dump at index 2.
        var menu = second.Split("> screen")[1];
        foreach (var label in new[] { "BestScore", "LastScore", "Coins" })
        {
            // Each menu line must match the first run's trimmed line exactly, label and value
            // together.
            Assert.Contains(Line(first.After("screen"), label), menu);
        }
        Assert.DoesNotContain("BestScore: 0", menu);
        Assert.Contains("ChestTimer", menu);
        Assert.Contains("EffectsCooldown", menu);
        var wheel = second.Split("> screen")[2];
        Assert.Contains("Cost: <sprite=0>30", wheel);
        // The multiplier comes from the saved profile, so the wheel must show the restored value.
        Assert.Contains("CoinMultiplier: X" + saved["ResourceMultiplier"], wheel);
        var settings = second.After("screen");
        Assert.Contains("Languages/German: on", settings);
        Assert.Contains("Languages/English: off", settings);
        Assert.Contains("SoundToggle: on", settings);
        Assert.DoesNotContain("[sound] ButtonV1", second);
        Assert.Contains("SessionStart SoftAmount=" + saved["CountCoins"], second);
        // Equal saves once the time fields are removed mean the second session changed nothing
        // else in the profile.
        Assert.Equal(Untimed(saved), Untimed(Profile(data)));
    }

    [Fact]
    public void TimeAwayShortensTheEffectCooldownAndTheChest()
    {
        var data = GameRun.NewData();
        var first = GameRun.Run(GameRun.Consent + ToMenu + Chest + Spin + "screen\nquit\n", data);
        // Three seconds of real time pass between sessions, on top of the three-second wait at the
        // next start.
        System.Threading.Thread.Sleep(3000);

        var output = GameRun.Run("wait 3\n" + ToMenu + "screen\npause\nwait 6\nresume\nwait 0.02\nscreen\nquit\n", data);

        var started = output.Split("> screen")[1];
        var resumed = output.After("screen");
        foreach (var label in new[] { "EffectsCooldown", "ChestTimer" })
        {
            var atQuit = Seconds(first.After("screen"), label);
            // For example, a timer at 05:00 (300 s) at quit must read between 280 and 294 s at
            // start, which covers the sleep, the start-up wait and moving to the menu.
            Assert.InRange(Seconds(started, label), atQuit - 20, atQuit - 6);
            // Paused time must still count: the timers drop 6 to 7 s across the 6 s pause, leaving
            // room for the 0.02 s wait and mm:ss rounding.
            Assert.InRange(Seconds(started, label) - Seconds(resumed, label), 6, 7);
        }
    }

    [Fact]
    public void TimeAwayLongerThanTheTimersEndsThemAtZero()
    {
        var data = GameRun.NewData();
        GameRun.Run(GameRun.Consent + ToMenu + Chest + Spin + "quit\n", data);
        var saved = Profile(data);
        // Moving the last play time an hour back makes the time away longer than both timers.
        saved["LastPlayTime"] = DateTime.Now.AddHours(-1).Ticks;
        File.WriteAllText(Path.Combine(data, "ProfileData.json"), saved.ToJsonString());

        var output = GameRun.Run("wait 3\n" + ToMenu + "screen\n" + Chest + "pause\nwait 600\nresume\nwait 0.1\nscreen\nquit\n", data);

        var started = output.Split("> screen")[1];
        Assert.Contains("button ChestButton", started);
        Assert.DoesNotContain("ChestTimer", started);
        Assert.DoesNotContain("EffectsCooldown", started);
        Assert.Contains("[sound] ChestOpening", output);
        Assert.Contains("button ChestButton", output.After("screen"));
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void AnUnreadableSaveIsLoggedAndTheGameStartsFresh()
    {
        var data = GameRun.NewData();
        // The JSON stops inside an array, so it cannot be parsed.
        File.WriteAllText(Path.Combine(data, "ProfileData.json"), "{\"CountCoins\":40,\"Slots\":[");

        var output = GameRun.Run(GameRun.Consent + ToMenu + "screen\nquit\n", data);

        Assert.Contains("[error] ", output);
        Assert.Contains("SessionStart SoftAmount=0", output);
        Assert.Contains("Coins: <sprite=0> 0", output.After("screen"));
        // The save on disk is rewritten with zero coins, so the broken file does not survive the
        // run.
        Assert.Equal(0, (int)Profile(data)["CountCoins"]);
    }

    private static JsonNode Profile(string data) => JsonNode.Parse(File.ReadAllText(Path.Combine(data, "ProfileData.json")));

    private static string Untimed(JsonNode profile)
    {
        // The clone keeps the caller's node whole, since the same node is read again after this
        // comparison.
        var copy = (JsonObject)profile.DeepClone();
        copy.Remove("LastPlayTime");
        copy.Remove("CooldownTime");
        copy.Remove("LootboxCurrentTime");
        return copy.ToJsonString();
    }

    /// <summary>
    /// First throws when no line holds the label, which fails the test.
    /// </summary>
    private static string Line(string screen, string label) => screen.Split('\n').First(l => l.Contains("text " + label + ":")).Trim();

    private static int Seconds(string screen, string label)
    {
        // The text after the first ": " is read as minutes and seconds, so "04:30" gives 270.
        var time = TimeSpan.ParseExact(Line(screen, label).Split(": ")[1], @"mm\:ss", null);
        return (int)time.TotalSeconds;
    }
}
