// Stages 5-8 through their scenes as the host builds them and the commands a player types: each stage to its clear
// (Stage 8 on to the Ending), and the locks' answer checks, the any-order cleaning and the lost bug match they rest on.
using System.Linq;
using EscapeSystem;
using Host;
using UnityEngine;
using Xunit;
using static Game.Tests.HostRun;

namespace Game.Tests
{
	public class Stages5to8Tests
	{
		/// <summary>
		/// This checks activeInHierarchy rather than activeSelf, so a ClearBody under an inactive
		/// parent counts as not shown.
		/// </summary>
		static bool ClearShown => Commands.Find("ClearBody").activeInHierarchy;

		[Fact]
		public void Stage5PlaysToItsClearAndALostMatchLosesThatBug()
		{
			HostRun.Start("Stage05");
			Do("wait 8;send;wait 1;UIToolBar.OnRightArrow;wait 1;tap 階段;wait 2;send;wait 2;send;wait 1;Stage05.ChildAnimaFinish;tap おばさん;wait 1;send;wait 1;" +
				"tap アイスボックス;tap アイスボックスの扉;Stage05.IceBoxDoorAnimaFinish;tap アイス;wait 1;send;tap アイス（袋）;wait 2;tap アイス（開）;wait 2;send;wait 1;close;" +
				"tap おばさん;wait 1;send;wait 1;send;wait 1");
			// After the ice is handed to おばさん, the first item slot must hold the ice package
			// sprite.
			Assert.Equal("item_64(ice_package)", Find<UISprite>("ItemSlot1").spriteName);
			// A name followed by *N stands for N taps here. The cage gets the picture dial six
			// times, colour button 1 once and colour button 2 three times, and it must open.
			Do("tap 虫かご本体;wait 1;send;tap 絵柄ボタン*6;tap 色ボタン1;tap 色ボタン2*3;wait 3;send;wait 1");
			Assert.True(Session.GetBool("st5_cage_open"));
			// Talking to 階段少年 with カマキリ must start the faith1 animation on 土俵.
			Assert.Contains("[anim] 土俵: faith1", Do("UIToolBar.OnLeftArrow;wait 1;tap カマキリ;wait 1;send;close;tap 階段少年;wait 1;send;wait 2"));
			// Finishing the match with false is the lost match the test name refers to.
			Do("Stage05.BugsFaithAnimaFinish false;wait 2;send;wait 1");
			// the mantis is gone and the cage empty: the boy only talks
			Assert.False(Commands.Find("カマキリ").activeSelf);
			// With the mantis gone and the cage empty, tapping the boy must start no animation and
			// show only his line.
			Assert.DoesNotContain("[anim]", Do("tap 階段少年;wait 1"));
			Assert.Equal("階段少年", Line());
			// The beetle from the tree is then taken to the boy. Its match finishes with true, and
			// the weeds lead to the clear.
			Do("send;UIToolBar.OnLeftArrow;wait 1;tap 木*2;UIToolBar.OnRightArrow;wait 1;UIToolBar.OnLeftArrow;wait 1;tap カブトムシ;wait 1;send;close;" +
				"UIToolBar.OnRightArrow;wait 1;tap 階段少年;wait 1;send;wait 2;Stage05.BugsFaithAnimaFinish true;wait 2;send;wait 2;send;wait 1;" +
				"UIToolBar.OnLeftArrow;wait 1;tap 草むら;Stage05.WeedAnimaFinish;wait 1;send;wait 1;send;wait 4");
			Assert.True(Cleared(5) && ClearShown);
		}

		[Fact]
		public void Stage6PlaysToItsClear()
		{
			HostRun.Start("Stage06");
			// The toy box is opened with one, three and four taps on its colour buttons, the
			// answer the lock test below also uses.
			Do("wait 8;send;wait 1;back;wait 1;tap 体操カード;wait 1;send;tap カードの表;close;tap 金網;wait 1;tap スコップ;wait 1;send;close;tap 土;wait 3;send;wait 1;" +
				"tap 埋まった箱;wait 1;send;tap 閉じたフタ;tap 箱の色ボタン1;tap 箱の色ボタン2*3;tap 箱の色ボタン3*4;wait 3;send;wait 2;UIItemBox.OnItem 1;tap 閉じたフタ;" +
				"tap 赤いビー玉;wait 1;send;close;tap 女の子;wait 1;send;wait 1;send;wait 1;close;back;wait 1;tap お母さん;wait 1;send;wait 1;tap お母さん;wait 1;send;" +
				"wait 1;send;wait 1;close;tap 金網;wait 1;tap お父さん;wait 1;send;wait 4;send;wait 1;send;wait 1;close");
			// The insect spray must be held before 藪 is tapped.
			Assert.True(Session.GetBool("虫除けスプレー"));
			Do("tap 藪;wait 3;send;wait 1;send;wait 4");
			Assert.True(Cleared(6) && ClearShown);
		}

