/*
 * When the MASHINA stays in this trigger with speed below 1, it raises cmb's priority to 11, then
 * stops and disables the car. Four seconds later it calls nextlevel on the Player's
 * ChangeSceneTrigger.
 */
using Cinemachine;
using UnityEngine;

public class Lvl3Trigger : MonoBehaviour
{
    /// <summary>
    /// OnTriggerStay2D fires on every physics step while the car is inside, so this flag lets the
    /// sequence run only once.
    /// </summary>
    bool ready = true;
    MASHINA player;
    public CinemachineVirtualCamera cmb;
    public Transform kladb;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<MASHINA>(); 
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        MASHINA car = collision.GetComponent<MASHINA>();
        
        if(car && player.speed < 1f && ready == true)
        {
            ready = false;
            cmb.Priority = 11;
            player.speed = 0;
            player.enabled = false;
            Invoke("lvl4", 4f);
           
        }
    }

    private void lvl4()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<ChangeSceneTrigger>().nextlevel();
    }

}
