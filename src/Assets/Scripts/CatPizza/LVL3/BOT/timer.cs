/*
 * Runs a race against the clock, where the player must move a set distance along X before seconds
 * reach zero. Start fixes the goal once, FixedUpdate recomputes the remaining distance and
 * refreshes both labels, and Update checks both limits. Whichever limit ends first sets die, which
 * freezes all of it. Timing out shows rocketa; reaching the goal calls last on a forDoroga beside
 * it, or with withVertol shows vert.
 */
using UnityEngine;
using UnityEngine.UI;

public class timer : MonoBehaviour
{
    public float seconds;
    public float distance;

    private float endPoint;

    public bool withVertol;

    public Transform player;
    public Text timerText;
    public Text distanceText;
    public GameObject rocketa;
    public GameObject vert;
    private bool die;

    private void Start()
    {
        endPoint = player.position.x + distance;
    }

    private void Update()
    {
        if(!die)
        {
            seconds -= Time.deltaTime;
            if (seconds < 0)
            {
                explode();
            }
            if(!withVertol)
            {
                if(distance < 0)
                {
                    cleared();
                }
            }
            else
            {
                if (distance < 0)
                {
                    summonvertol();
                }
            }
            
        }
        
    }

    private void FixedUpdate()
    {
        if (!die)
        {
            distance = endPoint - player.position.x;
            // Shown distance is halved, so 40 units displays 20.
            distanceText.text = Mathf.RoundToInt(distance / 2f).ToString();
            timerText.text = Mathf.RoundToInt(seconds).ToString();
        }
    }

    private void explode()
    {
        rocketa.SetActive(true);
        die = true;
    }

    private void cleared()
    {
        die = true;
        timerText.text = "";
        GetComponent<forDoroga>().last();
    }

    private void summonvertol()
    {
        die = true;
        vert.SetActive(true);
    }
}
