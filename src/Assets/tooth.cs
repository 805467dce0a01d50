/*
 * Minigame hazard: on start it fades molbtooth's Image in, and a molbplayer touching its trigger
 * destroys the minigamemolb object and shows the death scene.
 */
using System.Collections;
using UnityEngine;

public class tooth : MonoBehaviour
{
	private molbplayer character;

	public GameObject molbtooth;

	protected virtual void OnTriggerEnter2D(Collider2D collider)
	{
		character = collider.GetComponent<molbplayer>();
		if (character)
		{
				Destroy(GameObject.FindGameObjectWithTag("minigamemolb"));
				Assets.Static.GeneralFunctions.ActivateDeathScene();
		}
	}
	private IEnumerator visible()
	{
		// Alpha rises by 0.05 every 0.1 s, about two seconds in all; the last value set stays
		// below 1.
		for (float i = 0.05f; i < 1f; i += 0.05f)
		{
			Color tempcol = molbtooth.GetComponent<UnityEngine.UI.Image>().color;
			tempcol.a = i;
			molbtooth.GetComponent<UnityEngine.UI.Image>().color = tempcol;
			yield return new WaitForSeconds(0.1f);
		}
	}
	private void Start()
	{
		StartCoroutine(visible());
	}
	private void Update()
	{
	}
}
