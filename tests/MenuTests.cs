/*
 * checks the volume and token tabs and the test menu by spawning them in a scripted scene,
 * pressing keys and clicking, then reading saved data, audio levels, widget states and the trace.
 * The constructor installs new game data, player stats, window manager and audio manager for each
 * test, so saved volumes, items, windows and music start the same every time
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

// the menus: the volume and token tabs, the window slides and the test menu
public class MenuTests : SceneTest
{
	private readonly List<string> lines = new List<string> ();

	public MenuTests ()
	{
		// new GameData, PlayerStats, WindowManager and AudioManager objects replace the shared
		// instances; xUnit creates a new class instance for each test, so each test starts from
		// new ones
		scene = new Scene (lines.Add);
		GameData.Instance = new GameData ();
		Main.playerStats = new PlayerStats ();
		WindowManager.Instance = new WindowManager ();
		AudioManager.Instance = new AudioManager ();
	}

	private void Press (string key)
	{
		// a press is followed by one frame so the menu can react before the next assertion
		Play ("press " + key + "\nrun 1");
	}

	[Fact]
	public void VolumeTabMovesTheHoverChangesLevelsAndSavesTheTaste ()
	{
		GameData.Instance.m_savedData.listVolume = new List<int>{ 5, 5 };
		Play ("spawn VolumeSubview 0 0 name=vol soundVolumeSetting.index=1 listTaste=2\nrun 1");
		var vol = Get<VolumeSubview> ("vol");
		// a two-entry list gets a third entry, 1, and taste 1 and the tip checkbox are shown
		Assert.Equal (new[]{ 5, 5, 1 }, GameData.Instance.m_savedData.listVolume);
		Assert.True (vol.listTaste [0].active);
		Assert.True (vol.checkBox.active);
		Press ("Right");
		Press ("Down");
		Press ("Left");
		Assert.Equal (0.6f, MasterAudio.PlaylistMasterVolume, 3);
		// Right raises music from 5 to 6, Down moves the hover to sound, and Left lowers it from 5
		// to 4; each level / 10 becomes the audio volume
		Assert.Equal (0.4f, MasterAudio.MasterVolumeLevel, 3);
		Assert.False (vol.musicVolumeSetting.goHover.activeSelf);
		Assert.True (vol.soundVolumeSetting.goHover.activeSelf);
		Play ("click listTaste 1");
		// clicking taste button 1 saves taste 2 as the third entry
		Assert.Equal (new[]{ 6, 4, 2 }, GameData.Instance.m_savedData.listVolume);
		Assert.True (vol.listTaste [1].active && !vol.listTaste [0].active);
		GameData.Instance.dicKeyTypeToKeyCode ["jump"] = "Q";
		Play ("call vol onClickReset");
		// onClickReset puts jump back to Z on the HUD's mappings after it was set to Q
		Assert.Equal ("Z", Game.Instance.hud.control_iphone.GetComponent<ControlMappings> ().dicKeyTypeToKeyCode ["jump"]);
	}

	[Fact]
	public void VolumeStaysInItsRangeAndASavedTasteIsShown ()
	{
		GameData.Instance.m_savedData.listVolume = new List<int>{ 10, 0, 2 };
		GameData.Instance.m_savedData.isShowRecoverTip = 1;
		Play ("spawn VolumeSubview 0 0 name=vol soundVolumeSetting.index=1 listTaste=2\nrun 1");
		Press ("Right");
		Press ("Up");
		Press ("Left");
		// Right on music at 10 and Left on sound at 0 change nothing, so levels stay within 0 to
		// 10
		Assert.Equal (new[]{ 10, 0, 2 }, GameData.Instance.m_savedData.listVolume);
		Assert.True (Get<VolumeSubview> ("vol").listTaste [1].active);
		// saved taste 2 shows button 1, and isShowRecoverTip = 1 hides the checkbox
		Assert.False (Get<VolumeSubview> ("vol").checkBox.active);
	}

	[Fact]
	public void TokenTabCyclesTheSelectionAndShowsItsDescription ()
	{
		Play ("call Main.playerStats addItem 1\ncall Main.playerStats addItem 2\ncall Main.playerStats addItem 3\nspawn TokenSubview 0 0 name=token param=1\nrun 1");
		var token = Get<TokenSubview> ("token");
		for (int i = 0; i < 4; i++) {
			Press ("Right");
		}
		Play ("run 30");
		var items = token.scrollGridHelper.ItemList.ConvertAll (item => ((ItemUiItem)item).customRewardItem.goSelect.activeSelf);
		// four Rights over three items wrap round to the second item: 0, 1, 2, 0, 1
		Assert.Equal (new[]{ false, true, false }, items);
		Assert.Equal (ConfigItem.dicItem [2].desc, token.itemDesc.text);
		// after 30 frames the grid content has scrolled to x -40
		Assert.Equal (-40f, token.scrollGridHelper.content.transform.localPosition.x, 3);
		Press ("Left");
		Press ("Left");
		// two Lefts from the second item wrap from the first round to the third
		Assert.Equal (ConfigItem.dicItem [3].desc, token.itemDesc.text);
	}

	[Fact]
	public void EmptyTokenTabSaysSoAndIgnoresKeys ()
	{
		Play ("spawn TokenSubview 0 0 name=token param=1\nrun 1");
		Press ("Right");
		Assert.Equal ("You have nothing.", Get<TokenSubview> ("token").itemDesc.text);
		Assert.Empty (Get<TokenSubview> ("token").scrollGridHelper.ItemList);
	}

	[Fact]
	public void SlideInMovesTheWindowUpWithAWhooshAndIgnoresKeysUntilItEnds ()
	{
		Play ("spawn TestMenu 0 0 name=menu key_name=test zOrder=5\nrun 1\ncall WindowManager.Instance ShowMenu test WindowAnimateParam_SlideIn");
		var menu = Get<TestMenu> ("menu");
		// the slide starts 700 px below its place, and z comes from zOrder 5
		Assert.Equal (new Vector3 (0, -700, 5), menu.transform.localPosition);
		Play ("run 29\npress Esc\nrun 31");
		Assert.Equal (new Vector3 (0, 0, 5), menu.transform.localPosition);
		// the Esc pressed after 29 frames of the slide plays no second whoosh, and 31 frames later
		// the menu is in place
		Assert.Single (lines.FindAll (line => line.EndsWith ("menu_whoosh")));
		Play ("press Esc\nrun 1");
		// once the slide is over, Esc plays the whoosh again
		Assert.Equal (2, lines.FindAll (line => line.EndsWith ("menu_whoosh")).Count);
	}

	[Fact]
	public void EscSlidesTheTestMenuOutAndPlaysTheLevelMusicAgain ()
	{
		Play ("call AudioManager.Instance PlayMusic level1\nspawn TestMenu 0 0 name=menu key_name=test\nrun 1\npress Esc\nrun 60");
		// level1 is logged twice, once when it is first played and once after the menu goes
		Assert.Equal (2, lines.FindAll (line => line.EndsWith ("music level1")).Count);
		Assert.Contains ("f=2 sound menu_whoosh", lines);
		// the whoosh at frame 2 and the hide at frame 61 are 59 frames apart
		Assert.Contains ("f=61 window test hidden", lines);
		Assert.False (Get<TestMenu> ("menu").gameObject.activeSelf);
	}

	[Fact]
	public void CommandButtonHidesTheTestMenuWithNoMusicWhenNoneWasPlaying ()
	{
		Play ("spawn TestMenu 0 0 name=menu key_name=test\nrun 1\npress Command\nrun 60");
		// with no music played before, hiding logs no music line
		Assert.DoesNotContain (lines, line => line.Contains (" music "));
		Assert.Contains ("f=61 window test hidden", lines);
	}
}
