/*
 * Builds a level along x from chunk prefabs, adding a random one whenever the player comes within
 * distance of the newest chunk's End. The first contact with a Triggerv2 collider caps the level
 * with LastChunk, sets stage to 3 so spawn adds nothing more, and swaps the oldest chunk for
 * zamenaChunk at the same position.
 */
using System.Collections.Generic;
using UnityEngine;

public class CorLvl2 : MonoBehaviour
{
	public Transform Player;

	public planeloader [] ChunkPrefabs;

	public planeloader FirstChunk;

	public planeloader LastChunk;

	public planeloader zamenaChunk;

	public float distance = 40;

	public int cachedChunks = 6;

	int size;
	int stage = 1;

	List<planeloader> spawnedChunks = new List<planeloader>();
	bool triggered = false;

	void Start ()
	{
		size = ChunkPrefabs.Length;

		spawnedChunks.Add (FirstChunk);
	}

	void Update ()
	{
		if (Player.position.x > spawnedChunks [spawnedChunks.Count - 1].End.position.x - distance)
		{	
			spawn(stage);
		}
	}
    void spawn(int type)
    {
		if (type == 1)
		{
			// Float range 0 to size-1 rounded to an index; with 3 prefabs, 0–0.5 picks 0, 0.5–1.5
			// picks 1, 1.5–2 picks 2.
			float rnd = Random.Range(0f, size - 1);
			planeloader chunk = Instantiate(ChunkPrefabs[Mathf.RoundToInt(rnd)]);

			chunk.transform.position = spawnedChunks[spawnedChunks.Count - 1].End.position - chunk.Begin.localPosition;

			spawnedChunks.Add(chunk);
		}
		
    }

	private void OnTriggerEnter2D(Collider2D collision)
	{
		// triggered lets this run once; LastChunk is not added to spawnedChunks.
		if (collision.GetComponent <Triggerv2>() && triggered == false)
        {
			triggered = true;
			spawnLast();
			stage = 3;
            
			planeloader zamena = Instantiate(zamenaChunk);

			zamena.transform.position = spawnedChunks[0].transform.position;

			Destroy(spawnedChunks[0].gameObject);
			spawnedChunks.RemoveAt(0);
		}
	}
	void spawnLast()
    {
		planeloader chunk = Instantiate(LastChunk);

		chunk.transform.position = spawnedChunks[spawnedChunks.Count - 1].End.position - chunk.Begin.localPosition;
	}
}
