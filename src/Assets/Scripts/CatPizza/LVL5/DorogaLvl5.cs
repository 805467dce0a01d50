/*
 * Builds an endless road ahead of the player from chunk prefabs and destroys old chunks behind.
 * Each new chunk's Begin is placed on the newest chunk's End, so spawnedChunks must stay ordered
 * from oldest to newest. After timeToStage2 seconds, s2 switches to the second prefab set, starts
 * the player's timer, adds a chasing car to the camera group and raises the camera priority.
 * stage3 then closes the road with a final pair of chunks.
 */
using Cinemachine;
using System.Collections.Generic;
using UnityEngine;

public class DorogaLvl5 : MonoBehaviour
{
    public CinemachineTargetGroup cpg;
    public CinemachineVirtualCamera cvc;

    public float distance = 40;
    public Transform Player;

    public int cachedChunks = 6;

    public GameObject Mashina1;

    public planeloader[] ChunkPrefabs;
    public planeloader[] ChunkPrefabs2;

    private List<planeloader> spawnedChunks = new List<planeloader>();
    public planeloader FirstChunk;
    public planeloader LastChunk;

    private int stage = 1;
    public float timeToStage2 = 20f;

    int size;
    int size2;
    void Start()
    {
        size = ChunkPrefabs.Length;
        size2 = ChunkPrefabs2.Length;
        spawnedChunks.Add(FirstChunk);
        Invoke("s2",timeToStage2);

    }

    void Update()
    {
        // Only the newest chunk is checked, so at most one chunk spawns per frame.
        if (Player.position.x > spawnedChunks[spawnedChunks.Count - 1].End.position.x - distance)
        {
            spawn(stage);
        }
    }

    private void spawn(int type)
    {
       switch (type)
        {
            case 1:
                {
                    // With 4 prefabs, x lies in 0..3 and rounds to 0–3, where 0 and 3 each get
                    // half the share of 1 and 2.
                    float x = Random.Range(0f, size - 1);
                    planeloader chunk = Instantiate(ChunkPrefabs[Mathf.RoundToInt(x)]);
                    // Subtracting Begin's local offset puts the new chunk's Begin exactly on the
                    // previous End.
                    chunk.transform.position = spawnedChunks[spawnedChunks.Count - 1].End.position - chunk.Begin.localPosition;
                    spawnedChunks.Add(chunk);
                    break;
                }
            case 2:
                {
                    float x = Random.Range(0f, size2 - 1);
                    planeloader chunk = Instantiate(ChunkPrefabs2[Mathf.RoundToInt(x)]);
                    chunk.transform.position = spawnedChunks[spawnedChunks.Count - 1].End.position - chunk.Begin.localPosition;
                    spawnedChunks.Add(chunk);
                    break;
                }
        }


        // With cachedChunks at 6, adding the sixth chunk removes the oldest, so five remain.
        if (spawnedChunks.Count >= cachedChunks)
        {
            Destroy(spawnedChunks[0].gameObject);
            spawnedChunks.RemoveAt(0);
        }
    }
    private void s2()
    {
        stage = 2;
        GameObject.FindGameObjectWithTag("Player").GetComponent<timer>().enabled=true;

        GameObject npsd1 = Instantiate(Mashina1);
        npsd1.transform.position = new Vector3(Player.position.x - 15, Player.position.y, 0);
        cpg.AddMember(npsd1.transform, 1, 5);

        cvc.Priority = 15;
    }
    public void stage3()
    {
        
        // No case matches 13, so spawn adds no more chunks.
        stage = 13;
        planeloader chunk = Instantiate(ChunkPrefabs2[0]);
        chunk.transform.position = spawnedChunks[spawnedChunks.Count - 1].End.position - chunk.Begin.localPosition;
        spawnedChunks.Add(chunk);

        // LastChunk is not added to spawnedChunks, so Update keeps measuring from the chunk before
        // it.
        chunk = Instantiate(LastChunk);
        chunk.transform.position = spawnedChunks[spawnedChunks.Count - 1].End.position - chunk.Begin.localPosition;
    }
}
