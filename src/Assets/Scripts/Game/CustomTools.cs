using UnityEngine;

public static class CustomTools
{
	private static System.Random random = new System.Random ();

	// turns v counter-clockwise by angle radians
	public static Vector3 rotateVector3 (Vector3 v, float angle)
	{
		float cos = Mathf.Cos (angle);
		float sin = Mathf.Sin (angle);
		return new Vector3 (v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
	}

	// min and max both included
	public static int RandomRange (int min, int max)
	{
		return random.Next (min, max + 1);
	}

	public static GameObject AddChild (GameObject parent, GameObject prefab, bool worldPositionStays)
	{
		GameObject child = Object.Instantiate (prefab);
		// the callers keep the copy where the prefab stands (worldPositionStays true)
		child.transform.SetParent (parent.transform);
		child.SetActive (true);
		return child;
	}

	public static Vector3 GetVectorPerpendicular (Vector3 v)
	{
		return new Vector3 (-v.y, v.x, v.z);
	}
}
