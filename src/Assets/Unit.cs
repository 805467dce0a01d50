using UnityEngine;

public class Unit : MonoBehaviour
{
	public virtual void ReceiveDamage()
	{
	}
	protected virtual void Die()
	{
		base.gameObject.SetActive(value: false);
	}
}
