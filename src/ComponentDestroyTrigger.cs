/*
 * Component whose Start and Update methods are empty, so it does no work.
 */
using UnityEngine;

public class ComponentDestroyTrigger : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
