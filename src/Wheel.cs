/*
 * Tracks the platform-tagged colliders the wheel touches in order to report IsGrounded. Contacts
 * are added on collision enter and removed on exit. Each physics step also prunes any collider no
 * longer touching the wheel's circle collider.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(CircleCollider2D))]
public class Wheel : MonoBehaviour
{
	List<Collider2D> m_colliders = new List<Collider2D>();

	public Rigidbody2D MyRigidbody2D { get; private set; }
	public CircleCollider2D MyCircleCollider2D { get; private set; }

	public bool IsGrounded
	{
		get
		{
			return m_colliders.Count > 0;
		}
	}

	void Awake()
	{
		MyCircleCollider2D = GetComponent<CircleCollider2D>();
		MyRigidbody2D = GetComponent<Rigidbody2D>();
	}

	/// <summary>
	/// Clears all contacts, so the wheel reports not grounded until the next platform collision.
	/// </summary>
	public void Reset()
	{
		m_colliders.Clear();
	}

	void FixedUpdate()
	{
		m_colliders.RemoveAll(col => 
			{
				return !col.IsTouching(MyCircleCollider2D);
			});
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag.Equals("spinnycar-platform"))
		{
			// Keeps each collider only once, so a single exit removes it fully.
			if (!m_colliders.Contains(col.collider))
			{
				m_colliders.Add(col.collider);
			}
		}
	}

	void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag.Equals("spinnycar-platform"))
		{
			if (m_colliders.Contains(col.collider))
			{
				m_colliders.Remove(col.collider);
			}
		}
	}
}
