/*
 * Box that breaks after three hits from Bullet or enemyBullet, or one Vzriv_rocket hit, and then
 * spawns a new BOX prefab 10 units above itself with a fresh boxSpawn attached, so each
 * replacement repeats the cycle. The destroyed flag limits this to one spawn per box, and this
 * script does not remove the box itself.
 */
using UnityEngine;
using Cinemachine;


public class boxSpawn : MonoBehaviour
{
    private bool destroyed;
    public GameObject box1;
    int hits;
    // Start is called before the first frame update
    void Start()
    {
        box1 = Resources.Load<GameObject>("BOX");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {

        var bullet = collider.GetComponent<Bullet>();
        var bullet2 = collider.GetComponent<enemyBullet>();
        var rocket = collider.GetComponent<Vzriv_rocket>();

        if (bullet || bullet2)
        {
            hits++;
            if (hits>=3)
            {
                if (!destroyed)
                {
                    d2();
                    destroyed = true;
                }
            }
        }
        if (rocket && !destroyed)
        {
            d2();
            destroyed = true;
        }

        

    }

    private void d2()
    {
        GameObject newBox = Instantiate(box1, transform.position + new Vector3(0,10,0), transform.rotation);
        newBox.AddComponent(typeof(boxSpawn));
    }
}
