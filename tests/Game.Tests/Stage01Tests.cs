// Stage 1 and the stage core, through the Stage01 scene as the host builds it and the commands a player types.
using EscapeSystem;
using Host;
using UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// These tests play Stage01 as the host builds it, using the same commands a player types, and
	/// read state from the scene's objects, PlayerPrefs and Session.
	/// </summary>
	public class Stage01Tests
	{
		// The scene after its opening lines, ready for input.
		static Stage01 Begin()
		{
			HostRun.Start("Stage01");
			// 5 s brings up the opening line. The send dismisses it, and 0.5 s lets the text
			// window close before input.
			HostRun.Do("wait 5", "UITextWindow.OnSend", "wait 0.5");
			return Commands.Find("Stage").GetComponent<Stage01>();
		}

		/// <summary>
		/// activeInHierarchy is false when the object or any of its ancestors is inactive.
		/// </summary>
		static bool Active(string name) => Commands.Find(name).activeInHierarchy;
		/// <summary>
		/// A hidden slot reads as "", so an item that has been used up shows as an empty slot.
		/// </summary>
		static string Slot(int i) => Commands.Find("ItemSlot" + i).activeSelf ? Commands.Find("ItemSlot" + i).GetComponent<UISprite>().spriteName : "";
		static string Bg(Stage01 st) => st.GetBgObj.GetBgTag;

		// Tea poured into all four cups, then the chopsticks taken and the table close-up open.
		static void SetCups()
		{
			// The pot is taken and the text sent, the lid is opened, all four cups are filled at
			// the table, and then the chopsticks are taken and the table close-up is opened again.
			HostRun.Do("tap 麦茶", "wait 1", "UITextWindow.OnSend", "tap フタ", "UIToolBar.OnUpClose",
				"tap テーブル", "tap 席1", "tap 席2", "tap 席3", "tap 席4", "UIToolBar.OnBgUpClose",
				"tap 箸", "wait 1", "UITextWindow.OnSend", "UIToolBar.OnUpClose", "tap テーブル");
		}

		[Fact]
		public void Stage1PlaysToItsClear()
		{
			HostRun.Start("Stage01");
			HostRun.Do("wait 5");
			// "冒頭" is the label's text after the opening wait, and "末尾" below is the text at the
			// closing line.
			Assert.Equal("冒頭", Commands.Find("LabelNoneChara").GetComponent<UILabel>().text);
			HostRun.Do("UITextWindow.OnSend", "wait 0.5");
			SetCups();
			// 1,2,3,4 set in turn, then rearranged to 2-3-1-4 by taking back and swapping.
			HostRun.Do("tap 席1", "tap 席2", "tap 席3", "tap 席4", "tap 席1", "tap 席3", "tap 席2", "tap 席1",
				"wait 2", "UITextWindow.OnSend", "wait 2", "UITextWindow.OnSend", "wait 1");
			Assert.True(Active("ごはん"));
			HostRun.Do("tap おにぎり", "tap おにぎり", "tap お茶", "tap お茶",
				"tap そうめん", "Stage01.SomenAnimaFinish", "tap そうめん", "Stage01.SomenAnimaFinish",
				"wait 2", "UITextWindow.OnSend", "wait 2");
			Assert.Equal("末尾", Commands.Find("LabelNoneChara").GetComponent<UILabel>().text);
			HostRun.Do("UITextWindow.OnSend", "wait 3");
			Assert.True(Active("ClearBody"));
			// One send after the closing line both saves the clear and releases stage 2.
			Assert.Equal((1, 1), (PlayerPrefs.GetInt("stage1_clear"), PlayerPrefs.GetInt("stage2_release")));
			Assert.Contains("[scene] -> Stage02", HostRun.Do("UIStageClear.OnNext", "wait 3"));
		}

		[Fact]
		public void MovesAndCloseUps()
		{
			var st = Begin();
			var fan = HostRun.Do("tap 扇風機", "tap 扇風機のスイッチ", "StageBehavior.Bg01Fan_AnimaFinish", "wait 0.2", "UIToolBar.OnBgUpClose");
			Assert.Contains("[anim] 扇風機: on", fan);
			// Switching the fan on also animates the copy in the close-up that is open at the same
			// time.
			Assert.Contains("[anim] 扇風機アップ: on", fan);	// the open close-up's fan too
			Assert.Contains("[audio] play fan", fan);
			HostRun.Do("tap 箱");
			Assert.True(st.IsBgUp && Active("居間の箱"));
			HostRun.Do("UIToolBar.OnBgUpClose");
			Assert.False(st.IsBgUp);
			HostRun.Do("tap 庭先");
			// A move starts a camera fade, and 1 s of waiting is enough for it to reach the new
			// background.
			Assert.True(CameraFade.IsActive);
			var moved = HostRun.Do("wait 1");
			Assert.Contains("[audio] stop fan", moved);
			Assert.Contains("[music] volume 1", moved);
			Assert.Equal("庭", Bg(st));
			Assert.True(Active("LeftArrow") && !Active("RightArrow") && !Active("BackSprite"));
			var back = HostRun.Do("UIToolBar.OnLeftArrow", "wait 1");
			Assert.Equal("居間", Bg(st));
			Assert.Contains("[audio] play bell", back);
			Assert.Contains("[music] volume 0.6", back);
			HostRun.Do("tap 庭先", "wait 1", "tap 門", "wait 1", "UIToolBar.OnLeftArrow", "wait 1", "tap 金網", "wait 1");
			Assert.Equal("雑木林", Bg(st));
			// From 雑木林, the back button returns to 空き地, not to the previous background.
			HostRun.Do("UIButtonObj.EventExecute", "wait 1");
			Assert.Equal("空き地", Bg(st));
		}

		[Fact]
		public void ItemsGoInAndOutOfTheBox()
		{
			var st = Begin();
			HostRun.Do("tap テーブル");
			Assert.DoesNotContain("water", HostRun.Do("tap 席1"));
			HostRun.Do("UIToolBar.OnBgUpClose", "tap 麦茶", "wait 1", "UITextWindow.OnSend");
			Assert.Equal("item_64(pod)", Slot(1));
			Assert.True(Active("麦茶") && st.GetUpScreen.IsUp);
			HostRun.Do("UIToolBar.OnUpClose", "tap テーブル");
			// Without the lid opened, tapping a seat pours nothing and prints no water.
			Assert.DoesNotContain("water", HostRun.Do("tap 席1"));	// the lid is still shut
			HostRun.Do("UIToolBar.OnBgUpClose", "UIItemBox.OnItem 0");
			Assert.True(Active("麦茶"));
			HostRun.Do("tap フタ", "UIToolBar.OnUpClose", "tap テーブル");
			// Three seats are filled and the pot stays in slot 1. The fourth pour below uses it
			// up, so the slot empties and its Session flag turns false.
			Assert.Contains("water", HostRun.Do("tap 席1", "tap 席2", "tap 席3"));
			Assert.Equal("item_64(pod)", Slot(1));
			HostRun.Do("tap 席4");
			Assert.Equal("", Slot(1));
			Assert.False(Session.GetBool("麦茶"));
			// Spent: a later check uses it again and nothing changes.
			Assert.DoesNotContain("water", HostRun.Do("tap 席1"));
			Assert.Equal("", Slot(1));
		}

		[Fact]
		public void TouchesReachObjectsButNotThroughTheUI()
		{
			var st = Begin();
			// The tap lands on the menu button first, so the calendar underneath does not open.
			Assert.DoesNotContain("play up", HostRun.Do("tap MenuButton"));	// the menu button lies over the calendar
			Assert.False(st.IsBgUp);
			HostRun.Do("tap カレンダー");
			Assert.True(Active("居間のカレンダー"));
			var effect = Commands.Find("TapEffect(Clone)");
			Assert.True(effect.activeInHierarchy);
			// The effect is placed at the tapped object's height, compared to 2 decimal places.
			Assert.Equal(Commands.Find("カレンダー").transform.position.y, effect.transform.position.y, 2);
			HostRun.Do("wait 1");
			Assert.False(effect.activeSelf);	// the effect's particles end it
			HostRun.Do("UIToolBar.OnBgUpClose", "tap カレンダー");
			// The pool shows the same effect object again instead of creating a new one.
			Assert.True(effect.activeSelf);	// and the pool shows the same copy again
		}

		[Fact]
		public void MenuAndTopBar()
		{
			Begin();
			HostRun.Do("UIToolBar.OnMenu");
			Assert.True(Active("MenuBody"));
			Assert.Contains("mailto:bugreport@", HostRun.Do("UIMenu.OnMail"));
			HostRun.Do("UIMenu.OnBack");
			Assert.False(Active("MenuBody"));
			Assert.Contains("[scene] -> Home", HostRun.Do("UIToolBar.OnMenu", "UIMenu.OnHome", "wait 3"));
			// The stage is started again because UIMenu.OnHome has left it.
			Begin();
			Assert.Contains("[scene] -> Select", HostRun.Do("UIToolBar.OnSelect", "wait 3"));
		}

		[Fact]
		public void ChopsticksOnlyFinishIn2314AndCanBeTakenBack()
		{
			var st = Begin();
			SetCups();
			// Placing the sets in the order 1-2-3-4 is the wrong arrangement, so the rest stays
			// hidden and the close-up stays open.
			HostRun.Do("tap 席1", "tap 席2", "tap 席3", "tap 席4", "wait 2");
			Assert.False(Commands.Find("箸置き台").GetComponent<SpriteRenderer>().enabled);
			Assert.True(st.IsBgUp);
			// Tapping a seat with nothing in hand takes that seat's chopsticks back into slot 1
			// and empties stand 4.
			HostRun.Do("tap 席4");	// empty hand: taken back
			Assert.True(Session.GetBool("箸4"));
			Assert.Equal("item_64(chopsticks)4", Slot(1));
			Assert.Equal(0, Commands.Find("箸立て4").transform.childCount);
			HostRun.Do("tap 席1", "tap 席3", "tap 席2", "tap 席1", "tap 席4", "wait 1");
			Assert.True(Commands.Find("箸置き台").GetComponent<SpriteRenderer>().enabled);
		}

		[Fact]
		public void LockHoldsDuringAnEventAndIsReleasedAfter()
		{
			var st = Begin();
			HostRun.Do("tap 扇風機", "tap 扇風機のスイッチ");
			// While the switch animation runs, the stage is locked, so a second tap prints nothing
			// containing "pa".
			Assert.DoesNotContain("pa", HostRun.Do("tap 扇風機のスイッチ"));	// locked until the switch animation ends
			HostRun.Do("StageBehavior.Bg01Fan_AnimaFinish", "wait 0.2");
			Assert.Contains("[anim] 扇風機: off", HostRun.Do("tap 扇風機のスイッチ"));
		}

		[Fact]
		public void AMoveIsIgnoredWhileAnotherRuns()
		{
			var st = Begin();
			// The gate command sent during the move to 庭 is ignored. So the move sound plays once
			// and the stage ends on 庭.
			var output = HostRun.Do("tap 庭先", "StageBehavior.OnBg02_Gate", "wait 1");
			Assert.Equal("庭", Bg(st));
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "btn_move"));
			// Once that move has finished, the same command moves on to 坂.
			HostRun.Do("StageBehavior.OnBg02_Gate", "wait 1");
			Assert.Equal("坂", Bg(st));
		}
	}
}
