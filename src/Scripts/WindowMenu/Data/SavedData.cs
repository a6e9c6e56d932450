using System.Collections.Generic;

// listVolume: the music and sound levels (full at first), then the taste once chosen
public class SavedData
{
	public int isShowRecoverTip;
	public List<int> listVolume = new List<int> { 10, 10 };
}
