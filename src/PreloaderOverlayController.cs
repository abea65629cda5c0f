/*
 * On start, instantiates the PreloaderOverlay prefab from Resources under the GUICanvas object.
 * For the Ingame scene type it also plays the overlay's PreloaderFade animation and destroys the
 * overlay after a timer as long as that clip. For Preloader scenes the overlay is left in place.
 */
using UnityEngine;

public class PreloaderOverlayController : MonoBehaviour
{
    public enum SceneType
    {
        Preloader,
        Ingame
    }

    [SerializeField] private SceneType sceneType;
    /// <summary>
    /// Holds the most recent instance, which OnAnimationComplete destroys.
    /// </summary>
    private GameObject preloaderOverlay;

    private void Start()
    {
        bool isFade = sceneType == SceneType.Ingame;
        DisplayPreloaderOverlay(isFade);
    }

    public void DisplayPreloaderOverlay(bool fade = false)
    {
        var preloaderOverlayGO = Resources.Load<GameObject>("Overlays/PreloaderOverlay");

        var gui = GameObject.Find("GUICanvas");
        preloaderOverlay = Instantiate(preloaderOverlayGO, gui.transform);

        if (fade)
        {
            var animation = preloaderOverlay.GetComponent<Animation>();
            var clip = animation.GetClip("PreloaderFade");
            // The timer is started before Play, and its length matches the clip, so the destroy
            // follows the end of the fade.
            CoroutineBuilder.New
                .WaitForSeconds(clip.length)
                .DO(OnAnimationComplete);
            animation.Play();
        }
    }

    public void OnAnimationComplete()
    {
        Destroy(preloaderOverlay);
    }
}
