/*
 * Spawns chunks endlessly in one direction. When the player is within 40 units of the last chunk's
 * End, a random prefab is appended at that End, and the oldest chunk is destroyed to keep at most
 * five.
 */
using System.Collections.Generic;
using UnityEngine;
public class planePlacer : MonoBehaviour
{
    public Transform Player;
    public planeloader[] ChunkPrefabs;
    public planeloader FirstChunk;
    private List<planeloader> spawnedChunks = new List<planeloader>();
    // Start is called before the first frame update
    void Start()
    {
        spawnedChunks.Add(FirstChunk);
    }

    // Update is called once per frame
    void Update()
    {
        if (Player.position.x > spawnedChunks[spawnedChunks.Count - 1].End.position.x - 40)
        {
            // With int arguments, Random.Range returns 0 to 9. Prefab 0 is chosen for 0-3 (40%),
            // prefab 1 for 4-7 (40%) and prefab 2 for 8-9 (20%).
            float rand = Random.Range(0, 10);
            planeloader targetchunk;
            if (rand < 4)
            {
                targetchunk = Instantiate(ChunkPrefabs[0]);
            }
            else if (rand < 8)
            {
                targetchunk = Instantiate(ChunkPrefabs[1]);
            }
            else
            {
                targetchunk = Instantiate(ChunkPrefabs[2]);
            }
            targetchunk.transform.position = spawnedChunks[spawnedChunks.Count - 1].End.position - targetchunk.Begin.localPosition * 6;
            spawnedChunks.Add(targetchunk);
            // Reaching six chunks triggers one removal, so at most five remain after each spawn.
            if (spawnedChunks.Count >= 6)
            {
                Destroy(spawnedChunks[0].gameObject);
                spawnedChunks.RemoveAt(0);
            }
        }
    }
}