		[Fact]
		public void Stage7PlaysToItsClear()
		{
			HostRun.Start("Stage07");
			Do("wait 8;send;wait 1;tap 雑巾;wait 1;send;close;tap 汚れた皿;wait 1;send;close;back;wait 1;tap 花;wait 1;send;close;tap 川;wait 3;send;close;" +
				"tap 川;wait 3;send;close;back;wait 1;UIToolBar.OnRightArrow;wait 1;tap 階段;wait 1;tap おにぎり;wait 1;send;close;tap 箒;wait 1;send;wait 1;send;wait 1;" +
				"close;UIToolBar.OnLeftArrow;wait 1;UIToolBar.OnLeftArrow;wait 1;tap 金網;wait 1;tap 藪;wait 1;tap 花瓶;wait 1;tap お供えの皿;wait 1;tap お供えの汚れ;wait 2;" +
				"tap 蜘蛛の巣;wait 2");
			// The four shrine cleanings done along this route must end on お堂完了.
			Assert.Equal("お堂完了", Line());
			Assert.True(Commands.Find("ItemFrame1").activeSelf);	// the broom, used but still held
			Do("send;wait 1;back;wait 1;back;wait 1;UIToolBar.OnRightArrow;wait 1;tap 階段;wait 1;tap おばさん;wait 1;send;wait 1;send;wait 1;" +
				"tap ラムネの包み;tap ラムネの玉抜き;wait 1;send;UIItemBox.OnItem 0;tap ラムネの瓶;Stage07.RamuneAnimaFinish open;wait 1;Stage07.RamuneAnimaFinish drinkstart;" +
				"wait 1;send;Stage07.RamuneAnimaFinish drinkend;wait 1;send;Stage07.RamuneAnimaFinish blueball;wait 1;send;wait 3;send;wait 1;close");
			// After the ramune scenes, the blue marble is held and the ラムネ flag is cleared.
			Assert.True(Session.GetBool("ビー玉(青)") && !Session.GetBool("ラムネ"));
			Do("UIToolBar.OnLeftArrow;wait 1;UIToolBar.OnLeftArrow;wait 1;tap 金網;wait 1;tap 少女;wait 1;send;wait 1;tap 少年たち;wait 1;send;wait 1;tap ロープ;" +
				"wait 1;send;close;tap はしご;wait 1;send;wait 3;send;wait 4");
			// Besides the clear, the rope on the ladder must be showing.
			Assert.True(Cleared(7) && ClearShown && Find<SpriteRenderer>("はしごのロープ").enabled);
		}

