/*
 * Settings read by the tracing behaviors: speeds, turn limit, target, rotation.
 */
using UnityEngine;

public class EntityBehaviorParam
{
	public float startSpeed;
	public float turnRate;
	public bool needRotate;
	public float acceleratedSpeed;
	public Vector3 target;
}
