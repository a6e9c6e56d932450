using UnityEngine;

// an entry of a ScrollGridHelper list
public class ItemUiItem : MonoBehaviour
{
	public CustomRewardItem customRewardItem;
}
