/*
 * Calls SpawnCoins each time this object becomes enabled.
 */
using UnityEngine;

public class GoldenEggCrack : MonoBehaviour {

    public void OnEnable() {
        SpawnCoins ();
    }

	private void SpawnCoins() {
    }
}
