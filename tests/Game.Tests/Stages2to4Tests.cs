// Stages 2-4 through their scenes as the host builds them and the commands a player types: each stage to its clear,
// and the locks, the cup swap and the password filter they rest on.
using EscapeSystem;
using Host;
using TMPro;
using UnityEngine;
using Xunit;
using static Game.Tests.HostRun;

namespace Game.Tests
{
	public class Stages2to4Tests
	{
		// Stage 2 up to the diary page open with the coloured pencils in hand (the date dial refused before them).
		static St02_DiaryDayLock Diary()
		{
			// Diary is called once per test that needs the diary page, and every call begins by
			// starting Stage02 through HostRun. It returns the date lock by its scene name, so
			// callers can read IsAnswer and look at its dials later.
			HostRun.Start("Stage02");
			Do("wait 6;UITextWindow.OnSend;wait 1;tap お母さん;wait 1;UITextWindow.OnSend;wait 1;UITextWindow.OnSend;tap 絵日記の表紙");
			var daylock = Find<St02_DiaryDayLock>("絵日記のページ");
			// The date dial is pressed before the pencils are held. The returned text must not
			// contain write2, so the dial takes no input at this point.
			Assert.DoesNotContain("write2", Do("St02_DiaryDayLock.OnButtonKey 0"));
			// The chain picks up the key, opens the box and takes 箱の色鉛筆. It closes the views and
			// ends on UIItemBox.OnItem 0 with the diary page on screen.
			Do("UIToolBar.OnUpClose;tap 落ちている鍵;wait 1;UIToolBar.OnUpClose;UIToolBar.OnLeftArrow;wait 1;tap 箱;wait 0.5;tap 箱のふた;wait 2;" +
				"UITextWindow.OnSend;wait 1;tap 箱の色鉛筆;wait 1;UITextWindow.OnSend;UIToolBar.OnUpClose;UIToolBar.OnBgUpClose;UIItemBox.OnItem 0");
			// Both conditions are checked together. The pencil flag alone is not enough, because
			// callers go straight on to the lock and need the page still active in the hierarchy.
			Assert.True(Session.GetBool("色鉛筆") && daylock.gameObject.activeInHierarchy);
			return daylock;
		}

		[Fact]
		public void Stage2PlaysToItsClear()
		{
			Diary();
			// Using the pencils on 絵の枠 must start the page's event animation. From then on the
			// frame's collider must be off.
			Assert.Contains("[anim] 絵日記のページ: event", Do("Stage02.OnUseColoredPencil 絵の枠"));
			Assert.False(Find<Collider2D>("絵の枠").enabled);
			// The pencil animation's finish is raised by command rather than waited for. Only then
			// does the line before the date appear.
			Do("Stage02.ColoredPencilAnimaFinish;wait 1");
			Assert.Equal("絵日記日付前", Line());
			// colours 3,1,2 (purple, red, blue), date 1-5
			Do("UITextWindow.OnSend;wait 0.5;tap 花1;tap 花1;tap 花1;tap 花2;tap 花3;tap 花3;St02_DiaryDayLock.OnButtonKey 0;" +
				"St02_DiaryDayLock.OnButtonKey 1;St02_DiaryDayLock.OnButtonKey 1;St02_DiaryDayLock.OnButtonKey 1;St02_DiaryDayLock.OnButtonKey 1;St02_DiaryDayLock.OnButtonKey 1;wait 1");
			// Checking the date typed above: one press of key 0 moves the tens dial from 0 to 1,
			// and five presses of key 1 move the ones dial from 0 to 5. With the colours already
			// on 3, 1, 2, the completion line must follow.
			Assert.Equal("絵日記完成", Line());
			// Two more sends and waits run the closing dialogue. After them the clear panel must
			// be active and stage 2 recorded as cleared.
			Do("UITextWindow.OnSend;wait 1.5;UITextWindow.OnSend;wait 3");
			Assert.True(Commands.Find("ClearBody").activeSelf && Cleared(2));
		}

