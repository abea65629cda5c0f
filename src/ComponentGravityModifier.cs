/*
 * On each physics step, copies the shared GlobalGravityScale onto this Rigidbody2D and divides its
 * starting mass by that scale raised to MassReducePower.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class ComponentGravityModifier : MonoBehaviour
{
    public static float GlobalGravityScale = 1;

    public static float MassReducePower;

    private float originalMass;
    private Rigidbody2D m_rb;

    private void Start()
    {
        m_rb = GetComponent<Rigidbody2D>();
        originalMass = m_rb.mass;
    }

    private void FixedUpdate()
    {
        m_rb.gravityScale = GlobalGravityScale;
        // Example: scale 2 and power 1 turn mass 4 into 2. MassReducePower defaults to 0, which
        // leaves the mass unchanged.
        m_rb.mass = originalMass / (Mathf.Pow(GlobalGravityScale, MassReducePower));
    }
}
