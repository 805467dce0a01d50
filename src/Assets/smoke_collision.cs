/*
 * Calls ReceiveDamage on the Player-tagged object's Character whenever one of this object's
 * particles collides with that object.
 */
using UnityEngine;

public class smoke_collision : MonoBehaviour {
    private GameObject player;
    public ParticleSystem part;
	// Use this for initialization
	void Start () {
        part = GetComponent<ParticleSystem>();
        player = GameObject.FindGameObjectWithTag("Player");
	}

    void OnParticleCollision(GameObject other)
    {
        if (player == other)
        {
            player.GetComponent<Character>().ReceiveDamage();
        }
    }
}
