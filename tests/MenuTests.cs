/*
 * Plays scripted menu sessions through GameRun after the consent steps, then checks the printed
 * screens and events for the main menu, chest, prize wheel, character list, settings and popups.
 * Play puts GameRun.Consent in front of each script and, when given an ads result, passes it as
 * UNITY_ADS_RESULT, which GameRun otherwise removes. Screen cuts out the output of one numbered
 * screen command, so each assert is tied to a point in the script. The path constants and the
 * click-and-wait snippets are joined into those scripts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests
{
    private const string C = "GUICanvas/Characters(Clone)/";
    private const string M = "GUICanvas/MainMenu(Clone)/";
    private const string F = "GUICanvas/Fortune(Clone)/";
    private const string S = "GUICanvas/Settings(Clone)/";
    /// <summary>
    /// Each snippet waits a second after its click before the next command runs.
    /// </summary>
    private const string Home = "click " + C + "HomeButton\nwait 1\n";
    private const string Chest = "click " + M + "ChestButton\nwait 1\n";
    private const string Wheel = "click " + M + "FortuneButton\nwait 1\n";
    /// <summary>
    /// Both spin snippets end with a screen command, so each spin adds one section to the count
    /// that Screen uses.
    /// </summary>
    private const string Spin = "click " + F + "Buttons/SpinButton\nwait 4\nscreen\n";
    private const string FreeSpin = "click " + F + "Buttons/FreeSpinButton\nwait 4\nscreen\n";
    /// <summary>
    /// Colours as printed on slot stroke lines, compared against the BigStroke entries.
    /// </summary>
    private const string Default = "RGBA(0.550, 0.350, 0.850, 1.000)";
    private const string Positive = "RGBA(0.300, 0.800, 0.300, 1.000)";
    private const string Negative = "RGBA(0.900, 0.300, 0.300, 1.000)";

    /// <summary>
    /// Parts are checked in order, so the first missing part fails the test.
    /// </summary>
    private static void Has(string text, params string[] parts)
    {
        foreach (var part in parts)
        {
            Assert.Contains(part, text);
        }
    }

    /// <summary>
    /// Parts are checked in order, so the first part that is present fails the test.
    /// </summary>
    private static void Lacks(string text, params string[] parts)
    {
        foreach (var part in parts)
        {
            Assert.DoesNotContain(part, text);
        }
    }

    /// <summary>
    /// A null ads value leaves env null, so UNITY_ADS_RESULT stays removed, and data lets a later
    /// run reuse the same save folder.
    /// </summary>
    private static string Play(string commands, string ads = null, string data = null) =>
        GameRun.Run(GameRun.Consent + commands, data, ads == null ? null : new Dictionary<string, string> { ["UNITY_ADS_RESULT"] = ads });

    /// <summary>
    /// What the n-th screen command printed (from 0).
    /// </summary>
    private static string Screen(string output, int n)
    {
        // Starting at -1 makes the first search begin at 0, and each pass starts just after the
        // previous hit: n=2 takes three passes and lands on the third screen command.
        var at = -1;
        for (var i = 0; i <= n; i++)
        {
            at = output.IndexOf("> screen\n", at + 1, StringComparison.Ordinal);
        }
        // The section ends at the next echoed command ("\n> ") or at the end of the output, and it
        // includes its own "> screen" line.
        var end = output.IndexOf("\n> ", at + 1, StringComparison.Ordinal);
        return output.Substring(at, (end < 0 ? output.Length : end) - at);
    }

    [Fact]
    public void MainMenuShowsScoresCoinsAndCooldownAndAnAdOpensTheChest()
    {
        // Screen 0 follows the free spin, 1 the wheel's closing (main menu), 2 the chest, and 3
        // the 60 s wait.
        var output = Play("click " + C + "ContinueArea/PlayButton\nwait 20\n" + FreeSpin + "click " + F + "CloseButton\nwait 1\nscreen\n" + Chest + "screen\nwait 60\nscreen\n");

        var menu = Screen(output, 1);
        // After this single run, best and last score must show the same nonzero value; [1-9] rules
        // out 0.
        var score = Regex.Match(menu, @"BestScore: ([1-9]\d*)\n").Groups[1].Value;
        Has(menu, "LastScore: " + score + "\n", "Coins: <sprite=0> 0", "button ChestButton");
        // Accepts 00:25 to 00:29, leaving slack for the seconds the script spends after the spin.
        Assert.Matches(@"EffectsCooldown: 00:2[5-9]", menu);
        Has(output.After("click " + M + "ChestButton"), "[ad] show freechest -> Finished", "[sound] ChestOpening");
        // Coins rise from 0 to 50 with the chest ad and the chest timer starts. By screen 3, after
        // 60 s, the button is back and both timers are gone.
        Has(Screen(output, 2), "Coins: <sprite=0> 50", "ChestTimer: 00:59");
        Lacks(Screen(output, 2), "ChestButton");
        Has(Screen(output, 3), "button ChestButton");
        Lacks(Screen(output, 3), "ChestTimer", "EffectsCooldown");
    }

    [Fact]
    public void PrizeWheelSpinsForCoinsThenForAnAdAndAppliesTheSlot()
    {
        // Screen 0 is the wheel before spinning, 1 and 2 follow the two paid spins, and 3 follows
        // the free one.
        var output = Play(Home + Chest + Wheel + "screen\n" + Spin + Spin + FreeSpin);

        Has(Screen(output, 0), "Cost: <sprite=0>20");
        // Worked numbers: the chest's 50 coins minus the 20 cost leave 30, and the next spin then
        // costs 30.
        Has(output.Split("> click " + F + "Buttons/SpinButton")[1], "[log] Apply EffectSlowMotion", "Coins: 30", "Cost: <sprite=0>30", "BonusDuration: 00:29",
            "Slot1/BigStroke: " + Positive, "Slot1/Content: EffectResourceMultiply");
        // The second paid spin costs the remaining 30, leaving 0, so only the free spin button
        // shows and no cost is printed.
        Has(Screen(output, 2), "Coins: 0", "button Buttons/FreeSpinButton");
        Lacks(Screen(output, 2), "SpinButton/Cost");
        var free = output.After("click " + F + "Buttons/FreeSpinButton");
        // InRange from 0 needs the ad line present and printed before SpinActivate, so the free
        // spin follows the finished ad.
        Assert.InRange(free.IndexOf("[ad] show spin -> Finished"), 0, free.IndexOf("SpinActivate IsFree=True"));
        Has(free, "CoinMultiplier: X2", "Slot0/BigStroke: " + Negative);
    }

    [Fact]
    public void SlotsChangeByTheirRulesAndTheWheelResetsWhenTheCooldownRunsOut()
    {
        // Six free spins give screens 0 to 5, the 85 s wait gives screen 6, and reopening the
        // wheel after the chest gives screen 7.
        var output = Play(Home + Wheel + string.Concat(Enumerable.Repeat(FreeSpin, 6)) + "wait 85\nscreen\nclick " + F + "CloseButton\nwait 1\n" + Chest + Wheel + "screen\n");

        // The cooldown rises by 26 s twice (00:29, 00:55, 01:21), falls by 14 s twice (01:07,
        // 00:53), then rises by 26 s again (01:19).
        string[] cooldown = { "00:29", "00:55", "01:21", "01:07", "00:53", "01:19" };
        string[] multiplier = { "X1", "X1", "X2", "X2", "X2", "X3" };
        for (var i = 0; i < 6; i++)
        {
            // The trailing newline makes the multiplier match the whole value on its line.
            Has(Screen(output, i), "BonusDuration: " + cooldown[i], "CoinMultiplier: " + multiplier[i] + "\n");
        }
        Has(Screen(output, 1), "Slot0/Content: EffectResourceMultiply", "Slot0/BigStroke: " + Positive);
        for (var i = 2; i < 5; i++)
        {
            Has(Screen(output, i), "Slot0/Content: EffectReduceEffectDuration", "Slot0/BigStroke: " + Negative, "Slot4/Content: EffectResourceMultiply");
        }
        Has(Screen(output, 5), "Slot4/Content: EffectReduceEffectDuration", "Slot4/BigStroke: " + Negative);
        // After the cooldown runs out, every value is back to 00:00 and X1, and the slots show
        // their starting layout with default strokes.
        Has(Screen(output, 6), "BonusDuration: 00:00", "CoinMultiplier: X1", "Slot0/BigStroke: " + Default, "Slot0/Content: EffectShield", "Slot1/Content: EffectSlowMotion", "Slot4/Content: EffectResourceMultiply");
        Lacks(Screen(output, 6), Positive, Negative);
        // After the reset the paid spin costs 20 again.
        Has(Screen(output, 7), "Cost: <sprite=0>20");
    }

    [Fact]
    public void CharactersAreListedChosenBoughtAndWorn()
    {
        // Screen 0 is the list, 1 the unowned #3, 2 pick #1, 3 after buying #2, 4 the run, and 5
        // the run started after picking #7 without buying.
        var output = Play("screen\nclick " + C + "Scroll/Content/#3\nwait 1\nclick " + C + "BuyButtons/SoftButton\nwait 1\nscreen\n" + Home + Chest + "click " + M + "CharactersButton\nwait 1\n" +
            "click " + C + "Scroll/Content/#1\nwait 1\nscreen\nclick " + C + "Scroll/Content/#2\nwait 1\nclick " + C + "BuyButtons/SoftButton\nwait 1\nscreen\nclick " + C + "ContinueArea/PlayButton\nwait 1\nscreen\n" +
            "wait 10\nclick " + F + "HomeButton\nwait 1\nclick " + M + "CharactersButton\nwait 1\nclick " + C + "Scroll/Content/#7\nwait 1\n" + Home + "click " + M + "PlayButton\nwait 0.5\nscreen\n");

        // The list prints twelve character entries.
        Assert.Equal(12, Regex.Matches(Screen(output, 0), @"CharacterSkinUI\(Clone\)/Name: ").Count);
        Has(Screen(output, 1), "skeleton PlayerSkinIngame: PirateSkeleton", "SoftButton/Label: <sprite=0>75", "HardButton/Label: $ 2");
        // With no coins, the soft buy of #3 unlocks nothing and the continue area stays hidden.
        Lacks(Screen(output, 1), "ContinueArea");
        Lacks(output, "CharacterName=Pirate");
        Has(Screen(output, 2), "skeleton PlayerSkinIngame: TvManSkeleton", "AdPieces/Label: 1/3");
        Has(output.After("click " + C + "BuyButtons/SoftButton"), "[analytics] CharacterUnlock CharacterName=Discoman UnlockCurrency=Soft", "[sound] CharacterPurchase");
        // The soft purchase leaves Bank at 0, and the owned pick shows the play button again.
        Has(Screen(output, 3), "Bank: 0", "button ContinueArea/PlayButton");
        Has(Screen(output, 4), "skeleton Player: DiscomanSkeleton");
        // Picking #7 without buying leaves Discoman worn in the next run.
        Has(Screen(output, 5), "skeleton Player: DiscomanSkeleton");
    }

    [Fact]
    public void EnoughWatchedVideosUnlockTvManOnce()
    {
        var tvMan = "click " + C + "Scroll/Content/#1\nwait 1\nscreen\n";
        // Two free-spin ads give 2/3 on screen 2, the first chest ad completes the count and
        // unlocks TvMan, and the chest reopened after 60 s is a fourth video that must not unlock
        // again.
        var output = Play(Home + Wheel + FreeSpin + FreeSpin + "click " + F + "CharactersButton\nwait 1\n" + tvMan + Home + Chest + "click " + M + "CharactersButton\nwait 1\n" + tvMan + Home + "wait 60\n" + Chest);

        Has(Screen(output, 2), "AdPieces/Label: 2/3", "button BuyButtons/SoftButton");
        // chest[0] runs up to the first chest click, and chest[1] runs from there to the second.
        var chest = output.Split("> click " + M + "ChestButton");
        Lacks(chest[0], "CharacterUnlock");
        Has(chest[1], "[analytics] CharacterUnlock CharacterName=TvMan UnlockCurrency=Ad", "button ContinueArea/PlayButton");
        Assert.Equal(4, Regex.Matches(output, "analytics. VideoWatched").Count);
        Assert.Single(Regex.Matches(output, "analytics. CharacterUnlock"));
    }

    [Fact]
    public void SettingsSetTheLanguageAndMuteSoundAndMusic()
    {
        // Both runs share this save folder, so the second run starts with the language chosen in
        // the first.
        var data = GameRun.NewData();
        var settings = Home + "click " + M + "SettingsButton\nwait 1\n";
        var output = Play(settings + "toggle " + S + "Languages/German\nwait 1\nscreen\ntoggle " + S + "SoundToggle\nwait 1\nclick " + S + "RestoreButton\nwait 1\n" +
            "toggle " + S + "SoundToggle\nwait 1\nclick " + S + "CreditsButton\nwait 1\ntoggle " + S + "MusicToggle\nwait 1\ntoggle " + S + "MusicToggle\nwait 1\ntoggle " + S + "MusicToggle\nquit\n", data: data);
        var again = Play(settings + "screen\n", data: data);

        Has(Screen(output, 0), "toggle Languages/German: on", "toggle Languages/English: off");
        Has(output, "[analytics] SoundMuted");
        // Sound was muted before Restore, so no sound line may print before the next toggle.
        Lacks(output.After("click " + S + "RestoreButton").Split("> toggle")[0], "[sound]");
        Has(output.After("click " + S + "CreditsButton"), "[sound] ButtonV1", "[analytics] MusicMuted");
        // Of the three music toggles after Credits, only one may print the Ingame track.
        Assert.Single(Regex.Matches(output.After("click " + S + "CreditsButton"), @"\[music\] Ingame"));
        Has(again.After("screen"), "toggle Languages/German: on", "toggle Languages/English: off");
    }

    [Fact]
    public void ScreensReplaceEachOtherWithButtonSoundsAndTheMenuFilter()
    {
        // Every ad fails here. Screens: 0 the menu, 1 settings, 2 the menu again, 3 the failed
        // chest popup over the menu, 4 after closing it, and 5 the game.
        var output = Play(Home + "screen\nclick " + M + "SettingsButton\nwait 1\nscreen\nclick " + S + "CloseButton\nwait 1\nscreen\n" + Chest + "screen\n" +
            "click GUICanvas/AdsFailed(Clone)/CloseButton\nwait 1\nscreen\nclick " + M + "PlayButton\nwait 1\nscreen\nwait 20\n", "Failed");

        Has(output.After("click " + C + "HomeButton"), "[sound] ButtonV1");
        Has(output.After("click " + S + "CloseButton"), "[sound] ButtonV1");
        // Screen i must show shown[i] and lack hidden[i]; AdsFailed is required to be gone only
        // from screen 4.
        string[] shown = { "MainMenu", "Settings", "MainMenu", "MainMenu", "MainMenu", "Game" };
        string[] hidden = { "Characters", "MainMenu", "Settings", "Settings", "AdsFailed", "MainMenu" };
        for (var i = 0; i < 6; i++)
        {
            Has(Screen(output, i), "[screen] GUICanvas/" + shown[i] + "(Clone)");
            Lacks(Screen(output, i), hidden[i] + "(Clone)");
        }
        // Both panels must be present on screen 3, with MainMenu printed before AdsFailed.
        Assert.InRange(Screen(output, 3).IndexOf("MainMenu(Clone)"), 0, Screen(output, 3).IndexOf("AdsFailed(Clone)"));
        var game = output.After("click " + M + "PlayButton");
        // After Play, the default snapshot must print before the lowpass one, and it must not
        // appear before Play.
        Assert.InRange(game.IndexOf("[sound] snapshot SnapshotDefault"), 0, game.IndexOf("[sound] snapshot SnapshotLowpass"));
        Lacks(output.Split("> click " + M + "PlayButton")[0], "SnapshotDefault");
    }

    [Fact]
    public void PanelsBeneathAClosedPopupAreTheOnesTheNextScreenReplaces()
    {
        // Screen 0 shows the failed-ad popup over the wheel; screen 1 follows its closing and the
        // switch to Characters.
        var output = Play(Home + Wheel + FreeSpin + "click GUICanvas/AdsFailed(Clone)/CloseButton\nwait 1\nclick " + F + "CharactersButton\nwait 1\nscreen\n", "Failed");

        Assert.InRange(Screen(output, 0).IndexOf("Fortune(Clone)"), 0, Screen(output, 0).IndexOf("AdsFailed(Clone)"));
        Has(Screen(output, 1), "[screen] GUICanvas/Characters(Clone)");
        Lacks(Screen(output, 1), "Fortune(Clone)", "AdsFailed(Clone)");
    }

    [Fact]
    public void FailedOrOfflineAdsOpenTheirPopupAndGiveNoReward()
    {
        // Two separate runs: a failed chest ad and an offline free spin.
        var failed = Play(Home + Chest + "screen\n", "Failed");
        var offline = Play(Home + Wheel + FreeSpin, "NoNetwork");

        Has(failed, "[ad] show freechest -> Failed", "[analytics] VideoFailed Placement=freechest");
        Has(Screen(failed, 0), "[screen] GUICanvas/AdsFailed(Clone)", "Coins: <sprite=0> 0", "button ChestButton");
        Lacks(failed, "ChestOpening", "VideoWatched");
        // Offline, no ad is shown, so the bonus countdown stays at 00:00 and no spin is activated.
        Has(Screen(offline, 0), "[screen] GUICanvas/NoInternetConnection(Clone)", "BonusDuration: 00:00");
        Lacks(offline, "[ad] show", "VideoFailed", "VideoWatched", "SpinActivate");
    }
}
