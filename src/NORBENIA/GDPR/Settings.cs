using System;
using UnityEngine;

namespace NORBENIA.GDPR
{

public static class Settings
{
    private const string ConsentKey = "GDPR_SETTINGS_CONSENT";
    private const string ConsentIsSelectKey = "GDPR_SETTINGS_FIRST";
    private const string InEUKey = "GDPR_SETTINGS_EU";

    private static readonly string[] GdprCountries =
    {
        "AT", "BE", "BG", "HR", "CY", "CZ", "DK", "EE", "FI", "FR", "DE", "GR", "HU", "IE",
        "IT", "LV", "LT", "LU", "MT", "NL", "PL", "PT", "RO", "SK", "SI", "ES", "SE",
        "IS", "LI", "NO"
    };

    public static bool Consent
    {
        get { return PlayerPrefs.GetInt(ConsentKey, 0) == 1; }
        set { PlayerPrefs.SetInt(ConsentKey, value ? 1 : 0); }
    }

    public static bool ConsentIsSelect
    {
        get { return PlayerPrefs.GetInt(ConsentIsSelectKey, 0) == 1; }
        set { PlayerPrefs.SetInt(ConsentIsSelectKey, value ? 1 : 0); }
    }

    public static bool InEU
    {
        get { return PlayerPrefs.GetInt(InEUKey, 0) == 1; }
        set { PlayerPrefs.SetInt(InEUKey, value ? 1 : 0); }
    }

    public static bool Check(string countryCode)
    {
        return Array.IndexOf(GdprCountries, countryCode) >= 0;
    }
}
}
