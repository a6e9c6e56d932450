using UnityEngine;

public class ItemUiItem : MonoBehaviour
{
	public CustomRewardItem customRewardItem;
}
