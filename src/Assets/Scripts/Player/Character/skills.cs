/*
 * Spawns a vertolet prefab, loaded from Resources in Start, at an offset of vertolX and vertolY
 * from this object. In instvert, type 1 spawns it as is and type 2 also sets its Type to 2.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class skills : Character
{
    public float vertolX = -60f, vertolY = 5f;
    private vertolet vertolet1;

    private Transform player;

    // Start is called before the first frame update
    void Start()
    {
        vertolet1 = Resources.Load<vertolet>("вертолёт1");
        player = GameObject.FindGameObjectWithTag("Player").transform;
    } 

    // Update is called once per frame
    void Update()
    {
        
    }

    private void instvert(int type)
    {
        Vector3 muzzle = transform.position;
        // With the default values the spawn point is 60 units left of and 5 above this object;
        // type values other than 1 or 2 spawn nothing.
        muzzle.x += vertolX;
        muzzle.y += vertolY;

        if (type == 1)
        {
            Instantiate(vertolet1, muzzle, Quaternion.identity);
        }
        else if (type == 2)
        {
            var spawned = Instantiate(vertolet1, muzzle, Quaternion.identity);
            spawned.Type = 2;
        }
    }
}
