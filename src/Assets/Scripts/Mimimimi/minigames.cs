/*
 * Runs a list of timed minigame stages, driven by the node array and the shared index. For each
 * stage, continuegame first types the node's phrase into the LORD panel and clears leftover teeth
 * and platforms. It then starts every game whose flag is set on the node. The ball, laser and claw
 * coroutines spawn prefab copies under a canvas at randomly chosen marker transforms, then raise
 * index and call continuegame again. The heart stage does the same through a timed Invoke, so
 * stages chain on their own until index runs past the node array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class minigames : MonoBehaviour
{
    /// <summary>
    /// Index into node; it is shared by the typing coroutine and by every game, and each finished
    /// game raises it.
    /// </summary>
    int index = 0;
    [SerializeField] public GameObject LORD;
    public Object molbballRef;
    public Object laserRef;
    public Object toothRef;
    public Object platformRef;
    public Object clawsRef;
    public GameObject[] respawnballs;
    public GameObject[] respawnlaser;
    public GameObject[] respawnteeth;
    public GameObject[] respawnclaws;
    public GameObject canvasforparent;
    public GameObject ballresp;
    public GameObject laserresp;
    public GameObject toothresp;
    public GameObject platformresp;
    public GameObject platformresp1;
    public GameObject clawsresp;
    public GameObject heartt;
    public minigamesfolder[] node;
    public AudioSource lordsource;
    public AudioClip lordshot;

    // Start is called before the first frame update
    void Start()
    {
        heartt.SetActive(false);
        // The heart is hidden both here and at the start of each continuegame, so it shows only
        // while a heart stage is running.
        continuegame();
    }
    void destroyTooth()
    {
        GameObject[] G = GameObject.FindGameObjectsWithTag("molbtooth");
        for (int i = 0; i < G.Length;i++) Destroy(G[i]);
    }
    void destroyPlatform()
    {
        GameObject[] G = GameObject.FindGameObjectsWithTag("molbplatform");
        for (int i = 0; i < G.Length; i++) Destroy(G[i]);
    }
    void continuegame()
    {
        StartCoroutine(writingLORD());
        // Teeth and platforms are found by tag and do not remove themselves, so each new stage
        // clears the previous stage's copies here.
        if(GameObject.FindGameObjectWithTag("molbtooth")) destroyTooth();
        if (GameObject.FindGameObjectWithTag("molbplatform")) destroyPlatform();
        heartt.SetActive(false);
        // Flags are checked in this fixed order, and several flags on one node each start their
        // own game.
        if (index < node.Length)
        {
            
            
            if (node[index].clawsm) clawgame();
            if (node[index].ballsm) molbballgame();
            if (node[index].toothm) toothgame();
            if (node[index].laserm) lasergame();
            if (node[index].heartm) heartgame();
            if (node[index].platformm) Respawnplaform();
        }
    }
    IEnumerator writingLORD()
    {
        LORD.SetActive(true);
        LORD.GetComponentInChildren<Text>().text = "";
        // Each character is added with a sound and a 0.02 s pause, so a 50-character phrase takes
        // about one second to type.
        foreach (char i in node[index].lordphrases)
        {
            LORD.GetComponentInChildren<Text>().text += i;
            lordsource.PlayOneShot(lordshot);
            yield return new WaitForSeconds(0.02f);
        }
        // The panel stays visible for three seconds after the last character and is then hidden.
        Invoke("activewrite",3f);
    }

    void activewrite()
    {
        LORD.SetActive(false);
    }
    void molbballgame()
    {
        ballresp.SetActive(true);
        StartCoroutine("molbballs");
         
    }
    void Respawnmolbball()
    {
        // Integer Random.Range excludes its upper bound, so n is 0 to 6 and respawnballs needs at
        // least seven entries.
        int n = Random.Range(0, 7);
        GameObject molbballbandle = (GameObject)Instantiate(molbballRef);
        molbballbandle.GetComponent<RectTransform>().SetParent(canvasforparent.transform);
        molbballbandle.GetComponent<RectTransform>().localPosition = respawnballs[n].GetComponent<RectTransform>().localPosition;
        molbballbandle.GetComponent<RectTransform>().localScale = respawnballs[n].GetComponent<RectTransform>().localScale;
    }
    IEnumerator molbballs()
    {
        
        for (int i = 0; i < node[index].ballsmcount;i++)
        {
            // The bound is drawn again on every pass and is 1 or 2, so each wave spawns one or two
            // balls.
            for (int j = 0; j < Random.Range(1, 3); j++)
            {
                Respawnmolbball();
            }
            // Integer overload, so the pause between waves is 1 or 2 whole seconds.
            yield return new WaitForSeconds(Random.Range(1, 3));
        }
        // After ballsmcount waves, the stage ends by moving to the next node.
        index++;
        ballresp.SetActive(false);
        continuegame();
          
    }
    void lasergame()
    {
        laserresp.SetActive(true);
        StartCoroutine("molblaser"); 
    }
    void Respawnlaser()
    {
        // n is 0 to 2, so respawnlaser needs at least three markers.
        int n = Random.Range(0, 3);
        GameObject molblaserbandle = (GameObject)Instantiate(laserRef);
        molblaserbandle.GetComponent<RectTransform>().SetParent(canvasforparent.transform);
        molblaserbandle.GetComponent<RectTransform>().localPosition = respawnlaser[n].GetComponent<RectTransform>().localPosition;
        molblaserbandle.GetComponent<RectTransform>().localRotation = respawnlaser[n].GetComponent<RectTransform>().localRotation;
        molblaserbandle.GetComponent<RectTransform>().sizeDelta = respawnlaser[n].GetComponent<RectTransform>().sizeDelta;
        molblaserbandle.GetComponent<RectTransform>().localScale = respawnlaser[n].GetComponent<RectTransform>().localScale;
    }
    IEnumerator molblaser()
    {
        for (int i = 0; i < node[index].lasermcount; i++)
        {
               Respawnlaser();
               // Each laser is followed by a pause of 1 to 4 whole seconds.
               yield return new WaitForSeconds(Random.Range(1, 5));
            
        }
        index++;
        laserresp.SetActive(false);
        continuegame();
        
    }
    void toothgame()
    {
        toothresp.SetActive(true);
        Respawnteeth();
    }
    void Respawnteeth()
    {
        // One tooth is placed on each marker, and its collider is sized to the marker's sizeDelta
        // so the hit area matches the drawn size.
        for (int i = 0; i < respawnteeth.Length; i++)
        {
            GameObject molbtooth = (GameObject)Instantiate(toothRef);
            molbtooth.GetComponent<RectTransform>().SetParent(canvasforparent.transform);
            molbtooth.GetComponent<RectTransform>().localPosition = respawnteeth[i].GetComponent<RectTransform>().localPosition;
            molbtooth.GetComponent<RectTransform>().localRotation = respawnteeth[i].GetComponent<RectTransform>().localRotation;
            molbtooth.GetComponent<RectTransform>().sizeDelta = respawnteeth[i].GetComponent<RectTransform>().sizeDelta;
            molbtooth.GetComponent<RectTransform>().localScale = respawnteeth[i].GetComponent<RectTransform>().localScale;
            molbtooth.GetComponent<BoxCollider2D>().size = respawnteeth[i].GetComponent<RectTransform>().sizeDelta;
            toothresp.SetActive(false);
        }
        
    }
    /// <summary>
    /// Spawns exactly two platforms, one per marker; they stay until the next continuegame clears
    /// the molbplatform tag.
    /// </summary>
    void Respawnplaform()
    {
        platformresp.SetActive(true);
        platformresp1.SetActive(true);
        GameObject molbplatform = (GameObject)Instantiate(platformRef);
        molbplatform.GetComponent<RectTransform>().SetParent(canvasforparent.transform);
        molbplatform.GetComponent<RectTransform>().localPosition = platformresp.GetComponent<RectTransform>().localPosition;
        molbplatform.GetComponent<RectTransform>().localScale = platformresp.GetComponent<RectTransform>().localScale;
        GameObject molbplatform1 = (GameObject)Instantiate(platformRef);
        molbplatform1.GetComponent<RectTransform>().SetParent(canvasforparent.transform);
        molbplatform1.GetComponent<RectTransform>().localPosition = platformresp1.GetComponent<RectTransform>().localPosition;
        molbplatform1.GetComponent<RectTransform>().localRotation = platformresp1.GetComponent<RectTransform>().localRotation;
        molbplatform1.GetComponent<RectTransform>().localScale = platformresp1.GetComponent<RectTransform>().localScale;

    }
    void clawgame()
    {
        clawsresp.SetActive(true);
        StartCoroutine(molbclaws()); 
        
    }
    void Respawnclaws()
    {
        // n is 0 to 20, so respawnclaws needs at least twenty-one markers.
        int n = Random.Range(0,21);
        GameObject molbclawsbandle = (GameObject)Instantiate(clawsRef);

        molbclawsbandle.GetComponent<RectTransform>().SetParent(canvasforparent.transform);
        molbclawsbandle.GetComponent<RectTransform>().localPosition = respawnclaws[n].GetComponent<RectTransform>().localPosition;
        molbclawsbandle.GetComponent<RectTransform>().localRotation = respawnclaws[n].GetComponent<RectTransform>().localRotation;
        molbclawsbandle.GetComponent<RectTransform>().localScale = respawnclaws[n].GetComponent<RectTransform>().localScale;
        molbclawsbandle.GetComponent<RectTransform>().sizeDelta = respawnclaws[n].GetComponent<RectTransform>().sizeDelta;
    }
    IEnumerator molbclaws()
    {
        for (int i = 0; i < node[index].clawsmcount; i++)
        {
            // The bound is drawn again on every pass and is 5 to 8, so each wave holds roughly
            // five to seven claws.
            for (int j = 0; j < Random.Range(5, 9); j++)
            {
                Respawnclaws();
            }
            // Claw waves are spaced 2 to 5 whole seconds apart.
            yield return new WaitForSeconds(Random.Range(2, 6));
        }
        index++;
        clawsresp.SetActive(false);
        continuegame();
    }
    void heartgame()
    {
        heartt.SetActive(true);
        
        // The heart stage has no spawning of its own; it only waits hearttime seconds before
        // moving on.
        Invoke("heartskip",node[index].hearttime);
    }
    void heartskip()
    {
        // On the last node the game loops back instead of ending: with 10 nodes, index becomes 6
        // or 7, because the upper bound of 8 is excluded.
        if (index == node.Length - 1)
        {
            index = Random.Range(node.Length-4, node.Length - 2);
            continuegame();
        }
        else
        {
            index++;
            continuegame();
        }
        
    }
}
