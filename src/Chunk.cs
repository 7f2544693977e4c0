/*
 * Represents one road segment. When the generator places it, it spawns pooled coins based on the
 * segment's difficulty, how well the player has been collecting coins, and the segment's x
 * position. Once the car is more than 25 units past it, it deactivates itself and moves the
 * road-start object.
 */
using UnityEngine;

public class Chunk : MonoBehaviour
{
	public bool m_isReversible;
	public GameObject m_coinsStart;

	public SpriteRenderer[] m_textures;

	public void Reset()
	{

	}

	// Use this for initialization
	public void Start()
	{
	}

	/// <summary>
	/// A lower collection ratio guarantees more coins; a higher one gives a small random count. For
	/// example, MEDIUM1 with ratio 0.2 gives extraCoins 2, so 3 + 2 = 5 coins, halved to 2 if the
	/// chunk is before x = 90.
	/// </summary>
	public void OnChunkEnter(ChunkLevelGenerator.Difficulty difficulty)
	{
		if (m_coinsStart == null) return;

		int coinsToDrop = 0;
		int extraCoins = 0;

		if (SpinnyCar.Instance.CoinCollectionRateRatio < 0.3f)
		{
			extraCoins = 2;
		}
		else if (SpinnyCar.Instance.CoinCollectionRateRatio < 0.5f)
		{
			extraCoins = 1;
		}

		// coins to drop
		switch (difficulty)
		{
			case ChunkLevelGenerator.Difficulty.EASY1:
				if (SpinnyCar.Instance.CoinCollectionRateRatio < 0.6f) {
					coinsToDrop = 2 + extraCoins;
				}
				else {
					coinsToDrop = UnityEngine.Random.Range(0, 3);
				}
				break;

			case ChunkLevelGenerator.Difficulty.EASY2:
				if (SpinnyCar.Instance.CoinCollectionRateRatio < 0.6f) {
					coinsToDrop = 2 + extraCoins;
				}
				else{
					coinsToDrop = UnityEngine.Random.Range(1, 3);
				}
				break;

			case ChunkLevelGenerator.Difficulty.MEDIUM1:
				if (SpinnyCar.Instance.CoinCollectionRateRatio < 0.75f) {
					coinsToDrop = 3 + extraCoins;
				}
				else {
					coinsToDrop = UnityEngine.Random.Range(2, 4);
				}
				break;

			case ChunkLevelGenerator.Difficulty.MEDIUM2:
			case ChunkLevelGenerator.Difficulty.MEDIUM3:
				if (SpinnyCar.Instance.CoinCollectionRateRatio < 0.75f) {
					coinsToDrop = 4 + extraCoins;
				}
				else
				{
					coinsToDrop = UnityEngine.Random.Range(3, 5);
				}
				break;

			case ChunkLevelGenerator.Difficulty.HARD_INDEXED:
			case ChunkLevelGenerator.Difficulty.HARD_RANDOM:
				if (SpinnyCar.Instance.CoinCollectionRateRatio < 0.65f) {
					if (gameObject.transform.position.x > 120f) {
						coinsToDrop = 4 + extraCoins;
					}
					else {
						coinsToDrop = 2 + extraCoins;
					}
				}
				else {
					coinsToDrop = UnityEngine.Random.Range(4, 7);
				}
				break;
		}

		int multiplier = 1;

		// Integer division, so 5 coins become 2 and 1 becomes 0.
		if (gameObject.transform.position.x < 90f)
		{
			coinsToDrop = coinsToDrop / 2;
		}

		for (int i = 0; i < coinsToDrop; i++)
		{
			// A pool with no free instance ends the spawning early.
			var coin = SpinnyCar.Instance.m_poolCoin.GetInstance();
			if (coin == null) return;

			// Coins start 5 units above the marker and are spaced 1 unit apart to the right.
			coin.transform.position = m_coinsStart.transform.position + Vector3.up * 5 + Vector3.right * i;

			var comp = coin.GetComponent<Coin>();

			// add multiplier after x meters
			if (gameObject.transform.position.x > 170f && difficulty != ChunkLevelGenerator.Difficulty.EASY1 && difficulty != ChunkLevelGenerator.Difficulty.EASY2)
			{
				// multiplier is declared outside the loop, so once raised it stays raised for
				// later coins. Only the last one or two coins of a chunk past x = 170, at MEDIUM
				// or HARD difficulty, get a 3x or 2x value.
				if (i >= coinsToDrop - 1 && SpinnyCar.Instance.CoinCollectionRateRatio < 0.85f) {
					multiplier = 3;
				}
				else if (i >= coinsToDrop - 2 && SpinnyCar.Instance.CoinCollectionRateRatio < 0.95f) {
					multiplier = 2;					
				}
			}

			comp.Reset(multiplier);
		}
	}

	/// <summary>
	/// Stops recycling once the egg has cracked.
	/// </summary>
	void Update()
	{
		if (!SpinnyCar.Instance.CurrentEgg.IsAlive)
			return;
		
		if (SpinnyCar.Instance.CurrentCar.transform.position.x - gameObject.transform.position.x > 25f) {
			gameObject.SetActive(false);
			// The road start is placed one chunk offset minus 16 units ahead of this chunk's
			// position.
			SpinnyCar.Instance.m_roadStart.transform.position = gameObject.transform.position + new Vector3(GetComponentInParent<ChunkLevelGenerator>().m_nextChunkOffset.x - 16f, 0);
		}
	}
}
