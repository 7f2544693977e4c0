/*
 * Pushes the attached Rigidbody2D with a fixed force and torque every time this object is enabled,
 * using the body cached in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class AddForceOnEnable : MonoBehaviour
{
    public Vector2 m_force;
    public float m_torque;

    public Rigidbody2D MyRigidbody2D { get; private set; }

    private void Awake()
    {
        MyRigidbody2D = GetComponent<Rigidbody2D>();
    }

    private void OnEnable()
    {
        MyRigidbody2D.AddForce(m_force);
        MyRigidbody2D.AddTorque(m_torque);
    }
}
