/*
 * Ammo pickup that gives a Character's Ch_Shooting ammo once, then destroys itself.
 */
using UnityEngine;

public class AMMO : Unit
{
    private bool destroyed;
    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {

        var player = collider.GetComponent<Character>();
        if (player)
        {
            if (!destroyed)
            {
                Ch_Shooting ch_2 = player.GetComponent<Ch_Shooting>();

                ch_2.AddAmmo();
                // Destroy is deferred to frame end; this flag stops a repeat grant meanwhile.
                destroyed = true;
                Destroy(gameObject);
            }

        }
    }

    public void destr() 
    {
        Destroy(gameObject);
    }
}