		[Fact]
		public void Stage8OpensTheGateOnlyOnTheRightWordAndMovesToTheEnding()
		{
			HostRun.Start("Stage08");
			Do("wait 8;send;wait 1;back;wait 1;tap 木の棒;wait 1;send;close;tap 藪;wait 1;tap 屋根;wait 1;tap 屋根のボール;Stage08.BallDownAnimaFinish;wait 1;send;wait 1;" +
				"send;tap ボール;wait 1;send;close;back;wait 1;back;wait 1;tap 野球少年;wait 1;send;tap 野球少年;wait 1;send;wait 2;tap ビールケース;wait 1;send;close;" +
				"tap 看板;wait 1;send;close;tap 金網;wait 1;tap 藪;wait 1;tap 屋根*2;wait 1;tap 屋根の上の箱;wait 1;send;tap 箱のルーペ;wait 1;send;close;back;wait 1;" +
				"tap はしごのロープ;wait 1;tap 右壁;tap 壁の文字;UIToolBar.OnBgUpClose;tap 門;tap 文字ボタン1;tap 文字ボタン2;tap 文字ボタン3;tap 文字ボタン4");
			var door = Find<Text3DLock>("トンネルの門");
			// After one tap on each of the four letter buttons, the door's texts joined read いみいぢ.
			// That is not the answer.
			Assert.Equal("いみいぢ", string.Concat(door.texts.Select(t => t.text)));
			Assert.False(door.IsAnswer);
			// stage8_clear stays 0 while the word is wrong.
			Assert.Equal(0, PlayerPrefs.GetInt("stage8_clear"));
			// Three more taps on buttons 1 and 2 and two more on button 4, with button 3 left as
			// it is, must play lock_open. The same taps must set stage8_clear to 1.
			Assert.Contains("lock_open", Do("tap 文字ボタン1*3;tap 文字ボタン2*3;tap 文字ボタン4*2;wait 2"));
			Assert.True(door.IsAnswer && PlayerPrefs.GetInt("stage8_clear") == 1);
			// The scene moves to ED only after DoorLockAnimaFinish and the dialogue that follows
			// it.
			Assert.Contains("[scene] -> ED", Do("Stage08.DoorLockAnimaFinish;wait 2;send;wait 3;send;wait 5"));
			Assert.Equal("ED", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void CageAndBoxLocksOpenOnlyOnTheirAnswers()
		{
			// Stage 5: the picture dial on its 7th mark (value 6) and the colour parts 1 and 3, in either order
			HostRun.Start("Stage05");
			// Stage05.OnCage is called directly, without walking to the cage. The colour taps
			// leave colour button 2 one short of its answer.
			Do("wait 8;send;wait 1;Stage05.OnCage;wait 1;send;tap 絵柄ボタン*6;tap 色ボタン1;tap 色ボタン2*2");
			Assert.False(Session.GetBool("st5_cage_open"));
			// One more picture tap moves that dial to 7, while the third tap on colour button 2
			// completes the colours. Only the picture is wrong now, and the cage stays shut.
			Do("tap 絵柄ボタン;tap 色ボタン2");
			Assert.False(Session.GetBool("st5_cage_open"));
			// Seven more taps bring the picture dial to 6 + 1 + 7 = 14 presses, which must land on
			// the answer mark 6 again. The dial therefore has eight marks.
			Assert.Contains("lock_open", Do("tap 絵柄ボタン*7;wait 1"));
			Assert.True(Session.GetBool("st5_cage_open"));
			// Stage 6: colours 1,3,4 in that order; 1,4,3 stays shut
			HostRun.Start("Stage06");
			// One, four and three taps give the order 1,4,3, which the box refuses.
			Do("wait 8;send;wait 1;Stage06.OnToyBox;tap 箱の色ボタン1;tap 箱の色ボタン2*4;tap 箱の色ボタン3*3");
			var box = Find<SpriteColorLock>("宝箱のロック");
			Assert.False(box.IsAnswer);
			// Four more taps take button 2 to eight presses, which must read 3, and one more tap
			// takes button 3 to four. Together they give 1,3,4 and open the box.
			Assert.Contains("lock_open", Do("tap 箱の色ボタン2*4;tap 箱の色ボタン3;wait 1"));
			Assert.True(box.IsAnswer);
		}

		[Fact]
		public void ShrineIsCleanAfterTheFourthCleaningInAnyOrder()
		{
			HostRun.Start("Stage07");
			// The stage handlers are called by name to gather the cloth, the dish, the flower, the
			// rice ball and the broom without walking.
			Do("wait 8;send;wait 1;Stage07.OnGetCloth;Stage07.OnRiver;wait 3;send;Stage07.OnGetDirtyDish;Stage07.OnRiver;wait 3;send;Stage07.OnRiceBall;" +
				"Stage07.OnGetFlower;Stage07.OnGetBloom;wait 1;send;wait 1;send;wait 1;close");
			// These are three of the four cleanings, and the shrine is not yet clean after them.
			Do("Stage07.OnUseBloom 蜘蛛の巣;wait 2;Stage07.OnUseFlower;wait 1;Stage07.OnUseCloth;wait 2");
			Assert.False(Session.GetBool("st7_bg7_clean"));
			// The fourth cleaning, at the offering dish, must set st7_bg7_clean and show お堂完了.
			Do("Stage07.OnRiceBallDish;wait 1");
			Assert.True(Session.GetBool("st7_bg7_clean"));
			Assert.Equal("お堂完了", Line());
		}
	}
}
