/*
 * Maps int keys to SingleStateInRing objects and writes each key back onto its state.
 */
using System.Collections.Generic;
using UnityEngine;

public class StateRing {
	private Dictionary<int, SingleStateInRing> dic = new Dictionary<int, SingleStateInRing>();
	public void addSingleState(int key, SingleStateInRing singleState) {
		singleState.key = key;
		// Dictionary.Add throws on a duplicate key, but the key was already written onto the
		// state.
		dic.Add(key, singleState);
	}
	public SingleStateInRing getSingleState(int key) {
		if (dic.ContainsKey(key)) {
			return dic[key];
		}
		// A missing key returns null rather than throwing.
		return null;
	}

	public int GetCount()
	{
		return dic.Count;
	}

	public void Clear()
	{
		dic.Clear();
	}
}
