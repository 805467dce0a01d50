/*
 * Base for damageable objects: ReceiveDamage is empty unless overridden, and Die deactivates the
 * GameObject.
 */
using UnityEngine;

public class Unit : MonoBehaviour
{
	public virtual void ReceiveDamage()
	{
	}
	protected virtual void Die()
	{
		gameObject.SetActive(false);
	}
}
