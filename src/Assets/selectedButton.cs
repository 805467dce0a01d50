/*
 * Whenever the object is enabled, selects firstSelected's Selectable so navigation starts there.
 */
using UnityEngine;

public class selectedButton : MonoBehaviour
{
	public GameObject firstSelected;

	private void OnEnable()
	{
		firstSelected.GetComponent<UnityEngine.UI.Selectable>().Select();
	}
}
