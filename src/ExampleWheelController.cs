/*
 * Spins a Rigidbody about its local x axis with the arrow keys and feeds the resulting spin,
 * scaled and clamped, to a material's _MotionAmount value; it also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ExampleWheelController : MonoBehaviour
{
    public float acceleration = 0;

    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.maxAngularVelocity = 100;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0, 0), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0, 0), ForceMode.Acceleration);
        }

        // Example: angular velocity x of -40 gives 0.4, which the clamp below cuts to 0.25.
        float angularVelocity = -m_Rigidbody.angularVelocity.x / 100;

        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(angularVelocity, -0.25f, 0.25f));
        }
    }

    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
}
