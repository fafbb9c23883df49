/*
 * Runs a chain of errands in one stage. A first talk with the father starts a delivery, scissors
 * open a cardboard box of food, handing the food over finishes the father's work, a coded lock
 * guards a toolbox, and wood plus a hammer build a bridge that ends the stage. Each public On*
 * handler checks Session item flags, Session event flags and the enabled state of sprites to pick
 * the current step, so the steps only advance in that order. Longer steps run as coroutines that
 * hold EventLock(true, true) across each awaited text and release it one frame after the last. The
 * hammer step instead hands off to IClear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Malee;
using StageExtension;
using EscapeSystem;

public class Stage04 : BaseGameManager
{
    [System.Serializable]
    public class Item
    {
        public BgObjEvent scissors;
        public BgObjEvent tool;
    }

    [SerializeField]
    private Item item;
    [SerializeField]
    private Animator bgdelivery;
    [SerializeField]
    private BgObjEvent bgcardboard;
    [SerializeField, Reorderable]
    private SpriteRenderList cardboard_lids;
    [SerializeField, Reorderable]
    private BgObjEventList toolbox_lids;
    [SerializeField]
    private SpriteLock toolbox_lock;
    [SerializeField, Reorderable]
    private SpriteRenderList tollboxlocks;
    [SerializeField, Reorderable]
    private BgObjEventList bgpapas;
    [SerializeField]
    private SpriteRenderer bgwood;
    [SerializeField, Reorderable]
    private SpriteRenderList bridges;
    [SerializeField, Reorderable]
    private SpriteRenderList bgbridges;

    /// <summary>
    /// Toolbox code. The constructor fills it with 2, 3, 4, and ToolboxLockCheck compares it in
    /// order.
    /// </summary>
    private List<int> toolboxlock_answer;

    private StageBehavior stagebehavior;

    public Stage04()
    {
        List<int> list = new List<int>();
        list.Add(2);
        list.Add(3);
        list.Add(4);
        this.toolboxlock_answer = list;
    }

    protected override IEnumerator IInit()
    {
        yield return base.IInit();
        BgMove("外_商店", "商店");
        GetToolBar.SetLocation();

        stagebehavior = gameObject.GetComponent<StageBehavior>();
        stagebehavior.Init(this);

        //フェードあり
        if (this.fadetime > 0 && clearanima)
            GetClear.FadeInit(this.fadetime, GetClear.EventStart);
        // When the clear screen shows, IClean runs the dust cleanup before calling the action it
        // was handed.
        GetClear.OnShow += IClean;

        OnBgShowEvent += delegate (string bgtag) { OnBgShow(bgtag); };

        OnBgCloseEvent += delegate (string bgtag) { OnBgClose(bgtag); };

        // ToolboxLockCheck receives each entered value list from the lock.
        toolbox_lock.OnCheck += ToolboxLockCheck;
    }

    protected override IEnumerator IFadeEnd()
    {
        // The toolbar stays locked through the fade, a two-second pause and the opening text, and
        // is freed one frame later.
        EventLock(UI.ToolBarType.All, true);
        yield return base.IFadeEnd();
        yield return CoroutineCommon.Wait(2f);
        yield return TextWindowEventShow(st_leveltag, "冒頭");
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
    /// Closes all raised views, shows the closing text, hides the banner and stops the music. It
    /// then starts the clear event, through the fade set up in IInit when fadetime is positive and
    /// clearanima is set, or directly otherwise.
    /// </summary>
    private IEnumerator IClear()
    {
        yield return CoroutineCommon.Wait(0.5f);
        base.AllBgUpClose();
        GetUpScreen.AllClose(false);

        EventLock(UI.ToolBarType.All, true);
        yield return TextWindowEventShow_Stage("末尾");
        GetUpScreen.AllClose(false);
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

    void OnBgShow(string bgtag)
    {

    }

    void OnBgClose(string bgtag)
    {
        // Leaving the toolbox view resets the lids so only toolbox_lids[0] is active, whatever
        // OnToolbox had toggled.
        if (bgtag == "居間の工具箱")
            for (int i = 0; i < toolbox_lids.Count; i++)
                toolbox_lids[i].IsActive = i == 0;
    }

    private void SetItemUpSerif()
    {
    }

    //父
    public void OnPapa()
    {
        // The father has three states. The first talk sets st4_papa and runs the delivery event.
        // Until st4_vefetable_event is set he only gives a busy line. After it, the finish event
        // hands over the wood.
        if (!Session.GetBool("st4_papa"))
        {
            Session.SetBool("st4_papa", true);
            EventLock(true, true);
            StartCoroutine(IPapaEvent());
        }
        else if (!Session.GetBool("st4_vefetable_event"))
        {
            TextWindowShow_Stage("お父さん作業中");
        }
        else
        {
            EventLock(true, true);
            StartCoroutine(IPapaStandFinishEvent());
        }
    }

    IEnumerator IPapaEvent()
    {
        yield return TextWindowEventShow_Stage("お父さん初回");
        EventLock(true, true);

        // Enabling the animator starts the delivery. The lock stays held until the coroutine
        // behind BgDeliveryAnimaFinish releases it.
        bgdelivery.enabled = true;
    }

    public void BgDeliveryAnimaFinish()
    {
        StartCoroutine(IBgDeliveryAnimaFinish());
    }

    IEnumerator IBgDeliveryAnimaFinish()
    {
        yield return TextWindowEventShow_Stage("宅配の人");
        EventLock(true, true);

        yield return CoroutineCommon.Wait(0.5f);
        // The scene changes inside the fade callback while the screen is covered: the delivery is
        // hidden, the cardboard made active and the living room shown.
        yield return CameraFade.Trans(0.5f, 0.5f, () =>
        {
            bgdelivery.gameObject.SetActive(false);
            bgcardboard.IsActive = true;

            stagebehavior.BgShow("家_居間", "居間");
            EventLock(true, true);
        });
        yield return CoroutineCommon.Wait(0.5f);
        yield return TextWindowEventShow_Stage("居間に移動した後");
        EventLock(true, true);
        yield return null;

        EventLock(false, true);
    }

    //ダンボール
    public void OnCardboard()
    {
        //閉
        if (!cardboard_lids[0].enabled)
        {
            // The box counts as closed while cardboard_lids[0] is disabled. Once
            // IGetVefetableEvent enables the lids, clicks here do nothing.
            if (Session.GetBool("ハサミ"))
                OnUseScissors();
            else
                TextWindowShow_Stage("ダンボール（閉）");
        }
    }

    //卓上
    public void OnToolbox()
    {
        // Until IsAnswer is set, the click opens the lock view. Afterwards each click flips lid 0
        // and sets lid 1 to its opposite; for example, an active lid 0 becomes inactive and lid 1
        // becomes active.
        if (!toolbox_lock.IsAnswer)
            stagebehavior.OnBgUpShow("居間の工具箱の鍵");
        else
        {
            toolbox_lids[0].IsActive = !toolbox_lids[0].IsActive;
            toolbox_lids[1].IsActive = !toolbox_lids[0].IsActive;
        }
    }

    //工具箱をカギで開ける
    private void ToolboxLockCheck(List<int> values)
    {
        // Wrong codes are ignored without any message.
        if (values.ListEqual(toolboxlock_answer))
        {
            toolbox_lock.IsAnswer = true;
            EventLock(true, true);
            StartCoroutine(IToolBoxOpen());
        }
    }

    private IEnumerator IToolBoxOpen()
    {
        // Swapping the two lock sprites shows the lock open while the sound plays.
        tollboxlocks[0].enabled = true;
        tollboxlocks[1].enabled = false;
        AudioObject audio = AudioController.Play("lock_open");
        // Waits for the full sound clip plus half a second before closing the lock view.
        yield return CoroutineCommon.Wait(audio.clipLength + 0.5f);

        base.OnBgUpClose();
        EventLock(true, true);
        yield return CoroutineCommon.Wait(0.5f);
        // IsAnswer is already true, so OnToolbox toggles the lids instead of reopening the lock
        // view.
        OnToolbox();
        yield return null;

        EventLock(false, true);
    }

    //ハサミ
    public void OnGetScissors()
    {
        EventLock(true, true);
        StartCoroutine(IGetScissors());
    }

    private IEnumerator IGetScissors()
    {
        // Hiding the scene object before granting the item stops a second pickup.
        item.scissors.IsActive = false;
        GetItem.ItemGet("item_64(scissors)", "ハサミ", true);
        GetUpScreen.Show("ハサミ");

        EventLock(true, true);
        yield return TextWindowEventShow_Stage("ハサミゲット");
        EventLock(true, true);
        yield return null;

        EventLock(false, true);
    }

    public void OnGetTools()
    {
        EventLock(true, true);
        StartCoroutine(IGetTools());
    }

    private IEnumerator IGetTools()
    {
        // Hiding the hammer in the scene before granting it stops a second pickup.
        item.tool.IsActive = false;
        GetItem.ItemGet("item_64(tool)", "トンカチ", true);
        GetUpScreen.Show("トンカチ");

        EventLock(true, true);
        yield return TextWindowEventShow_Stage("トンカチゲット");
        EventLock(true, true);
        yield return null;

        EventLock(false, true);
    }

    //ダンボール（ハサミ使用）
    public void OnUseScissors()
    {
        if (GetTextWindow.IsActive)
            GetTextWindow.OnClose_NoSound();

        EventLock(true, true);
        StartCoroutine(IGetVefetableEvent());
    }

    private IEnumerator IGetVefetableEvent()
    {
        // The scissors leave the inventory before the cutting sound, and the next text waits for
        // the clip to finish.
        GetItem.ItemUsed("ハサミ");
        GetUpScreen.RemoveUpObj("ハサミ");

        var audio = AudioController.Play("biri");
        yield return CoroutineCommon.Wait(audio.clipLength);

        // Enabling every lid sprite marks the box as open, which OnCardboard checks through
        // cardboard_lids[0].
        for (int i = 0; i < cardboard_lids.Count; i++)
            cardboard_lids[i].enabled = true;

        yield return TextWindowEventShow_Stage("ハサミ使用");
        EventLock(true, true);
        yield return CoroutineCommon.Wait(0.5f);

        GetItem.ItemGet("item_64(vefetable)", "おすそ分け", true);
        GetUpScreen.Show("おすそ分け");
        EventLock(true, true);
        yield return TextWindowEventShow_Stage("お裾分けゲット");
        EventLock(true, true);
        yield return null;

        EventLock(false, true);
    }

    //おばさん
    public void OnShooAunt()
    {
        // Holding the food item takes priority. Without it, the reply depends on whether the food
        // was already handed over.
        if (Session.GetBool("おすそ分け"))
        {
            EventLock(true, true);
            StartCoroutine(IShooAuntEvent());
        }
        else if (!Session.GetBool("st4_vefetable_event"))
        {
            TextWindowShow_Stage("おばちゃん");
        }
        else
        {
            TextWindowShow_Stage("おばちゃんお裾分後");
        }
    }

    IEnumerator IShooAuntEvent()
    {
        if (GetTextWindow.IsActive)
            GetTextWindow.OnClose_NoSound();

        // Leaves only bgpapas[1] active among the father objects.
        for (int i = 0; i < bgpapas.Count; i++)
            bgpapas[i].IsActive = i == 1;

        GetItem.ItemUsed("おすそ分け");
        GetUpScreen.RemoveUpObj("おすそ分け");

        // Setting st4_vefetable_event switches OnPapa to the finish event and the aunt's reply to
        // the after-sharing line.
        Session.SetBool("st4_vefetable_event", true);
        yield return TextWindowEventShow_Stage("おすそわけ使用");
        EventLock(true, true);
        yield return CoroutineCommon.Wait(1f);
        yield return TextWindowEventShow_Stage("おすそわけ使用後");
        EventLock(true, true);
        yield return null;

        EventLock(false, true);
    }

    IEnumerator IPapaStandFinishEvent()
    {
        yield return TextWindowEventShow_Stage("お父さん完成");
        EventLock(true, true);

        // Hiding bgpapas[1] with its collider, and bgwood, takes the finished work out of the
        // scene as the wood enters the inventory.
        bgpapas[1].IsRender = false;
        bgpapas[1].IsColl = false;
        bgwood.enabled = false;

        GetItem.ItemGet("item_64(wood)", "木材", true);
        GetUpScreen.Show("木材");

        EventLock(true, true);
        yield return TextWindowEventShow_Stage("木材ゲット");
        EventLock(true, true);
        yield return null;

        EventLock(false, true);
    }

    public void OnBridge()
    {
        if (GetTextWindow.IsActive)
            GetTextWindow.OnClose_NoSound();

        // The bridge is built in two clicks. With wood, bridges[0] is placed; once it shows, the
        // hammer starts IUseTool. Without the needed item, the click only closes any open text.
        if (!bridges[0].enabled)
        {
            if (Session.GetBool("木材"))
            {
                AudioController.Play("pa");
                GetItem.ItemUsed("木材");
                GetUpScreen.RemoveUpObj("木材");
                bridges[0].enabled = true;
                bgbridges[0].enabled = true;
                TextWindowShow_Stage("木材使用");
            }
        }
        else if (Session.GetBool("トンカチ"))
        {
            EventLock(true, true);
            StartCoroutine(IUseTool());
        }
    }

    IEnumerator IUseTool()
    {
        AudioObject audio = AudioController.Play("hammer");
        yield return CoroutineCommon.Wait(audio.clipLength);

        GetItem.ItemUsed("トンカチ");
        GetUpScreen.RemoveUpObj("トンカチ");

        bridges[1].enabled = true;
        bgbridges[1].enabled = true;
        yield return TextWindowEventShow_Stage("トンカチ使用");
        EventLock(true, true);

        // The reward is shown with an empty callback and the bottom toolbar is locked. IClear
        // follows half a second later, with the event lock still held.
        GetUpScreen.Show("お小遣い", ()=>
        {
        });
        EventLock(UI.ToolBarType.Bottom, true);
        yield return CoroutineCommon.Wait(0.5f);
        StartCoroutine(IClear());
    }
}
