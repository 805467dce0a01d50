using Cinemachine;
using UnityEngine;

public class Lvl3Trigger : MonoBehaviour
{
    bool l = true;
    MASHINA player;
    public CinemachineVirtualCamera cmb;
    public Transform kladb;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<MASHINA>(); 
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        MASHINA m = collision.GetComponent<MASHINA>();
        
        if(m && player.speed < 1f && l == true)
        {
            l = false;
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
