/*
 * A collectible coin that hangs weightless until the current car's x comes within 18 units of its
 * own, then gets gravity and falls. Hitting an object tagged "spinnycar-platform" stops its
 * gravity and turns its collider into a trigger, and Update then zeroes its motion each frame.
 * Reset restores the solid, weightless state and picks a sprite by value. OnCollect hides the
 * coin, plays its effects and deactivates it a second later.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class Coin : MonoBehaviour {
	public SpriteRenderer m_coinSprite;
	public Sprite[] m_sprites;
	public ParticleSystem[] m_fx;
	
	public int CurrencyValue {
		get;
		private set;
	}
	
	public Collider2D MyCollider2D {
		get;
		private set;
	}
	
	public Rigidbody2D MyRigidbody2D {
		get;
		private set;
	}

	void Awake() {
		MyCollider2D = GetComponent<Collider2D>();
		MyRigidbody2D = GetComponent<Rigidbody2D>();
	}

	// Use this for initialization
	void Start () {
		Reset(1);
	}
	
	void Update() {
		if (MyCollider2D.enabled && MyCollider2D.isTrigger) {
			MyRigidbody2D.velocity = Vector2.zero;
			MyRigidbody2D.angularVelocity = 0;
		} else if (MyCollider2D.enabled && !MyCollider2D.isTrigger && MyRigidbody2D.gravityScale == 0f) {
			if (SpinnyCar.Instance.CurrentCar.transform.position.x >= gameObject.transform.position.x - 18f) {
				MyRigidbody2D.gravityScale = 1f;
			}
		}
	}
	
	public void Reset(int value) {
		gameObject.SetActive(true);
		CurrencyValue = value;
		
		// The value must run from 1 to m_sprites.Length: 1 picks m_sprites[0], and 0 or below goes
		// out of range.
		m_coinSprite.sprite = m_sprites[value-1];
		MyCollider2D.isTrigger = false;
		MyRigidbody2D.gravityScale = 0;
		MyCollider2D.enabled = true;
		m_coinSprite.enabled = true;
	}
	
	void OnCollisionEnter2D(Collision2D col) {
		if (col.gameObject.tag == "spinnycar-platform") {
			MyRigidbody2D.gravityScale = 0;
			MyCollider2D.isTrigger = true;
		}
	}
	
	public void OnCollect() {
		MyCollider2D.enabled = false;
		m_coinSprite.enabled = false;
		foreach (ParticleSystem fx in m_fx) {
			fx.Play();
		}

		LeanTween.delayedCall(1f, (obj) => {
			// A Reset within that second re-enables the collider, so this check keeps a reused
			// coin active.
			if (!MyCollider2D.enabled) {
				gameObject.SetActive(false);
			}
		});
	}
}
