/*
 * Drives a consent popup as a lazily created singleton instantiated from a Resources prefab. Init
 * asks GeoCountry for the country when no consent choice is stored, and the answer sets
 * Settings.InEU. Show then displays the popup when forced, or when a choice is still needed inside
 * the EU; otherwise it runs the callback at once. Accept flips the stored consent, and OK runs the
 * queued callbacks and destroys the canvas, after which OnDestroy resets the static state.
 */
using UnityEngine;

namespace NORBENIA.GDPR
{
public class GDPRCanvas : MonoBehaviour {
	private static GDPRCanvas _instance;
	public static GDPRCanvas instance {
		get {
			// The instance is created hidden; Show is what activates it.
			if (_instance == null)
			{
				GameObject canvasObject = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("GDPRCanvas"));
				_instance = canvasObject.GetComponent<GDPRCanvas>();
			    canvasObject.SetActive(false);
            }

			return _instance;
		}
	}

	public GameObject imageAccept;
	public GameObject btnOkEnable;

	/// <summary>
	/// These are static, so they outlive a destroyed canvas, which is why OnDestroy resets them.
	/// </summary>
	private static bool isShow;
    private static bool needShow;
    private static System.Action actionAfterClose;
    public string href = string.Empty;

    public void Init()
    {
        if (Settings.ConsentIsSelect == false)
        {
            needShow = true;
            GeoCountry.Load(InitCallback);
        }
        else
        {
            needShow = false;
        }
    }

    private void InitCallback(GeoData data)
    {
        if (data == null)
        {
            return;
        }

        // InEU changes only on a successful lookup; on failure Settings keeps its earlier value.
        Settings.InEU = Settings.Check(data.countryCode);
    }

    public void Show(bool force, System.Action calback)
    {
        if (isShow)
        {
            // While the popup is open, later callers are chained and all of them run together when
            // it closes.
            actionAfterClose += calback;
            return;
        }

        actionAfterClose = calback;

        // && binds tighter than ||, so force alone is enough to show the popup.
        if (force || needShow && Settings.InEU)
        {
            isShow = true;
            gameObject.SetActive(true);

            bool consent = Settings.Consent;
            imageAccept.SetActive(consent);
            btnOkEnable.SetActive(consent);
        }
        else
        {
            // This path also destroys the canvas, even though it was never shown.
            NextAction();
        }
    }

	public void ClickBtnAccept()
	{
		Settings.ConsentIsSelect = true;
		// Each press toggles consent, and the OK button is visible only while consent is on.
		bool consent = !Settings.Consent;
		Settings.Consent = consent;

		imageAccept.SetActive(consent);
		btnOkEnable.SetActive(consent);
	}

	public void ClickBtnOk()
	{
        NextAction();
    }

    private void NextAction()
    {
        isShow = false;

        if (actionAfterClose != null)
            actionAfterClose();

        // Cleared after invoking so that a later Show starts a fresh chain.
        actionAfterClose = null;

        Destroy(gameObject);
    }

	public void OpenHref()
	{
		Application.OpenURL(href);
	}

    public void OnDestroy()
    {
        isShow = false;
        actionAfterClose = null;
        _instance = null;
        // StaticCoroutine is also what GeoCountry uses to run its web request.
        StaticCoroutine.Clear();
    }
}
}
