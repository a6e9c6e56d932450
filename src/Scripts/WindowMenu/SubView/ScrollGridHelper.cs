using System.Collections.Generic;
using UnityEngine;

public class ScrollGridHelper : MonoBehaviour
{
	public List<MonoBehaviour> ItemList = new List<MonoBehaviour> ();

	public void UpdateItems (int count, bool flag)
	{
	}

	public void moveContentEaseX (int index)
	{
	}
}
