/*
 * Shows the items listed under param in a horizontal scroll grid, with one item highlighted and
 * its description in itemDesc. Left and right input and clicks all go through setItemIsSelected,
 * which records the index, scrolls the grid and updates the highlights and text. The grid is built
 * only on the first updateByData call.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using InControl;
using Holoville.HOTween;
using Holoville.HOTween.Core.Easing;

public class TokenSubview : CustomTabSubview
{
	public tk2dTextMesh itemDesc;
	public ScrollGridHelper scrollGridHelper;
	public GameObject itemTemplate;
	public GameObject barConGo;
	public GameObject sliderBar;

	bool isInit;

	public TokenSubview ()
	{
	}

	int currentSelectIndex;

	public override void handleInput ()
	{
		base.handleInput ();
		// This check keeps the modulo and the last-index arithmetic below away from an empty list.
		if (Main.playerStats.DicItemShowTypeToList [param].Count == 0) {
			return;
		}
		if (InControlHelper.IsRightClicked) {
			// Selection wraps both ways: with 3 items, right from index 2 gives (2+1)%3 = 0, and
			// left from 0 gives 3-1 = 2.
			setItemIsSelected ((currentSelectIndex + 1) % Main.playerStats.DicItemShowTypeToList [param].Count);
		} else if (InControlHelper.IsLeftClicked) {
			setItemIsSelected (currentSelectIndex - 1 < 0 ? Main.playerStats.DicItemShowTypeToList [param].Count - 1 : currentSelectIndex - 1);
		}
	}

	public override void updateByData ()
	{
		base.updateByData ();
		if (!isInit) {
			isInit = true;
			// Because of isInit, items added to the list after the first call are not added to the
			// grid.
			scrollGridHelper.UpdateItems (Main.playerStats.DicItemShowTypeToList [param].Count, true);
			if (Main.playerStats.DicItemShowTypeToList [param].Count == 0) {
				itemDesc.text = "You have nothing.";
			} else {
				setItemIsSelected (0);
			}
		}
	}

	void setItemIsSelected (int index)
	{
		currentSelectIndex = index;


		// With fewer than two items there is nothing to scroll, so the content stays put.
		if (scrollGridHelper.ItemList.Count >= 2) {
			scrollGridHelper.moveContentEaseX (index);
		}


		for (int i = 0; i < scrollGridHelper.ItemList.Count; i++) {
			if (i == index) {
				CustomRewardItem reward = (scrollGridHelper.ItemList [i] as ItemUiItem).customRewardItem;
				reward.setSelect (true);
				itemDesc.text = reward.currentGood.ConfigItem.desc;
			} else {
				CustomRewardItem reward = (scrollGridHelper.ItemList [i] as ItemUiItem).customRewardItem;
				reward.setSelect (false);
			}
		}
	}

	#region implemented abstract members of CustomTabSubview

	public override void onClick (int itemIndex)
	{
		setItemIsSelected (itemIndex);
	}

	public override void resetDefault ()
	{
		base.resetDefault ();
		
	}

	#endregion
}
