/*
 * Rebuilds a row of copies of a hidden template, one per good among the first count in the list
 * that the parent tab's param selects, and tweens the content holding them sideways to line up one
 * item.
 */
using System.Collections.Generic;
using UnityEngine;

// a horizontal strip of items, copies of itemTemplate cellWidth apart in content, showing the goods of its tab
public class ScrollGridHelper : MonoBehaviour
{
	public List<MonoBehaviour> ItemList = new List<MonoBehaviour> ();
	public ItemUiItem itemTemplate;
	public GameObject content;
	public float cellWidth = 40;

	public void UpdateItems (int count, bool resetPosition)
	{
		foreach (var old in ItemList) {
			Destroy (old.gameObject);
		}
		ItemList.Clear ();
		itemTemplate.gameObject.SetActive (false);
		var goods = Main.playerStats.DicItemShowTypeToList [transform.parent.GetComponent<CustomTabSubview> ().param];
		for (int i = 0; i < count; i++) {
			var item = Instantiate (itemTemplate);
			item.transform.SetParent (content.transform, false);
			item.transform.localPosition = new Vector3 (i * cellWidth, 0, 0);
			// count must not exceed the goods list length.
			item.customRewardItem.currentGood = goods [i] as Good;
			item.gameObject.SetActive (true);
			ItemList.Add (item);
		}
		if (resetPosition) {
			content.transform.localPosition = Vector3.zero;
		}
	}

	public void moveContentEaseX (int index)
	{
		LeanTween.cancel (content);
		// Index 3 with cellWidth 40 targets x = -120, cancelling item 3's offset.
		LeanTween.moveLocal (content, new Vector3 (-index * cellWidth, 0, 0), 0.3f).setEase (LeanTweenType.easeOutCubic);
	}
}
