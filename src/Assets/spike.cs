/*
 * Marker with no behaviour; Character treats contact with any collider carrying it as lethal.
 */
using UnityEngine;

public class spike : MonoBehaviour
{
	private void Start()
	{
	}
	private void Update()
	{
	}
}
