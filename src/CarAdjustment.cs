/*
 * Lays out a car from a CarAdjustmentSettings record: wheel spacing and height, suspension, body
 * scale, walls, the gap floor and poles, and wheel scale. Presets are child objects with their own
 * settings and skins; choosing one shows only that preset and copies its settings in. Reset then
 * applies the settings, moving the wheel transforms directly in edit mode or when no Car is
 * attached, and otherwise rewriting the Car's wheel-joint anchors, suspension and distance joints.
 * In the editor, Update calls Reset every frame so edits show live.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class CarAdjustmentSettings
{
	public Vector3 m_bodyScale = Vector3.one;
	public float m_gapOffsetX;
	public float m_gapWidth = 1.0f;
	public float m_poleLeftHeight = 0.1f;
	public float m_poleRightHeight = 0.1f;
	public float m_wheelbase = 1f;
	public float m_frontWheelY;
	public float m_rearWheelY;
	public float m_frontDampingRatio = 0.8f;
	public float m_frontFrequency = 4.5f;
	public float m_rearDampingRatio = 0.8f;
	public float m_rearFrequency = 5f;
	public float m_frontWheelMaxDistance = 0.1f;
	public float m_rearWheelMaxDistance = 0.1f;
	public float m_frontWheelScale = 1f;
	public float m_rearWheelScale = 1f;

	/// <summary>
	/// Every field is a float or a Vector3 struct, so the memberwise copy shares no state with the
	/// preset it came from.
	/// </summary>
	public CarAdjustmentSettings Clone()
	{
		return (CarAdjustmentSettings) MemberwiseClone();
	}
}

[ExecuteInEditMode]
public class CarAdjustment : MonoBehaviour
{
	/// <summary>
	/// Wheel scale multipliers apply on top of this, e.g. m_frontWheelScale 1.2 gives a local scale
	/// of 2.64.
	/// </summary>
	const float BaseWheelScale = 2.2f;

	public bool m_updateImmediately;
	public CarAdjustmentSettings m_settings;

	public GameObject m_body;
	public GameObject m_walls;
	public GameObject m_scaleBottom;
	public GameObject m_poleLeft;
	public GameObject m_poleRight;
	public GameObject m_wheelLeft;
	public GameObject m_wheelRight;

	public CarAdjustmentPreset[] m_carPresets;
	/// <summary>
	/// -1 means no preset: every preset object is hidden, and the body's own sprite is shown.
	/// </summary>
	public int m_activePreset = -1;

	void Start()
	{
	}

	/// <summary>
	/// In play mode every preset other than the chosen one is destroyed, not just hidden. A
	/// non-negative index also applies the active car's skin to the chosen preset and replaces
	/// m_settings with a copy of its settings.
	/// </summary>
	public void SetActivePreset(int index)
	{
		for (int i = 0; i < m_carPresets.Length; i++) {
			m_carPresets[i].gameObject.SetActive(index == i);

			if (Application.isPlaying && index != i) {
				Destroy(m_carPresets[i].gameObject);
			}
		}
		if (index >= 0)
			m_carPresets[index].ApplySkin(OG.Datastore.GameDb.activeCar);

        m_activePreset = index;

		if (index >= 0) {
			m_settings = m_carPresets[index].m_settings.Clone();
		}

		m_body.GetComponentInChildren<SpriteRenderer>().enabled = (index < 0);
	}

	public void SetActivePreset(string name)
	{
		for (int i = 0; i < m_carPresets.Length; i++) {
			// The first preset whose object name equals the given name or is a prefix of it wins.
			// For example, "truck_red" selects a preset named "truck".
			if (name == m_carPresets[i].gameObject.name || name.StartsWith(m_carPresets[i].gameObject.name)) {
				SetActivePreset(i);
				return;
			}
		}

		SetActivePreset(-1);
	}

	/// <summary>
	/// Uses the same prefix match as SetActivePreset, then asks that preset for a skin by the full
	/// name; null if either lookup fails.
	/// </summary>
	public CarSkin GetCarSkin(string name)
	{
		for (int i = 0; i < m_carPresets.Length; i++) {
			if (name == m_carPresets[i].gameObject.name || name.StartsWith(m_carPresets[i].gameObject.name)) {
				return m_carPresets[i].GetSkin(name);
			}
		}

		return null;		
	}

	public void Reset()
	{
		// Nothing is laid out unless every part reference is assigned.
		if (m_body == null || m_walls == null || m_scaleBottom == null
			|| m_poleLeft == null || m_poleRight == null || m_wheelLeft == null || m_wheelRight == null)
				return;

		SetActivePreset(m_activePreset);

		// Without a running Car, the wheel objects are moved directly. With wheelbase 1 and
		// rearWheelY -0.2, the rear wheel goes to (-0.5, -0.2).
		if (Application.isEditor && !Application.isPlaying || GetComponent<Car>() == null) {
			m_wheelLeft.transform.localPosition = Vector3.left * m_settings.m_wheelbase / 2f;
			m_wheelLeft.transform.localPosition += Vector3.up * m_settings.m_rearWheelY;

			m_wheelRight.transform.localPosition = Vector3.right * m_settings.m_wheelbase / 2f;
			m_wheelRight.transform.localPosition += Vector3.up * m_settings.m_frontWheelY;
		}
		else {
			// Anchor and suspension are copied, edited and assigned back because they are structs;
			// changing the copy alone does nothing.
			var anchorFront = GetComponent<Car>().WheelJointFront.anchor;
			var anchorRear = GetComponent<Car>().WheelJointRear.anchor;

			anchorFront.x = m_settings.m_wheelbase / 2f;
			anchorFront.y = m_settings.m_frontWheelY;
			anchorRear.x = -m_settings.m_wheelbase / 2f;
			anchorRear.y = m_settings.m_rearWheelY;

			GetComponent<Car>().WheelJointFront.anchor = anchorFront;
			GetComponent<Car>().WheelJointRear.anchor = anchorRear;

			// An angle of 90° makes the suspension travel straight up and down in the car's frame.
			var jointsuspensionFront = new JointSuspension2D();
			jointsuspensionFront.angle = 90f;
			jointsuspensionFront.dampingRatio = m_settings.m_frontDampingRatio;
			jointsuspensionFront.frequency = m_settings.m_frontFrequency;

			var jointsuspensionRear = new JointSuspension2D();
			jointsuspensionRear.angle = 90f;
			jointsuspensionRear.dampingRatio = m_settings.m_rearDampingRatio;
			jointsuspensionRear.frequency = m_settings.m_rearFrequency;

			GetComponent<Car>().WheelJointFront.suspension = jointsuspensionFront;
			GetComponent<Car>().WheelJointRear.suspension = jointsuspensionRear;

			// Each wheel's distance joint is tied to the point on the car's axis above its anchor,
			// so the wheel can hang at most the max distance away.
			var frontAnchor = GetComponent<Car>().m_wheelFront.GetComponent<DistanceJoint2D>();
			var rearAnchor = GetComponent<Car>().m_wheelRear.GetComponent<DistanceJoint2D>();

			frontAnchor.connectedAnchor = new Vector2(anchorFront.x, 0f);
			rearAnchor.connectedAnchor = new Vector2(anchorRear.x, 0f);

			frontAnchor.distance = m_settings.m_frontWheelMaxDistance;
			rearAnchor.distance = m_settings.m_rearWheelMaxDistance;
		}

		m_body.transform.localScale = m_settings.m_bodyScale;

		// The walls sit at the gap's x offset, raised by the body's vertical scale.
		m_walls.transform.localPosition = new Vector3(
			m_settings.m_gapOffsetX, 
			m_settings.m_bodyScale.y);

		m_scaleBottom.transform.localScale = new Vector3(
			m_settings.m_gapWidth,
			0.1f,
			1f);

		m_poleLeft.transform.localPosition = new Vector3(-m_settings.m_gapWidth / 2f, 0f, 0f);
		m_poleLeft.transform.localScale = new Vector3(0.1f, m_settings.m_poleLeftHeight, 1f);

		m_poleRight.transform.localPosition = new Vector3(m_settings.m_gapWidth / 2f, 0f, 0f);
		m_poleRight.transform.localScale = new Vector3(0.1f, m_settings.m_poleRightHeight, 1f);

		m_wheelRight.transform.localScale = new Vector3(BaseWheelScale * m_settings.m_frontWheelScale, BaseWheelScale * m_settings.m_frontWheelScale, 1f);
		m_wheelLeft.transform.localScale = new Vector3(BaseWheelScale * m_settings.m_rearWheelScale, BaseWheelScale * m_settings.m_rearWheelScale, 1f);
	}

	void Update()
	{
		// Runs only in the editor outside play mode; at runtime Reset must be called explicitly.
		if (Application.isEditor && !Application.isPlaying) {
			Reset();
		}
	}
}