		[Fact]
		public void DiaryLocksRefuseWrongColoursAndDates()
		{
			var daylock = Diary();
			// These are the same colour taps as the full run. They alone set st02_diarypict,
			// before any date is entered.
			Do("tap 花1;tap 花1;tap 花1;tap 花2;tap 花3;tap 花3");
			Assert.True(Session.GetBool("st02_diarypict"));
			// A single tap on 花2 gives colour 1, which shows red, matching the 3,1,2 order the
			// full run uses.
			Assert.Equal(Color.red, Find<SpriteRenderer>("花2").color);
			// the ones dial runs through all ten digits; the tens dial runs 0-3 and wraps: five presses give 1
			for (int i = 0; i < 14; i++) Do("St02_DiaryDayLock.OnButtonKey 1");
			for (int i = 0; i < 5; i++) Do("St02_DiaryDayLock.OnButtonKey 0");
			// Here 14 presses of key 1 leave the ones dial on 14 mod 10 = 4, and 5 presses of key
			// 0 leave the tens dial on 5 mod 4 = 1. The date reads 1-4, one short of the answer.
			Assert.Equal(("数字1", "数字4"), (Find<SpriteRenderer>("日付1").sprite.name, Find<SpriteRenderer>("日付2").sprite.name));
			// With the wrong date, neither the date flag nor the lock's IsAnswer is set.
			Assert.False(Session.GetBool("st02_diaryday") || daylock.IsAnswer);
			// a colour changed away from the answer, then the right date: still not finished
			Do("tap 花1;St02_DiaryDayLock.OnButtonKey 1;wait 1");
			// One more press takes the ones dial from 4 to 5, the answer, so st02_diaryday is set.
			// The fourth tap on 花1 moved that flower off its answer colour, so st02_diarypict is
			// cleared.
			Assert.True(Session.GetBool("st02_diaryday") && !Session.GetBool("st02_diarypict"));
			// 絵日記 is set even here. That flag therefore does not mean the page is finished;
			// IsAnswer and the stage clear stay false.
			Assert.True(Session.GetBool("絵日記"));
			Assert.False(daylock.IsAnswer || Cleared(2));
		}

		// Stage 3 up to the bottle close-up in the copse with the cup in hand.
		static St03_Bottle Bottle()
		{
			HostRun.Start("Stage03");
			// The chain takes 縁側の水筒の蓋 on the way to 水筒. Callers start with the cup held but not
			// yet set on the bottle.
			Do("wait 6;UITextWindow.OnSend;wait 1;UIToolBar.OnRightArrow;wait 1;tap 縁側の水筒の蓋;wait 1;UITextWindow.OnSend;UIToolBar.OnUpClose;" +
				"tap 門;wait 1;UIToolBar.OnLeftArrow;wait 1;tap 金網;wait 1;tap 水筒;wait 0.5");
			// The cup lock is found by its scene name 水筒のカップ錠. Callers read IsAnswer from it.
			return Find<St03_Bottle>("水筒のカップ錠");
		}

		[Fact]
		public void Stage3PlaysToItsClear()
		{
			Bottle();
			// Tapping 水筒の口 first sets the cup on the bottle, which the swaps need. Each pair of
			// OnCups calls swaps the cups at two positions: 0 with 2 turns 0,1,2 into 2,1,0, and 1
			// with 2 then gives 2,0,1, the answer order.
			Do("tap 水筒の口;wait 0.5;UITextWindow.OnSend;St03_Bottle.OnCups 0;wait 0.5;St03_Bottle.OnCups 2;wait 0.5;St03_Bottle.OnCups 1;wait 0.5;" +
				"St03_Bottle.OnCups 2;wait 1.5;UITextWindow.OnSend;wait 1.5");
			// The solved order must show the hint object in the copse.
			Assert.True(Commands.Find("雑木林の水筒のヒント").activeInHierarchy);
			Do("UIToolBar.OnBgUpClose;UIButtonObj.EventExecute;wait 1;UIToolBar.OnRightArrow;wait 1;tap カーブミラー;wait 2.5");
			Assert.False(Commands.Find("アサガオのアゲハ").activeSelf);
			// Each butterfly finish is raised by command with an index. Finishing 0 must start
			// move2 on アゲハ1, and finishing 1 must lead to the line アゲハ消えた.
			Assert.Contains("[anim] ミラーのアゲハ: move (layer 1)", Do("wait 1"));
			Assert.Contains("[anim] アゲハ1: move2 (layer 1)", Do("Stage03.ButterflyAnimaFinish 0;wait 1"));
			Assert.Equal("アゲハ出現", Line());
			Do("Stage03.ButterflyAnimaFinish 1;wait 1");
			Assert.Equal("アゲハ消えた", Line());
			// The word goes through the input's ValueChanged, EndEdit and OK handlers in that
			// order, the same path a typed entry takes. なかま must give 合言葉正解.
			Do("UITextWindow.OnSend;wait 0.5;UIToolBar.OnLeftArrow;wait 1;tap 男の子;UIInputUGUI.ValueChanged なかま;UIInputUGUI.EndEdit なかま;UIInputUGUI.OnOK;wait 1");
			Assert.Equal("合言葉正解", Line());
			Do("UITextWindow.OnSend;wait 1.5;UITextWindow.OnSend;wait 3");
			Assert.True(Commands.Find("ClearBody").activeSelf && Cleared(3));
		}

