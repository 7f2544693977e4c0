/*
 * Builds the endless road. Update keeps spawning pooled chunks until the cursor is more than 25
 * units ahead of the car. The fixed initial chunks come first; after that, each slot's difficulty
 * is read from m_tuning and a random chunk from that difficulty's list is placed. Once m_tuning
 * runs out, the sequence loops back to m_loopIndex.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ChunkLevelGenerator : MonoBehaviour
{
	/// <summary>
	/// The int arrays below are indexes into this pool array.
	/// </summary>
	public GameObjectPool[] m_chunks;
	public int m_chunkInitial;
	public int m_chunkFlat;

	public int[] m_chunksEasy;
	public int[] m_chunksEasy2;
	public int[] m_chunksMedium;
	public int[] m_chunksMedium2;
	public int[] m_chunksMedium3;
	public int[] m_chunksHard;

	public Vector3 m_initialChunkPos;
	public Vector3 m_nextChunkOffset;

	public int[] m_initialChunks;
	/// <summary>
	/// One difficulty per slot after the initial chunks, read in order.
	/// </summary>
	public Difficulty[] m_tuning;
	public int m_loopIndex;
	public int m_defaultSkinIndex;
	public int[] m_skinIndexes;

	int m_chunkCursorIndex;
	Vector3 m_chunkCursorPos;

	/// <summary>
	/// The chunk index chosen for every spawn, in order; only cleared on Reset.
	/// </summary>
	List<int> m_level = new List<int>();
	int m_hardIndex;

	Color m_currentTextureTint = Color.white;

	public float m_chunkScaleX = 1f;
	public float m_chunkScaleY = 1f;

	public enum Difficulty
	{
		EASY1,
		EASY2,
		MEDIUM1,
		MEDIUM2,
		HARD_INDEXED,
		HARD_RANDOM,
        MEDIUM3
	}

	/// <summary>
	/// Rewinds the cursor and hard index, and returns every coin and chunk to its pool.
	/// </summary>
	public void Reset()
	{
		m_hardIndex = 0;
		m_chunkCursorIndex = 0;
		m_chunkCursorPos = m_initialChunkPos;
		m_level.Clear();

		var coins = SpinnyCar.Instance.m_poolCoin;
		coins.ReturnAll();

		foreach (var pool in m_chunks) {
			pool.ReturnAll();
		}
	}

	public void Start()
	{
	}

	/// <summary>
	/// Stores the tint so chunks spawned later get it too, not just the road start.
	/// </summary>
	public void SetTextureTint(Color color)
	{
		var skins = SpinnyCar.Instance.m_roadStart.GetComponent<RoadSkin>();
		foreach (var texture in skins.m_textures)
		{
			texture.color = color;
		}

		m_currentTextureTint = color;
	}

	void Update()
	{
		if (SpinnyCar.Instance.CurrentCar == null)
			return;

		// A loop rather than a single spawn, so a large jump by the car is filled in within one
		// frame.
		while (SpinnyCar.Instance.CurrentCar.transform.position.x >= (m_chunkCursorPos.x - 25f))
		{
			SpawnNext();
		}
	}

	public void SpawnNext()
	{
		int chunkOption = m_chunkFlat;
		var difficulty = Difficulty.EASY1;

		if (m_chunkCursorIndex < m_initialChunks.Length)
		{
			chunkOption = m_initialChunks[m_chunkCursorIndex];
		}
		else {
			// With 2 initial chunks, 10 tuning entries and m_loopIndex 4, cursor 12 maps past the
			// end and is reset to 6, which reads m_tuning[4] again.
			if (m_chunkCursorIndex - m_initialChunks.Length >= m_tuning.Length)
				m_chunkCursorIndex = m_loopIndex + m_initialChunks.Length;

			var index = (m_chunkCursorIndex - m_initialChunks.Length) % m_tuning.Length;
			difficulty = m_tuning[index];

			switch (m_tuning[index])
			{
			case Difficulty.EASY1:
				chunkOption = m_chunksEasy[UnityEngine.Random.Range(0, m_chunksEasy.Length)];
				break;

			case Difficulty.EASY2:
				chunkOption = m_chunksEasy2[UnityEngine.Random.Range(0, m_chunksEasy2.Length)];
				break;

			case Difficulty.MEDIUM1:
				chunkOption = m_chunksMedium[UnityEngine.Random.Range(0, m_chunksMedium.Length)];
				break;

			case Difficulty.MEDIUM2:
				chunkOption = m_chunksMedium2[UnityEngine.Random.Range(0, m_chunksMedium2.Length)];
				break;

            case Difficulty.MEDIUM3:
                    chunkOption = m_chunksMedium3[UnityEngine.Random.Range(0,m_chunksMedium3.Length)];
                    break;

			case Difficulty.HARD_RANDOM:
				chunkOption = m_chunksHard[UnityEngine.Random.Range(0, m_chunksHard.Length)];
				break;

			case Difficulty.HARD_INDEXED:
				// HARD_INDEXED walks the hard list in order and wraps, unlike HARD_RANDOM.
				chunkOption = m_chunksHard[m_hardIndex % m_chunksHard.Length];
				m_hardIndex++;
				break;
			}
		}

		m_level.Add(chunkOption);

		var chunk = m_chunks[chunkOption].GetInstance();
		// The name uses the cursor after any loop reset, so names can repeat.
		chunk.name = "chunk " + m_chunkCursorIndex;
		chunk.transform.position = m_chunkCursorPos;
		chunk.transform.localScale = new Vector3(m_chunkScaleX, m_chunkScaleY, 1f);

		if (chunk.GetComponent<Chunk>().m_isReversible) {
			// A reversible chunk is flipped about the y axis at random, with even odds.
			chunk.transform.eulerAngles = new Vector3(0f, UnityEngine.Random.Range(0, 2) * 180f, 0f);
		}
		chunk.SetActive(true);

		var skins = chunk.GetComponent<Chunk>().m_textures;
		foreach (var texture in skins)
		{
			texture.color = m_currentTextureTint;
		}
		chunk.GetComponent<Chunk>().OnChunkEnter(difficulty);


		// The chunk scale applies to the step as well, and z grows by 1 for each chunk.
		var offset = new Vector3(m_nextChunkOffset.x * m_chunkScaleX, m_nextChunkOffset.y * m_chunkScaleY, 1f);
		m_chunkCursorPos += offset;
		m_chunkCursorIndex++;
	}

}
