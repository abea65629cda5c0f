/*
 * Launches the example in its own process through GameRun and checks the printed log: the consent
 * flow with the default Germany table, no dialog or services with a US table, and the first
 * screen's music, session event and location.
 */
using System.Collections.Generic;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void EuPlayerConsentsAndTheGameBoots()
    {
        var output = GameRun.Run("wait 3\nscreen\nclick GDPRCanvas(Clone)/Dialog/PrivacyText\nclick GDPRCanvas(Clone)/Dialog/AcceptButton\nscreen\nclick GDPRCanvas(Clone)/Dialog/OkButton\nwait 3\nscreen\n");

        Assert.Contains("\"countryCode\":\"DE\"", output);
        // The text before the first click is the first screen's output, so the privacy text must
        // show before any click.
        Assert.Contains("text Dialog/PrivacyText: We use your data", output.Split("> click")[0]);
        // After starts at the last screen command, past the OK click and the wait, so the dialog
        // must be gone by then.
        Assert.DoesNotContain("OkButton", output.After("screen").Split("> click")[0]);
        Assert.Contains("[url] https://", output);
        Assert.Contains("button Dialog/OkButton", output.After("click GDPRCanvas(Clone)/Dialog/AcceptButton"));
        var passed = output.After("click GDPRCanvas(Clone)/Dialog/OkButton");
        Assert.Contains("[ad] metadata gdpr.consent=true", passed);
        Assert.Contains("[appsflyer] init", passed);
        Assert.Contains("[screen] GUICanvas/Characters(Clone)", passed);
    }

    [Fact]
    public void PlayerOutsideTheEuGoesOnWithoutDialogOrServices()
    {
        // This temporary table replaces the Germany one, because Run applies the env entries after
        // setting its default.
        var table = GameRun.WriteTable("United States", "US");

        var output = GameRun.Run("wait 5\nscreen\n", env: new Dictionary<string, string> { ["COUNTRY_TABLE"] = table });

        Assert.DoesNotContain("GDPRCanvas", output);
        Assert.Contains("[ad] metadata gdpr.consent=false", output);
        Assert.DoesNotContain("[appsflyer] init", output);
        Assert.Contains("[screen] GUICanvas/Characters(Clone)", output);
    }

    [Fact]
    public void GameBootsWithMusicSessionAndFirstLocation()
    {
        var output = GameRun.Run(GameRun.Consent + "screen\n");

        Assert.Contains("[music] Ingame", output);
        Assert.Contains("[analytics] SessionStart SoftAmount=0", output);
        Assert.Contains("[screen] GUICanvas/Characters(Clone)", output);
        Assert.Contains("text Scroll/Content/CharacterSkinUI(Clone)/Name: Hipster", output);
        Assert.Contains("sprite Backgrounds/MountainFront(Clone): x 0.0", output);
        Assert.DoesNotContain("VolcanoFront", output);
    }
}