		[Fact]
		public void CupSwapNeedsTheCupAndTheAnswerOrder()
		{
			var bottle = Bottle();
			var cup1 = Commands.Find("カップ1").transform;
			// This keeps カップ1's starting position to compare against after each command.
			Vector3 start = cup1.position;
			Do("St03_Bottle.OnCups 0;wait 0.5");
			Assert.Equal(start, cup1.position);	// refused until the cup is set on the bottle
			Do("tap 水筒の口;wait 0.5;UITextWindow.OnSend;St03_Bottle.OnCups 0;wait 0.5");
			// Once the cup is on the bottle, choosing position 0 lifts its cup by 0.3 units. The
			// comparison is made to three decimal places.
			Assert.Equal(start.y + 0.3f, cup1.position.y, 3);
			Do("St03_Bottle.OnCups 0");	// the raised cup taken again goes back down
			Assert.Equal(start.y, cup1.position.y, 3);
			// bg1 is where 水筒のカップ1 stands before the swap. After positions 0 and 1 trade, 水筒のカップ2
			// must stand there, and the lowered カップ2 must sit at カップ1's starting point.
			var bg1 = Commands.Find("水筒のカップ1").transform.position;
			Do("St03_Bottle.OnCups 0;wait 0.5;St03_Bottle.OnCups 1;wait 0.5");	// order 1,0,2
			Assert.Equal(bg1, Commands.Find("水筒のカップ2").transform.position);
			Assert.Equal(start, Commands.Find("カップ2").transform.position);
			Do("St03_Bottle.OnCups 0;wait 0.5;St03_Bottle.OnCups 1;wait 0.5;St03_Bottle.OnCups 2;wait 0.5;St03_Bottle.OnCups 0;wait 0.5");	// 2,1,0
			// The order 2,1,0 is not the answer.
			Assert.False(bottle.IsAnswer);
			Do("St03_Bottle.OnCups 2;wait 0.5;St03_Bottle.OnCups 1;wait 0.5");	// 2,0,1
			// The order 2,0,1 is the answer, the same order the full stage run reaches.
			Assert.True(bottle.IsAnswer);
		}

		[Fact]
		public void PasswordBoxFiltersAndRefuses()
		{
			HostRun.Start("Stage03");
			Do("wait 6;UITextWindow.OnSend;wait 1;UIToolBar.OnLeftArrow;wait 1;tap 男の子");
			// The input component sits on OtherUI and the text field on 合言葉. The test writes the
			// field directly as well as through the handlers.
			var input = Find<UIInputUGUI>("OtherUI");
			var field = Find<TMP_InputField>("合言葉");
			Assert.True(input.IsActive);
			Do("UIInputUGUI.OnOK;wait 0.5");	// nothing typed
			Assert.Equal("合言葉失敗", Line());
			// A failed OK closes the box, so the next entry needs 男の子 tapped again.
			Assert.False(input.IsActive);
			field.text = "nakama";
			Do("UITextWindow.OnSend;tap 男の子;UIInputUGUI.ValueChanged nakama;UIInputUGUI.EndEdit nakama");
			// After nakama passes through ValueChanged and EndEdit, the field must read empty. The
			// Latin-letter entry does not stay in it.
			Assert.Equal("", field.text);
			// A kana word that is not the answer reaches OK and fails. st3_password stays unset.
			Do("UIInputUGUI.ValueChanged ともだち;UIInputUGUI.EndEdit ともだち;UIInputUGUI.OnOK;wait 0.5");
			Assert.Equal("合言葉失敗", Line());
			Assert.False(Session.GetBool("st3_password"));
		}

		[Fact]
		public void Stage3MovesZoomsAndTalksWithoutThePasswordBox()
		{
			HostRun.Start("Stage03");
			Commands.Find("OtherUI").name = "OtherUI (not in this scene)";	// the stage allows for a scene without the password root
			string output = Do("wait 6;send;wait 1;UIToolBar.OnLeftArrow;wait 1;tap 男の子;UIToolBar.OnRightArrow;wait 1;tap カーブミラー;wait 0.5;close;UIToolBar.OnMenu");
			// The whole output is searched for the text Exception. An exception reported anywhere
			// in the moves, the zoom, the talk or the menu fails the test.
			Assert.DoesNotContain("Exception", output);
			Assert.Equal(0f, CameraFade.Alpha);	// the moves' fades ran to their end
		}

