/*
 * Extends a road along x from random chunk prefabs while stage is 1, keeping only a few recent
 * chunks alive. Calling last stops spawning and places LastChunk after the newest chunk.
 */
using System.Collections.Generic;
using UnityEngine;

public class forDoroga : MonoBehaviour
{
    public Transform Player;

    public planeloader[] ChunkPrefabs;

    public planeloader FirstChunk;

    public planeloader LastChunk;

    public float distance = 40;

    public int cachedChunks = 6;

    int size;
    int stage = 1;

    List<planeloader> spawnedChunks = new List<planeloader>();

    void Start()
    {
        size = ChunkPrefabs.Length;

        spawnedChunks.Add(FirstChunk);
    }

    void Update()
    {
        if (Player.position.x > spawnedChunks[spawnedChunks.Count - 1].End.position.x - distance && stage == 1)
        {
            float rnd = Random.Range(0f, size - 1);
            planeloader chunk = Instantiate(ChunkPrefabs[Mathf.RoundToInt(rnd)]);

            // Offsets by Begin's local position so the new chunk's Begin meets the previous
            // chunk's End.
            chunk.transform.position = spawnedChunks[spawnedChunks.Count - 1].End.position - chunk.Begin.localPosition;

            spawnedChunks.Add(chunk);

            // With cachedChunks 6, adding the sixth chunk destroys the oldest, FirstChunk
            // included, leaving five.
            if (spawnedChunks.Count >= cachedChunks)
            {
                Destroy(spawnedChunks[0].gameObject);
                spawnedChunks.RemoveAt(0);
            }
        }
    }
    public void last()
    {
        stage = 2;
        planeloader chunk = Instantiate(LastChunk);

        chunk.transform.position = spawnedChunks[spawnedChunks.Count - 1].End.position - chunk.Begin.localPosition;
    }

}
