/*
 * Shows the GDPR consent screen before the game scene loads. Start can wipe the stored consent
 * keys, then a coroutine initialises the canvas, waits two seconds and shows it. Once the player
 * passes the screen, the consent value decides whether the services prefab is created and is
 * passed to Unity Ads as metadata, and then the Game scene loads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using NORBENIA.GDPR;

public class PreloaderController : MonoBehaviour
{
    [SerializeField] private bool forceGDPRScreen;
    [SerializeField] private bool clearGDPRState;
    [SerializeField] private GameObject servicesRoot;

    private void Start()
    {
        if (clearGDPRState)
        {
            ClearGDPRInfo();
        }

        StartCoroutine(GdprCheckRoutine());
    }

    private void ClearGDPRInfo()
    {
        PlayerPrefs.DeleteKey("GDPR_SETTINGS_CONSENT");
        PlayerPrefs.DeleteKey("GDPR_SETTINGS_EU");
        PlayerPrefs.DeleteKey("GDPR_SETTINGS_FIRST");
    }

    private IEnumerator GdprCheckRoutine()
    {
        GDPRCanvas.instance.Init();

        yield return new WaitForSeconds(2f);

        GDPRCanvas.instance.Show(forceGDPRScreen, OnGDPRScreenPassed);
    }

    private void OnGDPRScreenPassed()
    {
        Debug.Log("Passed");

        bool userConsent = Settings.Consent;

        if (userConsent)
        {
            GameObject services = Instantiate(servicesRoot);
            // Kept across scene loads so the services survive the switch to the Game scene.
            DontDestroyOnLoad(services);
        }

        MetaData gdprMetaData = new MetaData("gdpr");
        // bool.ToString gives "True" or "False", which is lowered to "true" or "false".
        gdprMetaData.Set("consent", userConsent.ToString().ToLower());
        Advertisement.SetMetaData(gdprMetaData);

        SceneManager.LoadScene("Game");
    }
}
