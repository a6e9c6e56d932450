using UnityEngine;

// a displayed object at x, y (px, y up)
public class MovieClip : MonoBehaviour
{
	public float x;
	public float y;
}
