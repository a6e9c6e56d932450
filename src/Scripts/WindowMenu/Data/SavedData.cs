using System.Collections.Generic;

public class SavedData
{
	public int isShowRecoverTip;
	public List<int> listVolume = new List<int> ();
}
