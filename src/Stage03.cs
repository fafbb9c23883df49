/*
 * Runs one puzzle stage built on BaseGameManager: a three-lid bottle lock, a curve mirror that
 * releases a butterfly after a timed look, and a password given to a boy that ends the stage.
 * IInit wires the background, clear-screen, lock and text-input callbacks, and later player
 * actions arrive through the public On* methods and those callbacks. Progress is kept in Session
 * flags and in the render state of scene objects, so later handlers read what earlier ones set.
 * Multi-step events hold EventLock(true, true) across each awaited text window and release it one
 * frame after the last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Malee;
using EscapeSystem;
using StageExtension;

public class Stage03 : BaseGameManager
{
    [System.Serializable]
    public class Item
    {
        [Reorderable]
        public BgObjEventList bottlelids;
    }

    [SerializeField]
    private Item item;
    [SerializeField]
    private BgObjEvent upbottle_lid;
    [SerializeField, Reorderable]
    private BgObjEventList bgbottle_lids;
    [SerializeField]
    private St03_Bottle bottle_lock;
    [SerializeField, Reorderable]
    private AnimatorList butterflys;
    [SerializeField, MyRange(1, 5)]
    private float mirrorlook_waittime = 3;
    [SerializeField]
    private GameObject flower_butterfly;

    /// <summary>
    /// Seconds spent with the mirror view open. CurveMirrorUpdate adds to it each frame and
    /// OnBgClose resets it to zero.
    /// </summary>
    private float mirrorlook_time;
    private UIInputUGUI uiinput;
    /// <summary>
    /// Expected lid order for the bottle lock. The constructor fills it with 2, 0, 1, and
    /// BottleLockCheck compares it element by element.
    /// </summary>
    private List<int> bottle_answer;

    private StageBehavior stagebehavior;

    public Stage03()
    {
        List <int> list = new List<int>();
        list.Add(2);
        list.Add(0);
        list.Add(1);
        this.bottle_answer = list;
    }

    protected override IEnumerator IInit()
    {
        yield return base.IInit();
        BgMove("外_坂", "坂");
        GetToolBar.SetLocation();

        stagebehavior = gameObject.GetComponent<StageBehavior>();
        stagebehavior.Init(this);
        
        //フェードあり
        if (this.fadetime > 0 && clearanima)
            GetClear.FadeInit(this.fadetime, GetClear.EventStart);
        // When the clear screen shows, IClean runs the dust cleanup and only then calls the action
        // it was handed.
        GetClear.OnShow += IClean;
        
        OnBgShowEvent += delegate (string bgtag) { OnBgShow(bgtag); };

        OnBgCloseEvent += delegate (string bgtag) { OnBgClose(bgtag); };

        bottle_lock.OnCheck += BottleLockCheck;
        bottle_lock.OnChange += BottleLidChange;
        // The push handler closes any open text and returns upbottle_lid.IsRender. That value
        // stays false until OnUseBottleLid sets the cup in place.
        bottle_lock.OnPush += delegate ()
        {
            if (GetTextWindow.IsActive) GetTextWindow.OnClose_NoSound();
            return upbottle_lid.IsRender;
        };

        // The password input lives in another scene root and may be absent, so every use of
        // uiinput checks for it.
        uiinput = SceneMerge.GetSceneRootObject<UIInputUGUI>("OtherUI");
        if (uiinput != null)
        {
            uiinput.OnEndEdit += WatchWordCheck;
            uiinput.Init();
        }
    }

    protected override IEnumerator IFadeEnd()
    {
        // The toolbar stays locked through the fade, a two-second pause and the opening text, and
        // is released one frame after that text closes.
        EventLock(UI.ToolBarType.All, true);
        yield return base.IFadeEnd();
        yield return CoroutineCommon.Wait(2f);
        yield return base.TextWindowEventShow(st_leveltag, "冒頭");
        yield return null;
        EventLock(UI.ToolBarType.All, false);
    }

    private IEnumerator IClean(Action action)
    {
        yield return IDustClean();
        yield return null;
        if (action != null) action();
    }

    /// <summary>
    /// Closes every raised view and screen, shows the closing text, hides the banner and stops the
    /// music. It then starts the clear sequence either through the fade set up in IInit, which ends
    /// in EventStart, or by calling EventStart directly.
    /// </summary>
    private IEnumerator IClear()
    {
        yield return CoroutineCommon.Wait(0.5f);
        base.AllBgUpClose();
        GetUpScreen.AllClose(false);

        EventLock(UI.ToolBarType.All, true);
        yield return TextWindowEventShow_Stage("末尾");
        EventLock(UI.ToolBarType.All, true);

        //広告を消す
        if (AdManager.Instance != null)
        {
            AdManager.Instance.BannerHide(string.Empty);
        }
        stagebehavior.BGMStop();
        yield return null;

        //フェードあり
        if (this.fadetime > 0 && clearanima)
            GetClear.FadeStart();
        //フェードなし
        else
            GetClear.EventStart();
    }

    protected override void OnMenu()
    {
        if (uiinput != null)
            uiinput.IsActive = false;
        base.OnMenu();
    }

    public override void BgMovedEvent(string bgtag)
    {
        // Any background move hides the password input so it does not stay over the new view.
        if (uiinput != null && uiinput.IsActive)
        {
            uiinput.IsActive = false;
        }
    }

    void OnBgShow(string bgtag)
    {
        if (uiinput != null && uiinput.IsActive)
            uiinput.IsActive = false;

        // While this flag is set, CurveMirrorUpdate counts the viewing time.
        if (bgtag == "坂のカーブミラー")
            Session.SetBool("st3_mirror_up", true);

        // After the butterfly has been released, the first look at the flower background plays a
        // one-time line keyed by "st3_butterfly_lookat".
        if (bgtag == "庭のアサガオ" && flower_butterfly.activeSelf)
            stagebehavior.OnceStageSerif("st3_butterfly_lookat", "アゲハ見つけた");

    }

    void OnBgClose(string bgtag)
    {
        if (bgtag == "坂のカーブミラー")
        {
            // Closing the mirror view restarts the count, so the wait must be met in one
            // uninterrupted look.
            mirrorlook_time = 0;
            Session.SetBool("st3_mirror_up", false);
        }
    }

    protected override void ItemUpEvent(string itemuptag)
    {
        if (uiinput != null && uiinput.IsActive)
            uiinput.IsActive = false;
    }

    protected override void Update()
    {
        base.Update();
        // Stage logic waits for IsInit, since CurveMirrorUpdate uses objects that IInit prepares.
        if (!IsInit) return;

        CurveMirrorUpdate();
    }

    private void SetItemUpSerif()
    {
    }

    //水筒の蓋をゲットした
    public void OnGetBottleLid()
    {
        // Every placement of the lid in the scene is deactivated, so it can be picked up only
        // once.
        for (int i = 0; i < item.bottlelids.Count; i++)
            item.bottlelids[i].IsActive = false;

        GetItem.ItemGet("item_64(bottle_cup)", "水筒の蓋", true);
        GetUpScreen.Show("水筒の蓋");
        TextWindowShow_Stage("コップゲット");

    }

    //水筒の蓋
    public void OnUseBottleLid(Collider2D coll)
    {
        // Does nothing unless the Session flag named after the lid item is set.
        if (!Session.GetBool("水筒の蓋")) return;
        AudioController.Play("cup");
        if (GetTextWindow.IsActive)
            GetTextWindow.OnClose_NoSound();

        // Disabling the clicked collider stops the lid from being placed twice.
        coll.enabled = false;
        GetItem.ItemUsed("水筒の蓋");
        GetUpScreen.RemoveUpObj("水筒の蓋");

        // Showing upbottle_lid makes the lock's push handler return true, and every background lid
        // copy is rendered to match.
        upbottle_lid.IsRender = true;
        for (int i = 0; i < bgbottle_lids.Count; i++)
            if (!bgbottle_lids[i].IsRender) bgbottle_lids[i].IsRender = true;

        TextWindowShow_Stage("コップセット");
    }

    //水筒蓋移動
    private void BottleLidChange(int index, int selected)
    {
        AudioController.Play("cup");
        // Swaps the positions of the two lids. For example, index 0 and selected 2 exchange
        // places, leaving lid 1 where it was.
        var pos = bgbottle_lids[index].Position;
        bgbottle_lids[index].Position = bgbottle_lids[selected].Position;
        bgbottle_lids[selected].Position = pos;
    }

    //水筒カギ
    private void BottleLockCheck(List<int> values)
    {
        // The lock is solved only when the values equal 2, 0, 1 in that order. Any other order
        // leaves it unchanged with no message.
        if (values.ListEqual(bottle_answer))
        {
            if (GetTextWindow.IsActive)
                GetTextWindow.OnClose_NoSound();

            EventLock(true, true);
            // IsAnswer makes OnBottle open the hint view instead of the lock view.
            bottle_lock.IsAnswer = true;
            StartCoroutine(IBottleHintUp());
        }
    }

    private IEnumerator IBottleHintUp()
    {
        yield return CoroutineCommon.Wait(0.5f);
        yield return TextWindowEventShow_Stage("コップ正解");
        EventLock(true, true);
        yield return CoroutineCommon.Wait(0.5f);
        // Closing the raised view and reopening it through OnBottle swaps the lock for the hint,
        // because IsAnswer is now true.
        base.OnBgUpClose();
        OnBottle();
        EventLock(true, true);
        yield return null;
        EventLock(false, true);
    }

    public void OnBottle()
    {
        if (!bottle_lock.IsAnswer)
            stagebehavior.OnBgUpShow("雑木林の水筒");
        else
            stagebehavior.OnBgUpShow("雑木林の水筒のヒント");
    }

    //坂道カーブミラー
    private void CurveMirrorUpdate()
    {
        // Once flower_butterfly is active this returns at once, so the release runs a single time.
        // It also pauses while the hint or menu is open.
        if (flower_butterfly.activeSelf || GetHint.IsActive || GetMenu.IsActive) return;

        if (Session.GetBool("st3_mirror_up"))
        {
            mirrorlook_time += Time.deltaTime;
            // With the default wait of 3 seconds at 60 frames per second, the release fires on
            // about the 180th frame of looking.
            if (mirrorlook_time >= mirrorlook_waittime)
            {
                if (GetHint.IsActive)
                    GetHint.Close_NoSE();
                else if (GetMenu.IsActive)
                    GetMenu.MenuClose_NoSE();

                EventLock(true, true);
                // The event lock taken here stays held until IBgButterflyAnimaFinish releases it
                // after the second animation.
                flower_butterfly.SetActive(true);
                butterflys[0].Play("move", 1);
            }
        }
    }
    public void ButterflyAnimaFinish(int index)
    {
        // Index 0 marks the end of the first animation and index 1 the end of the later pair.
        // Other indexes are ignored.
        if (index == 0)
            StartCoroutine(IUpButterflyAnimaFinish());
        else if (index == 1)
            StartCoroutine(IBgButterflyAnimaFinish());
    }

    //アゲハ
    private IEnumerator IUpButterflyAnimaFinish()
    {
        butterflys[0].enabled = false;
        yield return CoroutineCommon.Wait(0.5f);
        base.OnBgUpClose();
        EventLock(true, true);
        // OnShow is not awaited, so the two background butterflies start flying while this text is
        // still open.
        GetTextWindow.OnShow(st_leveltag, "アゲハ出現", false);
        EventLock(true, true);

        butterflys[1].GetComponent<SpriteRenderer>().enabled = true;
        butterflys[2].GetComponent<SpriteRenderer>().enabled = true;
        butterflys[1].Play("move2", 1);
        butterflys[2].Play("move3", 1);
    }

    private IEnumerator IBgButterflyAnimaFinish()
    {
        // Stops both background animators before the final text, then releases the lock held since
        // CurveMirrorUpdate.
        butterflys[1].enabled = false;
        butterflys[2].enabled = false;
        yield return CoroutineCommon.Wait(0.5f);

        yield return TextWindowEventShow_Stage("アゲハ消えた");
        EventLock(true, true);
        yield return null;
        EventLock(false, true);
    }

    //男の子
    public void OnBoy()
    {
        // After the password succeeds, talking to the boy no longer opens the input.
        if (Session.GetBool("st3_password")) return;

        if (GetTextWindow.IsActive)
            GetTextWindow.OnClose_NoSound();

        if (uiinput != null)
            uiinput.IsActive = true;
    }

    private void WatchWordCheck(string changed, string endedit)
    {
        // Only the submitted text in endedit is compared, and it must be exactly "なかま".
        if (endedit == "なかま")
        {
            // Setting st3_password first stops OnBoy from reopening the input during the success
            // sequence.
            Session.SetBool("st3_password", true);

            EventLock(true, true);
            StartCoroutine(IWatchWordSuccess());
        }
        else
        {
            TextWindowShow_Stage("合言葉失敗");
        }
    }

    private IEnumerator IWatchWordSuccess()
    {
        yield return CoroutineCommon.Wait(0.5f);
        yield return TextWindowEventShow_Stage("合言葉正解");
        EventLock(true, true);

        // IClear is awaited here, so the clear sequence follows straight after the success text.
        yield return IClear();
    }
}
