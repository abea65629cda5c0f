using UnityEngine;

/// <summary>
/// Unity component with only empty lifecycle methods.
/// </summary>
public class PresenterPopupAsdFailed : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
