/*
 * On enable, selects the button at the Player's Ch_Shooting.currentWeap index, so buttons must
 * follow weapon order.
 */
using UnityEngine;
using UnityEngine.UI;

public class selectedWeapon : MonoBehaviour
{
	public Button[] buttons;
	private void OnEnable()
	{
		byte b = GameObject.FindGameObjectWithTag("Player").GetComponent<Ch_Shooting>().currentWeap;
		buttons[b].Select();
	}
}
