/*
 * Receives a dodge involving another dodgeable at a given world position.
 */
using UnityEngine;

public interface IDodgeable
{
	void OnDodge(IDodgeable other, Vector3 position);
}
