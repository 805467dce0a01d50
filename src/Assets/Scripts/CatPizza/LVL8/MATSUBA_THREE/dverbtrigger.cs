/*
 * Runs a two-step door animation keyed to the player's X position. Passing firsttrig plays the
 * opening clip. Passing secondtrig then plays close, enables the BoxCollider2D and disables this
 * script.
 */
using UnityEngine;

public class dverbtrigger : MonoBehaviour
{
    public GameObject firsttrig;
    public GameObject secondtrig;
    public Animator animator;
    public GameObject player;
    private bool action;
    
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // action stops the opening clip from restarting every frame and switches the check to
        // secondtrig.
        if (!action)
        {
            if (player.transform.position.x > firsttrig.transform.position.x)
            {
                animator.Play("New Animation");
                action=true;
            }
            
        }
        else
        {
            if (player.transform.position.x > secondtrig.transform.position.x)
            {
                animator.Play("close");
                gameObject.GetComponent<BoxCollider2D>().enabled = true;
                // With this script disabled, Update stops, so close plays only once.
                gameObject.GetComponent<dverbtrigger>().enabled = false;
            }
        }
    }
}
