/*
 * Shows banner and rectangle ads and builds their views for AdManager. The views live in
 * per-network dictionaries keyed by call tag. A public show call picks the configured network,
 * then ShowViews walks that network's dictionary and shows the view whose key equals the tag, or
 * every view when the tag is empty. CreateViews fills those dictionaries: it makes one child
 * GameObject per settings entry, adds the view component, runs a per-network init, and registers
 * the view under its call tag. The Setup methods pass the settings to a view and subscribe
 * AdManager's handlers to its events.
 */
using Ad.Extension;
using AdSettings.Nend;
using AdSettings.Zucks;
using Ad.Zucks;
using NendUnityPlugin.AD;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AdManager のもう半分: バナーとレクタングルの表示、ビューの作成
/// </summary>
public partial class AdManager
{
    #region 表示
    /// <summary>
    /// バナー広告を表示する（BannerHide の逆。空のタグは全部）
    /// </summary>
    public virtual void BannerShow(string tag = "")
    {
        // Runs once per position with that position's network type, so the top and bottom can use
        // different networks.
        BannerShow(TopBannerType, BannerPoint.TOP, tag);
        BannerShow(BottomBannerType, BannerPoint.BOTTOM, tag);
    }

    private void BannerShow(AdBannerType type, BannerPoint point, string tag)
    {
        // Only the Fluct case uses point; every other case shows both the top and bottom
        // dictionaries of the chosen network.
        switch (type)
        {
            case AdBannerType.Nend:
                ShowViews(ntbanners, tag, view => view.Show());
                ShowViews(nbbanners, tag, view => view.Show());
                break;
            case AdBannerType.WebView:
                ShowViews(wtbanners, tag, view => view.Show());
                ShowViews(wbbanners, tag, view => view.Show());
                break;
            case AdBannerType.Imobile:
                ShowViews(itbanners, tag, view => view.Show());
                ShowViews(ibbanners, tag, view => view.Show());
                break;
            case AdBannerType.Zucks:
                ShowViews(ztbanners, tag, view => view.Show());
                ShowViews(zbbanners, tag, view => view.Show());
                break;
            case AdBannerType.Admob:
                ShowViews(admob_tbanners, tag, view => view.Show());
                ShowViews(admob_bbanners, tag, view => view.Show());
                break;
            case AdBannerType.Fluct:
                FluctBannerShow(point, tag);
                break;
        }
    }

    /// <summary>
    /// レクタングル広告を表示する（RectangleHide の逆）
    /// </summary>
    public virtual void RectangleShow(string tag = "")
    {
        // Only the single RectangleType network is used; Five and Fluct go to their own show
        // methods instead of a dictionary.
        switch (RectangleType)
        {
            case AdRectangleType.Nend:
                ShowViews(nend_rectangles, tag, view => view.Show());
                break;
            case AdRectangleType.WebView:
                ShowViews(webview_rectangles, tag, view => view.Show());
                break;
            case AdRectangleType.Imobile:
                ShowViews(imobile_rectangles, tag, view => view.Show());
                break;
            case AdRectangleType.Zucks:
                ShowViews(zucks_rectangles, tag, view => view.Show());
                break;
            case AdRectangleType.Admob:
                ShowViews(admob_rectans, tag, view => view.Show());
                break;
            case AdRectangleType.Five:
                FiveRectanShow(tag);
                break;
            case AdRectangleType.Fluct:
                FluctRectangleShow(tag);
                break;
        }
    }

    /// <summary>
    /// An empty or null tag matches every key; otherwise only an exact key match is shown, so a tag
    /// that isn't present shows nothing.
    /// </summary>
    private static void ShowViews<T>(Dictionary<string, T> views, string tag, Action<T> show)
    {
        foreach (var item in views)
        {
            if (item.Key == tag || string.IsNullOrEmpty(tag))
            {
                show(item.Value);
            }
        }
    }
    #endregion

    #region 作成
    /// <summary>
    /// イモビのレクタングル広告を作成する
    /// </summary>
    private void ImobileRectangleInit()
    {
        // Keys each view by its callTag and passes the settings entry to the view's Init.
        CreateViews(imobiledata.GetRectangleInfo, "ImobileAdRectangle", imobile_rectangles, info => info.callTag, (view, info) => view.Init(info));
    }

    /// <summary>
    /// 設定ごとにこのオブジェクトの下へビューを作り、呼び出しタグで登録する（同じタグは最初のもの）
    /// </summary>
    private void CreateViews<T, TInfo>(List<TInfo> infos, string prefix, Dictionary<string, T> views, Func<TInfo, string> calltag, Action<T, TInfo> init) where T : Component
    {
        // One view per entry, so an empty list creates nothing and only the log runs.
        for (int i = 0; i < infos.Count; i++)
        {
            GameObject go = new GameObject();
            // The name is the prefix plus a two-digit index, for example ImobileAdRectangle00 and
            // ImobileAdRectangle01; index 100 gives three digits.
            go.name = AdExtensions.StringBuild(prefix, i.ToString("d2"));
            go.transform.parent = transform;
            // World position is set after parenting, so the child sits at the world origin
            // wherever the manager is.
            go.transform.position = Vector3.zero;

            T view = go.AddComponent<T>();
            // init runs before registration, so a view with a duplicate tag is still configured
            // even though it is not registered.
            init(view, infos[i]);

            // A repeated call tag keeps the first view; later views stay as children but can't be
            // reached by tag.
            if (!views.ContainsKey(calltag(infos[i])))
            {
                views.Add(calltag(infos[i]), view);
            }
        }
        // Logs the dictionary's total count, which leaves out duplicates and includes any entries
        // already there.
        Log(AdExtensions.StringBuild(prefix, "------->Init/", views.Count.ToString()));
    }

    private void NendBannerSetup(NendAdBanner view, AdNendSettings.AdBannerInfo info)
    {
        // Copies the key and spot id first, then subscribes the manager to the banner's load,
        // receive, failure, click and back events.
        view.SetSettings(info);
        view.AdLoaded += OnNendFinishLoadBannerAd;
        view.AdReceived += OnNendReceiveBannerAd;
        view.AdFailedToReceive += OnNendFailToReceiveBannerAd;
        view.AdClicked += OnNendClickBannerAd;
        view.AdBacked += OnNendDismissScreen;
    }

    private void ZucksBannerSetup(ZucksAdRelativeBanner view, AdZucksSettings.BannerInfo info)
    {
        // The banner raises OnReceiveAd from its Start, which comes after this same-frame
        // subscription, so the receive handler is attached in time.
        view.Init(info);
        view.OnReceiveAd += OnZucksHandleReceiveAd;
        view.OnTapAd += OnZucksHandleTapAd;
        view.OnFailAd += OnZucksHandleFailAd;
    }
    #endregion
}
