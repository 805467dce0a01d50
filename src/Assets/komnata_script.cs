/*
 * Room that goes dark when the first Bullet enters its trigger: svet is hidden, temnota and dom
 * are shown and its own sprite becomes sprite2; darkened keeps this from repeating.
 */
using UnityEngine;

public class komnata_script : MonoBehaviour
{
	public SpriteRenderer svet;

	public SpriteRenderer temnota;

	public SpriteRenderer dom;

	public Sprite sprite2;

	private bool darkened;

	private void Start()
	{
    }
	private void Update()
	{

    }
	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.GetComponent<Bullet>() && !darkened)
		{
			darkened = true;
			temno();
		}
    }
	private void temno()
	{
		svet.enabled = false;
		temnota.enabled = true;
		gameObject.GetComponent<SpriteRenderer>().sprite = sprite2;
		dom.enabled = true;
	}
}
