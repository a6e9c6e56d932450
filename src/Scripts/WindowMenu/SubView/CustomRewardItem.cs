using UnityEngine;

// a good shown in a list, with a mark while it is selected
public class CustomRewardItem : MonoBehaviour
{
	public Good currentGood;
	public GameObject goSelect;

	public void setSelect (bool selected)
	{
		goSelect.SetActive (selected);
		if (selected) {
			Game.log ("item " + currentGood.ConfigItem.id + " selected");
		}
	}
}