		// Stage 4 up to the living room after the delivery, with the scissors and the vegetables from the parcel.
		static void Parcel()
		{
			HostRun.Start("Stage04");
			// Stage04.BgDeliveryAnimaFinish is raised by command to end the delivery. The longer
			// wait that follows covers the dialogue after it.
			Do("wait 6;UITextWindow.OnSend;wait 1;tap お父さん;wait 0.5;UITextWindow.OnSend;wait 0.5;Stage04.BgDeliveryAnimaFinish;wait 0.5;" +
				"UITextWindow.OnSend;wait 4;UITextWindow.OnSend;wait 1;tap ダンボール;wait 0.5");
			// The first tap on ダンボール shows it closed. The chain then fetches 棚のハサミ and taps the
			// box again to open it.
			Assert.Equal("ダンボール（閉）", Line());
			Do("UITextWindow.OnSend;tap 棚のハサミ;wait 0.5;UITextWindow.OnSend;wait 0.5;UIToolBar.OnUpClose;tap ダンボール;wait 2;UITextWindow.OnSend;wait 1.5;" +
				"UITextWindow.OnSend;wait 0.5;UIToolBar.OnUpClose;tap 工具箱;wait 0.5;tap 工具箱のふた;wait 0.5");
			// After opening the parcel, おすそ分け is set and ハサミ is no longer held. The chain ends
			// with the toolbox lid tapped, so callers face its dial lock.
			Assert.True(Session.GetBool("おすそ分け") && !Session.GetBool("ハサミ"));
		}

		[Fact]
		public void Stage4PlaysToItsClear()
		{
			Parcel();
			// Key 0, key 1 and key 2 turn the first, second and third dials. Two, three and four
			// presses from 0 give 2-3-4.
			Do("SpriteLock.OnButtonKey 0;SpriteLock.OnButtonKey 0;SpriteLock.OnButtonKey 1;SpriteLock.OnButtonKey 1;SpriteLock.OnButtonKey 1;" +
				"SpriteLock.OnButtonKey 2;SpriteLock.OnButtonKey 2;SpriteLock.OnButtonKey 2;SpriteLock.OnButtonKey 2;wait 3");
			// After the 3 second wait, the lid must show open.
			Assert.True(Commands.Find("開いた工具箱のふた").activeInHierarchy);
			Do("tap 工具箱のトンカチ;wait 0.5;UITextWindow.OnSend;wait 0.5;UIToolBar.OnUpClose;UIToolBar.OnBgUpClose;tap 庭先;wait 1;tap 門;wait 1;tap 階段;wait 1;" +
				"tap おばちゃん;wait 0.5;UITextWindow.OnSend;wait 2;UITextWindow.OnSend;wait 0.5;tap 作業中のお父さん;wait 0.5;UITextWindow.OnSend;wait 0.5;" +
				"UITextWindow.OnSend;wait 0.5;UIToolBar.OnUpClose;UIToolBar.OnLeftArrow;wait 1;tap 橋;wait 0.5");
			// Both 木材 and トンカチ must be held before the bridge.
			Assert.True(Session.GetBool("木材") && Session.GetBool("トンカチ"));
			// The first tap on 橋の穴 must play a sound whose name contains pa and show 木材使用. The
			// second tap shows トンカチ使用.
			Assert.Contains("play pa", Do("tap 橋の穴;wait 0.5"));
			Assert.Equal("木材使用", Line());
			Do("UITextWindow.OnSend;tap 橋の穴;wait 2");
			Assert.Equal("トンカチ使用", Line());
			Do("UITextWindow.OnSend;wait 1.5;UITextWindow.OnSend;wait 3");
			Assert.True(Commands.Find("ClearBody").activeSelf && Cleared(4));
		}

		[Fact]
		public void ToolboxDialsRefuseAWrongNumber()
		{
			Parcel();
			var dials = Find<SpriteLock>("居間の工具箱の鍵");
			Do("SpriteLock.OnButtonKey 2;SpriteLock.OnButtonKey 2;SpriteLock.OnButtonKey 2;SpriteLock.OnButtonKey 2;SpriteLock.OnButtonKey 2;" +
				"SpriteLock.OnButtonKey 0;SpriteLock.OnButtonKey 0;SpriteLock.OnButtonKey 1;SpriteLock.OnButtonKey 1;SpriteLock.OnButtonKey 1;wait 2");	// 2-3-5
			// With the wrong number, IsAnswer is false and the lock object is still active after
			// the wait.
			Assert.False(dials.IsAnswer);
			Assert.True(Commands.Find("居間の工具箱の鍵").activeInHierarchy);
			for (int i = 0; i < 9; i++) Do("SpriteLock.OnButtonKey 2");	// 5 + 9 wraps round the ten digits to 4
			Assert.True(dials.IsAnswer);
			// After the wrap, the third dial's sprite must be 数字4.
			Assert.Equal("数字4", Find<SpriteRenderer>("ダイヤル3").sprite.name);
			Do("wait 3");
			// After a further wait, the open lid and the 開いた錠 renderer must both be showing.
			Assert.True(Commands.Find("開いた工具箱のふた").activeInHierarchy && Find<SpriteRenderer>("開いた錠").enabled);
		}
	}
}
