/*
 * Damage-only trigger zone: any collider carrying the player component takes damage, and nothing
 * else reacts or removes it.
 */
using UnityEngine;

public class ibarrurylight : Unit
{
    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        CH_movement player = collider.GetComponent<CH_movement>();
        if (player)
        {
            player.ReceiveDamage();
        }
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
