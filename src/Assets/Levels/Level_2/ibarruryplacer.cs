/*
 * Keeps level chunks spawned around the player on both sides. When the player nears the End of the
 * last chunk, a chunk is appended; when the player nears the Begin of the first chunk, a chunk is
 * prepended along with an AMMO pickup. The list stays ordered left to right and is trimmed to two
 * by destroying the chunk on the far side. Setting ded makes the next Update place a building
 * after the last chunk and an edge before the first, then disable this component.
 */
using System.Collections.Generic;
using UnityEngine;
public class ibarruryplacer : MonoBehaviour
{
    public Transform Player;
    public Transform lvl;
    public ibarruryloader chunkPrefab;
    public ibarruryloader FirstChunk;
    public ibarruryloader edge;
    public ibarruryloader building;
    public AMMO ammo;
    public bool ded;
    private List<ibarruryloader> spawnedChunks = new List<ibarruryloader>();

    // Start is called before the first frame update
    void Start()
    {
        spawnedChunks.Add(FirstChunk);
    }

    void Update()
    {
       
        if (!ded)
        {
            // Thresholds are 35 units before the last chunk's End and 40 units past the first
            // chunk's Begin. Only one side is handled per frame.
            if (Player.position.x > spawnedChunks[spawnedChunks.Count - 1].End.position.x - 35)
            {
                spawn();
                if (spawnedChunks.Count > 2)
                {
                    // Right after an append, index 0 is the chunk farthest behind the player.
                    Destroy(spawnedChunks[0].gameObject);
                    spawnedChunks.RemoveAt(0);
                }
            }
            else if (Player.position.x < spawnedChunks[0].Begin.position.x + 40)
            {
                spawn2();
                if (spawnedChunks.Count > 2)
                {
                    Destroy(spawnedChunks[spawnedChunks.Count - 1].gameObject);
                    spawnedChunks.RemoveAt(spawnedChunks.Count - 1);
                }
            }

        }
        else if (ded == true)
        {
            lastspawn();
            GetComponent<ibarruryplacer>().enabled = false;
        }

    }
    void lastspawn()
    {
        ibarruryloader y = Instantiate(building);
        // Offsets by the building's Begin local position times 6, so with a prefab scale of 6 its
        // Begin point sits on the previous chunk's End.
        y.transform.position = spawnedChunks[spawnedChunks.Count - 1].End.position - y.Begin.localPosition * 6;
        y.transform.SetParent(lvl);
        y.transform.localScale = new Vector3(1, 1, 0);
        spawnedChunks.Add(y);
        ibarruryloader z = Instantiate(edge);
        // The edge's End is lined up on the first chunk's Begin, so the edge sits to the left of
        // the whole strip.
        z.transform.position = spawnedChunks[0].Begin.position - z.End.localPosition * 6;
        z.transform.SetParent(lvl);
        z.transform.localScale = new Vector3(1, 1, 0);
        spawnedChunks.Add(z);
        ded = false;

    }
    void spawn()
    {
        ibarruryloader a = Instantiate(chunkPrefab);
        a.transform.position = spawnedChunks[spawnedChunks.Count - 1].End.position - a.Begin.localPosition * 6;
        a.transform.SetParent(lvl);
        a.transform.localScale = new Vector3(1, 1, 0);
        spawnedChunks.Add(a);
    }
    void spawn2()
    {
        ibarruryloader a = Instantiate(chunkPrefab);
        // Mirror of spawn: the new chunk's End is lined up with the current first chunk's Begin.
        a.transform.position = spawnedChunks[0].Begin.position - a.End.localPosition * 6;
        a.transform.SetParent(lvl);
        a.transform.localScale = new Vector3(1, 1, 0);
        spawnedChunks.Insert(0, a);
        AMMO am = Instantiate(ammo);
        // The pickup sits one unit above the new chunk's End and is parented to it, so it is
        // destroyed together with the chunk.
        am.transform.position = new Vector2(spawnedChunks[0].End.position.x, spawnedChunks[0].End.position.y + 1);
        am.transform.SetParent(a.transform);
    }
    }
