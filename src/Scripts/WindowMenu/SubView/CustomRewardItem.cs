using UnityEngine;

public class CustomRewardItem : MonoBehaviour
{
	public Good currentGood;

	public void setSelect (bool selected)
	{
	}
}
