/*
 * Settings tab with music and sound volume controls, a two-button taste choice and a checkbox, all
 * stored in GameData's saved data. Up and down move focus and its hover marker between the two
 * volume controls, and left and right change the focused one by one step. The first updateByData
 * call sets everything up; later calls do nothing here.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using System.Collections.Generic;
using InControl;

public class VolumeSubview : CustomTabSubview
{
	public CustomVolumeSetting musicVolumeSetting;
	public CustomVolumeSetting soundVolumeSetting;
	public CustomTabButton checkBox;

	bool isInit;

	CustomVolumeSetting curSetting;

	public List<CustomTabButton> listTaste;

	public VolumeSubview ()
	{
	}

	void onClickCheckBox ()
	{
		checkBox.setActive (!checkBox.active);
		// The stored flag is the inverse of the box: checked saves 0, unchecked saves 1.
		GameData.Instance.m_savedData.isShowRecoverTip = checkBox.active ? 0 : 1;
	}

	#region implemented abstract members of CustomTabSubview

	/// <summary>
	/// curSetting is first assigned in updateByData, so input handling expects that call to have
	/// run.
	/// </summary>
	public override void handleInput ()
	{
		base.handleInput ();
		if (InControlHelper.IsLeftClicked) {
			curSetting.ChangeVolume (-1);
		} else if (InControlHelper.IsRightClicked) {
			curSetting.ChangeVolume (1);
		} else if (InControlHelper.IsUpClicked || InControlHelper.IsDownClicked) {
			if (curSetting == musicVolumeSetting) {
				curSetting.goHover.SetActive (false);
				curSetting = soundVolumeSetting;
				curSetting.goHover.SetActive (true);
			} else if (curSetting == soundVolumeSetting) {
				curSetting.goHover.SetActive (false);
				curSetting = musicVolumeSetting;
				curSetting.goHover.SetActive (true);
			}
		}
	}

	public override void updateByData ()
	{
		base.updateByData ();
		if (!isInit) {
			isInit = true;

			curSetting = musicVolumeSetting;
			curSetting.goHover.SetActive (true);

			musicVolumeSetting.init ();
			soundVolumeSetting.init ();
			musicVolumeSetting.updateByData ();
			soundVolumeSetting.updateByData ();
			int taste;
			// If index 2 cannot be read, for example when listVolume has fewer than three entries,
			// the taste falls back to 1.
			try {
				taste = GameData.Instance.m_savedData.listVolume[2];
			} catch (System.Exception) {
				taste = 1;
			}
			setTaste (taste);

			for (int i = 0; i < listTaste.Count; i++) {
				listTaste [i].OnClickUIItem += delegate(tk2dUIItem obj) {
					// The button's list position plus one is the taste, so the second button gives
					// 2.
					int arg = listTaste.IndexOf (obj.GetComponent<CustomTabButton> ()) + 1;
					setTaste (arg);
				};
			}


		

			checkBox.setActive (GameData.Instance.m_savedData.isShowRecoverTip == 0);
		} else {

		}
	}

	void setTaste (int taste)
	{
		listTaste [taste - 1].setActive (true);
		// This assumes exactly two buttons and a taste of 1 or 2: taste 1 activates index 0 and
		// deactivates 1-0 = 1, and taste 2 does the reverse.
		listTaste [1 - (taste - 1)].setActive (false);
		// The append only lands at index 2 when the list holds exactly two entries.
		if (GameData.Instance.m_savedData.listVolume.Count >= 3) {
			GameData.Instance.m_savedData.listVolume[2] = taste;
		} else {
			GameData.Instance.m_savedData.listVolume.Add (taste);
		}
	}

	public void onClickReset ()
	{
		GameData.Instance.setDefaultKeyTypeToKeyCode ();
		Game.Instance.hud.control_iphone.GetComponent<ControlMappings> ().resetKeySetting ();
		// isInit is already set after the first show, so this call only reaches base.updateByData
		// and does not rebuild the volume controls.
		updateByData ();
	}

	public override void resetDefault ()
	{
		base.resetDefault ();
	}

	#endregion
}
