/*
 * An event carries a type string and any arguments. REventListeners keeps listeners per type and
 * calls them in the order they were added. Removing takes out one matching registration, and
 * HasListener is false once a type's list is empty.
 */
using System;
using System.Collections.Generic;

public class REvent
{
	public static string GAME_PAUSE_CHANGE = "GAME_PAUSE_CHANGE";
	public static string ENTITY_ACTION_STATE_CHANGE = "ENTITY_ACTION_STATE_CHANGE";

	public string type;
	public object[] args;

	public REvent (string type, params object[] args)
	{
		this.type = type;
		this.args = args;
	}
}

// the listeners of one dispatcher (Game, each Entity), by event type
public class REventListeners
{
	private Dictionary<string, List<Action<REvent>>> dic = new Dictionary<string, List<Action<REvent>>> ();

	public void AddListener (string type, Action<REvent> listener)
	{
		List<Action<REvent>> list;
		if (!dic.TryGetValue (type, out list)) {
			dic [type] = list = new List<Action<REvent>> ();
		}
		list.Add (listener);
	}

	public void RemoveListener (string type, Action<REvent> listener)
	{
		List<Action<REvent>> list;
		if (dic.TryGetValue (type, out list)) {
			list.Remove (listener);
		}
	}

	public bool HasListener (string type)
	{
		List<Action<REvent>> list;
		return dic.TryGetValue (type, out list) && list.Count > 0;
	}

	public void DispatchEvent (REvent evt)
	{
		List<Action<REvent>> list;
		if (dic.TryGetValue (evt.type, out list)) {
			// A copy is iterated, so listeners added or removed by a listener do not change the
			// current dispatch.
			foreach (var listener in list.ToArray ()) {
				listener (evt);
			}
		}
	}
}
