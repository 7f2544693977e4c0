/*
 * Egg that, at game start, detaches its hat, fades it, then destroys it.
 */
using UnityEngine;

public class XmasEgg : BaseEgg {
	public GameObject m_hat;

    public override void OnGameStart() {
        base.OnGameStart();

		m_hat.transform.parent = null;
		LeanTween.alpha (m_hat, 0, 0.67f);
		Destroy (m_hat, 1f);
    }
}
