/*
 * Chooses one ad network for each of three slots (top banner, bottom banner, rectangle) and
 * creates, hides and destroys that network's views. Awake runs _Init once. _Init first copies each
 * network's settings block from the serialized AdSetting, because every init method reads those
 * blocks. It then maps the mode strings from Act.ActData to network types. When "adenable" is not
 * "adon", Nend is forced for every slot and built; otherwise BannerSwitch and RectangleSwitch
 * build the chosen networks only when isadcreate is set. Views are stored in per-network
 * dictionaries keyed by tag, which the hide methods scan, with an empty tag meaning every entry.
 * Fluct views are loaded only on their first show, and network callbacks report through
 * OnBannerEvent as a network key plus a BannerState.
 */
using Ad.AutoShow;
using Ad.Admob;
using Ad.Extension;
using Ad.Imobile;
using Ad.Zucks;
using Ad.WebView;
using AdSettings.Admob;
using AdSettings.Fluct;
using AdSettings.Imobile;
using AdSettings.Nend;
using AdSettings.WebView;
using AdSettings.Zucks;
using GoogleMobileAds.Api;
using UnityEngine;
using NendUnityPlugin.AD;
using NendUnityPlugin.Common;


using System;
using System.Collections.Generic;
using System.Linq;

public partial class AdManager : Singleton<AdManager>
{
    //===================================================================
    #region アド設定
    //===================================================================
    /// <summary>
    /// アドの設定ファルを設定
    /// </summary>
    [SerializeField]
    private AdSetting setting;

    /// <summary>
    /// アドの設定を取得
    /// </summary>
    /// <returns>The ad settings.</returns>
    public AdSetting GetAdSettings
    {
        get
        {
            return setting;
        }
    }

    /// <summary>
    /// アドの用のカメラ
    /// </summary>
    [SerializeField]
    private Camera adcamera;

    /// <summary>
    /// カメラを取得
    /// </summary>
    /// <returns>The ad camera.</returns>
    public Camera AdCamera
    {
        get
        {
            return adcamera;
        }
    }

    /// <summary>
    /// 広告を使用してもいいかどうか
    /// </summary>
    public static bool IsAd { get; private set; }

    /// <summary>
    /// 日本語が設定されてだ場合は trueです 広告は　日本用を表示する
    /// </summary>
    public static bool IsJapan { get; private set; }

    /// <summary>
    /// トップバナーの広告タイプを設定
    /// </summary>
    public AdBannerType TopBannerType { get; private set; }

    /// <summary>
    /// ボトムバナーの広告タイプを設定
    /// </summary>
    public AdBannerType BottomBannerType { get; private set; }

    /// <summary>
    /// レクタングルの広告タイプを設定
    /// </summary>
    public AdRectangleType RectangleType { get; private set; }

    /// <summary>
    /// サービスの自動更新をやるかどうかだけど　　使わんといいます
    /// </summary>
    [SerializeField, HideInInspector]
    private AdAutoShowSetting autosetting;

    /// <summary>
    /// 広告が作られたかどうか
    /// </summary>
    [SerializeField, HideInInspector]
    private bool isadcreate;

    /// <summary>
    /// 起動したかどうか
    /// </summary>
    private bool isinit;

    /// <summary>
    /// バナー広告が作れれた時
    /// </summary>
    public BannerEvent OnBannerEvent = null;

    /// <summary>
    /// Filled by ASPSettingLoad. NendBannerInit, NendRectangleInit and NendBannerCodeCache all read
    /// it, so ASPSettingLoad has to run before any of them.
    /// </summary>
    private AdNendSettings nenddata;
    /// <summary>
    /// Top Nend banners keyed by call tag. NendBannerInit fills them; NendBannerHide and
    /// NendBannerDestroy scan them. nbbanners plays the same role for the bottom position.
    /// </summary>
    private Dictionary<string, NendAdBanner> ntbanners = new Dictionary<string, NendAdBanner>();
    private Dictionary<string, NendAdBanner> nbbanners = new Dictionary<string, NendAdBanner>();
    /// <summary>
    /// Nend rectangles keyed by GetCallTag. NendRectangleInit fills them and NendRectangleHide
    /// scans them.
    /// </summary>
    private Dictionary<string, NendAdBanner> nend_rectangles = new Dictionary<string, NendAdBanner>();
    /// <summary>
    /// Key and spot pairs for the top, bottom and bottom-up placements. NendBannerCodeCache fills
    /// them and NendBannerCodeChange copies one of them out, so the cache has to be built before it
    /// is read.
    /// </summary>
    private CacheIntCode top;
    private CacheIntCode bottom;
    private CacheIntCode bottomup;

    /// <summary>
    /// WebView data is keyed by info.name rather than by a call tag. WebviewCreate fills the banner
    /// dictionaries, WebViewRectangleInit fills the rectangle dictionary and WebViewIconCreate
    /// fills the icons.
    /// </summary>
    private AdWebViewSettings webviewdata;
    private Dictionary<string, AdWebViewBanner> wtbanners = new Dictionary<string, AdWebViewBanner>();
    private Dictionary<string, AdWebViewBanner> wbbanners = new Dictionary<string, AdWebViewBanner>();
    private Dictionary<string, AdWebViewBanner> webview_rectangles = new Dictionary<string, AdWebViewBanner>();
    private Dictionary<string, AdWebViewIcon> webview_icons = new Dictionary<string, AdWebViewIcon>();

    /// <summary>
    /// Read by ZucksBannerInit and ZucksRectangleInit. The three dictionaries below are keyed by
    /// callTag.
    /// </summary>
    private AdZucksSettings zucksdata;
    private Dictionary<string, ZucksAdRelativeBanner> ztbanners = new Dictionary<string, ZucksAdRelativeBanner>();
    private Dictionary<string, ZucksAdRelativeBanner> zbbanners = new Dictionary<string, ZucksAdRelativeBanner>();
    private Dictionary<string, ZucksAdRelativeBanner> zucks_rectangles = new Dictionary<string, ZucksAdRelativeBanner>();

    /// <summary>
    /// Read by ImobileBannerInit. The dictionaries are keyed by callTag and scanned by the i-mobile
    /// hide and destroy methods.
    /// </summary>
    private AdImobileSettings imobiledata;
    private Dictionary<string, ImobileAdBanner> itbanners = new Dictionary<string, ImobileAdBanner>();
    private Dictionary<string, ImobileAdBanner> ibbanners = new Dictionary<string, ImobileAdBanner>();
    private Dictionary<string, ImobileAdBanner> imobile_rectangles = new Dictionary<string, ImobileAdBanner>();

    /// <summary>
    /// Read by AdmobBannerInit and AdmobRectangleInit. The views are keyed by callTag.
    /// </summary>
    private AdAdmobSettings admobdata;
    private Dictionary<string, AdmobBanner> admob_tbanners = new Dictionary<string, AdmobBanner>();
    private Dictionary<string, AdmobBanner> admob_bbanners = new Dictionary<string, AdmobBanner>();
    private Dictionary<string, AdmobBanner> admob_rectans = new Dictionary<string, AdmobBanner>();

    /// <summary>
    /// Fluct views are GoogleMobileAds BannerView objects keyed by the settings name used as tag.
    /// FluctBannerLoad fills them on the first show of a tag, not BannerSwitch, and FluctDestroy
    /// releases them.
    /// </summary>
    private Dictionary<string, BannerView> flucttb = new Dictionary<string, BannerView>();
    private Dictionary<string, BannerView> fluctbb = new Dictionary<string, BannerView>();
    private Dictionary<string, BannerView> fluctrect = new Dictionary<string, BannerView>();
    private FluctFlag fluctflag;
    #endregion

    #region 初期化
    /// <summary>
    /// isinit is set at the start of _Init, so a second Awake on the same instance does nothing.
    /// IsJapan starts from the device language and is forced true when "worldisad" reads "off", so
    /// a device in another language can still be treated as Japan.
    /// </summary>
    private void Awake()
    {
        if (isinit == false)
        {
            IsJapan = Application.systemLanguage == SystemLanguage.Japanese;

            if (Act.ActData.GetString("worldisad") == "off")
            {
                IsJapan = true;
            }

            _Init();
        }
    }

    /// <summary>
    /// Listeners are dropped before FluctDestroy, so no OnBannerEvent subscriber runs while the
    /// Fluct views are torn down. The BannerView objects are not GameObjects and need an explicit
    /// Destroy; the GameObjects this class creates directly are parented to this transform.
    /// </summary>
    private void OnDestroy()
    {
        OnBannerEvent = null;

        FluctDestroy();
    }

    /// <summary>
    /// アドの設定  ファルを読み込む
    /// </summary>
    private void AdSettingLoad()
    {
        string readvalue = string.Empty;

        if (!IsJapan)
        {
            readvalue = Act.ActData.GetString("top_bannermode");
        }
        else
        {
            readvalue = Act.ActData.GetString("top_bannermode");
        }
        // An empty or unknown mode falls back to Nend. The match is case-sensitive, so "admob"
        // gives Admob while "AdMob" gives Nend.
        TopBannerType = BannerTypeCheck(readvalue);
        Log("TopBannerType---------->" + TopBannerType);

        if (!IsJapan)
        {
            readvalue = Act.ActData.GetString("bottom_bannermode");
        }
        else
        {
            readvalue = Act.ActData.GetString("bottom_bannermode");

        }
        BottomBannerType = BannerTypeCheck(readvalue);
        Log("BottomBannerType---------->" + BottomBannerType);


        if (!IsJapan)
        {
            readvalue = Act.ActData.GetString("rectanglemode");
        }
        else
        {
            readvalue = Act.ActData.GetString("rectanglemode");

        }
        // Unlike BannerTypeCheck, RectangleTypeCheck assigns RectangleType itself instead of
        // returning a value.
        RectangleTypeCheck(readvalue);
    }

    /// <summary>
    /// セットイン通りに　　ネットの広告を作成する
    /// </summary>
    public void BannerTypeCreate()
    {
        // Builds banners first, then rectangles. _Init reaches this through AdInit only when
        // isadcreate is set; otherwise the views appear only once this public method is called.
        BannerSwitch();
        RectangleSwitch();
    }

    /// <summary>
    /// 広告のパフェーネランスローダ
    /// </summary>
    private void ASPSettingLoad()
    {
        #region ネンドの情報を　開く 
        // Only caches references to the per-network blocks. Fluct is left out here because
        // FluctInit reads setting.GetFluctInfo on every call.
        nenddata = GetAdSettings.GetNendInfo;
        #endregion

        #region イモビの情報を　開く
        imobiledata = GetAdSettings.GetImobileInfo;
        #endregion

        #region ウェッフ広告を　開く
        webviewdata = GetAdSettings.GetWebViewInfo;
        #endregion

        #region ザクス広告を　開く
        zucksdata = GetAdSettings.GetZucksInfo;
        #endregion

        #region アドモブの情報を　開く
        admobdata = GetAdSettings.GetAdmobInfo;
        #endregion
    }

    /// <summary>
    /// 広告初期化
    /// </summary>
    private void AdInit()
    {
        BannerTypeCreate();
    }

    /// <summary>
    /// Each position is handled on its own, so top and bottom can use different networks. Fluct
    /// builds nothing here because its views load on the first FluctBannerShow. Enum values outside
    /// the listed cases fall back to Nend.
    /// </summary>
    protected virtual void BannerSwitch()
    {
        switch (TopBannerType)
        {
            case AdBannerType.Nend:
                NendBannerInit(BannerPoint.TOP);
                break;
            case AdBannerType.WebView:
                WebViewBannerInit(BannerPoint.TOP);
                break;
            case AdBannerType.Imobile:
                ImobileBannerInit(BannerPoint.TOP);
                break;
            case AdBannerType.Zucks:
                ZucksBannerInit(BannerPoint.TOP);
                break;
            case AdBannerType.Admob:
                AdmobBannerInit(BannerPoint.TOP);
                break;
            case AdBannerType.Fluct:
                break;
            default:
                NendBannerInit(BannerPoint.TOP);
                break;
        }

        switch (BottomBannerType)
        {
            case AdBannerType.Nend:
                NendBannerInit(BannerPoint.BOTTOM);
                break;
            case AdBannerType.WebView:
                WebViewBannerInit(BannerPoint.BOTTOM);
                break;
            case AdBannerType.Imobile:
                ImobileBannerInit(BannerPoint.BOTTOM);
                break;
            case AdBannerType.Zucks:
                ZucksBannerInit(BannerPoint.BOTTOM);
                break;
            case AdBannerType.Admob:
                AdmobBannerInit(BannerPoint.BOTTOM);
                break;
            case AdBannerType.Fluct:
                break;
            default:
                NendBannerInit(BannerPoint.BOTTOM);
                break;
        }

       
    }

    /// <summary>
    /// Fluct rectangles are not built here; FluctRectangleShow loads them on demand. Any unlisted
    /// value falls back to Nend.
    /// </summary>
    private void RectangleSwitch()
    {
        switch (RectangleType)
        {
            case AdRectangleType.Nend:
                NendRectangleInit();
                break;
            case AdRectangleType.WebView:
                WebViewRectangleInit();
                break;
            case AdRectangleType.Imobile:
                ImobileRectangleInit();
                break;
            case AdRectangleType.Zucks:
                ZucksRectangleInit();
                break;
            case AdRectangleType.Admob:
                AdmobRectangleInit();
                break;
            case AdRectangleType.Five:
                FiveRectanInit();
                break;
            case AdRectangleType.Fluct:
                break;
            default:
                NendRectangleInit();
                break;
        }
    }

    /// <summary>
    /// バナー広告の設定
    /// </summary>
    /// <returns>The type check.</returns>
    /// <param name="bannermode">Bannermode.</param>
    private AdBannerType BannerTypeCheck(string bannermode)
    {
        // The variable starts at Nend and the default case assigns Nend again. A null, empty or
        // unrecognized string therefore always yields Nend.
        AdBannerType adbanner = AdBannerType.Nend;

        switch (bannermode)
        {
            case "nend":
                adbanner = AdBannerType.Nend;
                break;
            case "webview":
                adbanner = AdBannerType.WebView;
                break;
            case "imobile":
                adbanner = AdBannerType.Imobile;
                break;
            case "zucks":
                adbanner = AdBannerType.Zucks;
                break;
            case "admob":
                adbanner = AdBannerType.Admob;
                break;
            case "fluct":
                adbanner = AdBannerType.Fluct;
                break;
            default:
                adbanner = AdBannerType.Nend;
                break;
        }

        return adbanner;
    }

    /// <summary>
    /// レクタングル広告の設定
    /// </summary>
    /// <param name="rectanglemode">Rectanglemode.</param>
    private void RectangleTypeCheck(string rectanglemode)
    {
        // "five" is recognized only for rectangles; BannerTypeCheck would map it to Nend. Anything
        // unknown gives Nend.
        switch (rectanglemode)
        {
            case "nend":
                RectangleType = AdRectangleType.Nend;
                break;
            case "webview":
                RectangleType = AdRectangleType.WebView;
                break;
            case "imobile":
                RectangleType = AdRectangleType.Imobile;
                break;
            case "zucks":
                RectangleType = AdRectangleType.Zucks;
                break;
            case "admob":
                RectangleType = AdRectangleType.Admob;
                break;
            case "five":
                RectangleType = AdRectangleType.Five;
                break;
            case "fluct":
                RectangleType = AdRectangleType.Fluct;
                break;
            default:
                RectangleType = AdRectangleType.Nend;
                break;
        }
        Log("RectangleType->" + RectangleType);
    }

    /// <summary>
    /// バナー広告を隠す
    /// </summary>
    /// <param name="tag">Tag.</param>
    public virtual void BannerHide(string tag = "")
    {
        // Each non-Fluct hide method scans both its top and bottom dictionaries. When both
        // positions use the same network, that method runs twice with the same tag. Fluct is the
        // only network told which position to hide. A type with no case hides nothing.
        switch (TopBannerType)
        {
            case AdBannerType.Nend:
                NendBannerHide(tag);
                break;
            case AdBannerType.WebView:
                WebViewBannerHide(tag);
                break;
            case AdBannerType.Imobile:
                ImobileBannerHide(tag);
                break;
            case AdBannerType.Zucks:
                ZucksBannerHide(tag);
                break;
            case AdBannerType.Admob:
                AdmobBannerHide(tag);
                break;
            case AdBannerType.Fluct:
                FluctBannerHide(BannerPoint.TOP, tag);
                break;
        }

        switch (BottomBannerType)
        {
            case AdBannerType.Nend:
                NendBannerHide(tag);
                break;
            case AdBannerType.WebView:
                WebViewBannerHide(tag);
                break;
            case AdBannerType.Imobile:
                ImobileBannerHide(tag);
                break;
            case AdBannerType.Zucks:
                ZucksBannerHide(tag);
                break;
            case AdBannerType.Admob:
                AdmobBannerHide(tag);
                break;
            case AdBannerType.Fluct:
                FluctBannerHide(BannerPoint.BOTTOM, tag);
                break;
        }
    }

    /// <summary>
    /// レクタングルを隠す
    /// </summary>
    public virtual void RectangleHide(string tag = "")
    {
        // The Five case drops tag, so it hides whatever AdInterstitial decides rather than a
        // tagged view.
        switch (RectangleType)
        {
            case AdRectangleType.Nend:
                NendRectangleHide(tag);
                break;
            case AdRectangleType.WebView:
                WebViewRectangleHide(tag);
                break;
            case AdRectangleType.Imobile:
                ImobileRectangleHide(tag);
                break;
            case AdRectangleType.Zucks:
                ZucksRectangleHide(tag);
                break;
            case AdRectangleType.Admob:
                AdmobRectangleHide(tag);
                break;
            case AdRectangleType.Five:
                FiveRectanHide();
                break;
            case AdRectangleType.Fluct:
                FluctRectangleHide(tag);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 他のアプリケーションへのリンクを表示
    /// </summary>
    public virtual void MoreAppShow()
    {

    }

    /// <summary>
    /// The order matters. isinit is set first so Awake cannot re-enter, and the network data is
    /// loaded before AdSettingLoad picks types, because every init reads that data. A missing
    /// "adenable" value also counts as ads off.
    /// </summary>
    private void _Init()
    {
        isinit = true;

        IsAd = Act.ActData.GetString("adenable") == "adon";
        Log("IsAd---->" + IsAd);

        ASPSettingLoad();
        AdSettingLoad();

        // With ads off, Nend replaces whatever modes were just read and is built immediately,
        // ignoring isadcreate.
        if (!IsAd)
        {
            if (IsJapan)
            {
                NendAdInit();
            }
            else
            {
                NendAdInit();
            }
            return;
        }

        // With ads on, a false isadcreate leaves every slot empty until BannerTypeCreate is
        // called.
        if (isadcreate)
        {
            AdInit();
        }
    }
    #endregion

    #region 錦土の初期化
    /// <summary>
    /// Overwrites all three types with Nend so BannerHide and RectangleHide dispatch to the Nend
    /// dictionaries. It then sets isadcreate and builds banners for BannerPoint.ALL plus the
    /// rectangles.
    /// </summary>
    private void NendAdInit()
    {
        TopBannerType = AdBannerType.Nend;
        BottomBannerType = AdBannerType.Nend;
        RectangleType = AdRectangleType.Nend;

        isadcreate = true;
        NendBannerInit(BannerPoint.ALL);
        NendRectangleInit();
    }

    /// <summary>
    /// 錦土の広告を破棄する
    /// </summary>
    private void NendBannerDestroy()
    {

        // Destroys the GameObject of every view in the three Nend dictionaries, then clears them
        // so no later hide reaches a destroyed view. Unity applies Destroy at the end of the
        // frame.
        List<KeyValuePair<string, NendAdBanner>> banner_t_pair = ntbanners.ToList();
        for (int i = 0; i < banner_t_pair.Count; i++)
        {
            Destroy(banner_t_pair[i].Value.gameObject);
        }
        ntbanners.Clear();

        banner_t_pair = nbbanners.ToList();
        for (int i = 0; i < banner_t_pair.Count; i++)
        {
            Destroy(banner_t_pair[i].Value.gameObject);
        }
        nbbanners.Clear();

        banner_t_pair = nend_rectangles.ToList();
        for (int i = 0; i < banner_t_pair.Count; i++)
        {
            Destroy(banner_t_pair[i].Value.gameObject);
        }
        nend_rectangles.Clear();
    }

    /// <summary>
    /// 錦土の広告データをキャッシュ変数してくれる
    /// </summary>
    private void NendBannerCodeCache()
    {
        // Fresh instances are made on every call, so values from an earlier call are dropped. A
        // placement with no matching entry keeps CacheIntCode's default fields.
        top = new CacheIntCode();
        bottom = new CacheIntCode();
        bottomup = new CacheIntCode();

        List<AdNendSettings.AdBannerInfo> topdatas = nenddata.GetTopBannerInfo;
        List<AdNendSettings.AdBannerInfo> bottomdatas = nenddata.GetBottomBannerInfo;

        // Only the first entry of type TOP in the top list is taken; returning true ends the scan
        // there.
        NendBannerDataAccess(topdatas, delegate (AdNendSettings.AdBannerInfo info)
        {
            if (info.GetChangeType == AdNendSettings.BannerChangeType.TOP)
            {
                top.apikey = info.GetOSInfo.GetApiKey;
                top.spotid = info.GetOSInfo.GetSpotID;
                return true;

            }
            return false;
        });

        // ischeck counts matches in the bottom list, and the scan stops at the second BOTTOM or
        // BOTTOM_UP entry. [BOTTOM A, BOTTOM_UP B, BOTTOM C] gives bottom A and bottom-up B and
        // never reaches C. [BOTTOM A, BOTTOM C] gives bottom C and leaves bottom-up unset.
        bool ischeck = false;
        NendBannerDataAccess(bottomdatas, delegate (AdNendSettings.AdBannerInfo info)
        {
            if (info.GetChangeType == AdNendSettings.BannerChangeType.BOTTOM)
            {
                bottom.apikey = info.GetOSInfo.GetApiKey;
                bottom.spotid = info.GetOSInfo.GetSpotID;

                if(ischeck)
                {
                    return true;
                }

                ischeck = true;
                
               
            }
            else if (info.GetChangeType == AdNendSettings.BannerChangeType.BOTTOM_UP)
            {
                bottomup.apikey = info.GetOSInfo.GetApiKey;
                bottomup.spotid = info.GetOSInfo.GetSpotID;

                if (ischeck)
                {
                    return true;
                }

                ischeck = true;
                
               
            }
            return false;
        });


    }

    /// <summary>
    /// tag is a key into Act.ActData, and its stored value picks the pair: "top", "bottom" or
    /// "bottomup". Any other value returns a new CacheIntCode with default fields. The result is a
    /// new instance with copied fields, so assigning to it leaves the cache alone.
    /// </summary>
    private CacheIntCode NendBannerCodeChange(string tag)
    {
        CacheIntCode tempcache = new CacheIntCode();

        if (Act.ActData.GetString(tag) == "top")
        {
            tempcache.apikey = top.apikey;
            tempcache.spotid = top.spotid;
        }
        else if (Act.ActData.GetString(tag) == "bottom")
        {
            tempcache.apikey = bottom.apikey;
            tempcache.spotid = bottom.spotid;
        }
        else if (Act.ActData.GetString(tag) == "bottomup")
        {
            tempcache.apikey = bottomup.apikey;
            tempcache.spotid = bottomup.spotid;
        }
        return tempcache;
    }

    /// <summary>
    /// Returning true tells NendBannerDataAccess to stop scanning.
    /// </summary>
    public delegate bool NendBannerAdCodeChange(AdNendSettings.AdBannerInfo info);

    /// <summary>
    /// 広告データ取得用の汎用性関数
    /// </summary>
    private void NendBannerDataAccess(List<AdNendSettings.AdBannerInfo> infos, NendBannerAdCodeChange callback)
    {
        // Visits infos in list order and stops at the first true. An empty list never calls the
        // callback.
        for (int i = 0; i < infos.Count; i++)
        {
            if (callback(infos[i]))
            {
                break;
            }
        }
    }

    /// <summary>
    /// TOP and BOTTOM are tested separately, so one call can build both positions. CreateViews
    /// receives the position's settings list, the matching dictionary, GetCallTag as the key and
    /// NendBannerSetup for each view.
    /// </summary>
    protected void NendBannerInit(BannerPoint point)
    {
        if (MyExtention.HasFlag(point, BannerPoint.TOP))
        {
            CreateViews(nenddata.GetTopBannerInfo, "NendAdTopBanner", ntbanners, info => info.GetCallTag, NendBannerSetup);
        }
        if (MyExtention.HasFlag(point, BannerPoint.BOTTOM))
        {
            CreateViews(nenddata.GetBottomBannerInfo, "NendAdBottomBanner", nbbanners, info => info.GetCallTag, NendBannerSetup);
        }
    }

    /// <summary>
    /// Reports "nend" LOAD_COMPLETE. The null check skips the call when no listener is set.
    /// </summary>
    private void OnNendFinishLoadBannerAd(object sender, EventArgs args)
    {
        Log("Nendバナー広告のロードが完了しました。");
        if (OnBannerEvent != null)
        {
            OnBannerEvent("nend", BannerState.LOAD_COMPLETE);
        }
    }

    private void OnNendClickBannerAd(object sender, EventArgs args)
    {
    }

    private void OnNendReceiveBannerAd(object sender, EventArgs args)
    {
        Log("Nendバナー広告の受信に成功しました。");
    }

    /// <summary>
    /// Logs the SDK message, then reports FAILD under "nend". Listeners tell banners from
    /// rectangles only by the "nend" versus "nendrect" key.
    /// </summary>
    private void OnNendFailToReceiveBannerAd(object sender, NendAdErrorEventArgs args)
    {
        LogWarning("Nendバナー広告の受信に失敗しました。\nエラーメッセージ: " + args.Message);
        if (OnBannerEvent != null)
        {
            OnBannerEvent("nend", BannerState.FAILD);
        }
    }

    private void OnNendDismissScreen(object sender, EventArgs args)
    {
        Log("Nendバナー広告が画面上に復帰しました。");
    }
    #endregion

    #region 錦土レクタングル広告
    /// <summary>
    /// 錦土のレクチャンの広告を作成する
    /// </summary>
    private void NendRectangleInit()
    {
        // One GameObject is made per rectangle entry, placed at world zero under this transform.
        // It is named from NendAdRectangle and the index formatted "d2", so index 3 becomes "03".
        List<AdNendSettings.AdBannerInfo> banners = nenddata.GetRectanInfo;

        for (int i = 0; i < banners.Count; i++)
        {
            var banner = banners[i];
            GameObject go = new GameObject();
            go.name = AdExtensions.StringBuild("NendAdRectangle", i.ToString("d2"));
            go.transform.parent = transform;
            go.transform.position = Vector3.zero;
            NendAdBanner view = go.AddComponent<NendAdBanner>();
            view.SetSettings(banner);

            // All five Nend events are wired to the rectangle handlers before the view is stored.
            view.AdLoaded += OnNendFinishLoadRectangleAd;
            view.AdReceived += OnNendReceiveRectangleAd;            // 広告受信成功通知に使用
            view.AdFailedToReceive += OnNendFailToReceiveRectangleAd;// 広告受信失敗通知に使用
            view.AdClicked += OnNendClickRectangleAd;                // 広告リンク押下通知に使用
            view.AdBacked += OnNendRectangleDismissScreen;          // 広告画面から戻ったことの通知に使用

            // A repeated GetCallTag still gets its own GameObject, but only the first view is
            // stored. Tag lookups and hides reach only that first view.
            if (!nend_rectangles.ContainsKey(banner.GetCallTag))
            {
                nend_rectangles.Add(banner.GetCallTag, view);
            }
        }

        // The count is of stored views, which is lower than the list length when tags repeat.
        Log("Nend------->Rectangle Init/" + nend_rectangles.Count);
    }

    private void OnNendFinishLoadRectangleAd(object sender, EventArgs args)
    {
        Log("Nendレクタングル広告のロードが完了しました。");
        if (OnBannerEvent != null)
        {
            OnBannerEvent("nendrect", BannerState.LOAD_COMPLETE);
        }
    }

    /// <summary>
    /// IsExclusion is set before the event fires, so OnBannerEvent listeners already see it true.
    /// </summary>
    private void OnNendClickRectangleAd(object sender, EventArgs args)
    {
        Log("Nendレクタングル広告がクリックされました。");

        AdInterstitial.IsExclusion = true;

        if (OnBannerEvent != null)
        {
            OnBannerEvent("nendrect", BannerState.CLICK);
        }
    }

    private void OnNendReceiveRectangleAd(object sender, EventArgs args)
    {
        Log("Nendレクタングル広告の受信に成功しました。");
    }

    private void OnNendFailToReceiveRectangleAd(object sender, NendAdErrorEventArgs args)
    {
        LogWarning("Nendレクタングル広告の受信に失敗しました。エラーメッセージ: " + args.Message);
        if (OnBannerEvent != null)
        {
            OnBannerEvent("nendrect", BannerState.FAILD);
        }
    }

    private void OnNendRectangleDismissScreen(object sender, EventArgs args)
    {
        Log("Nendレクタングル広告が画面上に復帰しました。");
    }
    #endregion

    /// <summary>
    /// 錦土の広告を隠す
    /// </summary>
    public void NendBannerHide(string tag = "")
    {
        // A null or empty tag hides every Nend top and bottom banner. Any other tag hides only the
        // matching key in each dictionary, and an unknown tag hides nothing.
        foreach (var item in ntbanners)
        {
            if (item.Key == tag || string.IsNullOrEmpty(tag))
            {
                item.Value.Hide();
            }
        }

        foreach (var item in nbbanners)
        {
            if (item.Key == tag || string.IsNullOrEmpty(tag))
            {
                item.Value.Hide();
            }
        }
    }

    /// <summary>
    /// 錦土のレクチャンの広告を隠す
    /// </summary>
    public void NendRectangleHide(string tag = "")
    {
        // Same tag rule as NendBannerHide, applied to the rectangle dictionary only.
        foreach (var item in nend_rectangles)
        {
            if (item.Key == tag || string.IsNullOrEmpty(tag))
            {
                item.Value.Hide();
            }
        }
    }

    #region イモビ

    /// <summary>
    /// Destroys the GameObjects of the i-mobile top, bottom and rectangle views and empties the
    /// three dictionaries.
    /// </summary>
    private void ImobileBannerDestroy()
    {
        List<KeyValuePair<string, ImobileAdBanner>> banner_t_pair = itbanners.ToList();
        for (int i = 0; i < banner_t_pair.Count; i++)
        {
            Destroy(banner_t_pair[i].Value.gameObject);
        }
        itbanners.Clear();

        banner_t_pair = ibbanners.ToList();
        for (int i = 0; i < banner_t_pair.Count; i++)
        {
            Destroy(banner_t_pair[i].Value.gameObject);
        }
        ibbanners.Clear();

        banner_t_pair = imobile_rectangles.ToList();
        for (int i = 0; i < banner_t_pair.Count; i++)
        {
            Destroy(banner_t_pair[i].Value.gameObject);
        }
        imobile_rectangles.Clear();
    }

    /// <summary>
    /// Views are keyed by callTag and each is set up by its own Init(info). TOP and BOTTOM are
    /// tested independently.
    /// </summary>
    protected void ImobileBannerInit(BannerPoint point)
    {
        if (MyExtention.HasFlag(point, BannerPoint.TOP))
        {
            CreateViews(imobiledata.GetTopBannerInfo, "ImobileAdTopBanner", itbanners, info => info.callTag, (view, info) => view.Init(info));
        }
        if (MyExtention.HasFlag(point, BannerPoint.BOTTOM))
        {
            CreateViews(imobiledata.GetBottomBannerInfo, "ImobileAdBottomBanner", ibbanners, info => info.callTag, (view, info) => view.Init(info));
        }
    }

    /// <summary>
    /// イモビ広告を隠す
    /// </summary>
    public void ImobileBannerHide(string tag = "")
    {
        // An empty tag hides every i-mobile banner at both positions; otherwise only the matching
        // key is hidden.
        foreach (var item in itbanners)
        {
            if (item.Key == tag || string.IsNullOrEmpty(tag))
            {
                item.Value.Hide();
            }
        }

        foreach (var item in ibbanners)
        {
            if (item.Key == tag || string.IsNullOrEmpty(tag))
            {
                item.Value.Hide();
            }
        }
    }
    #endregion

    #region イモビレクタン広告
    /// <summary>
    /// イモビ広告を隠す
    /// </summary>
    public void ImobileRectangleHide(string tag = "")
    {
        // Same tag rule, applied to imobile_rectangles.
        foreach (var item in imobile_rectangles)
        {
            if (item.Key == tag || string.IsNullOrEmpty(tag))
            {
                item.Value.Hide();
            }
        }
    }

    /// <summary>
    /// AdsSpotが読み込まれた際に呼び出されています。
    /// </summary>
    /// <param name="value">SpotId</param>
    private void imobileSdkAdsSpotDidReady(string value)
    {
        // The spot id argument is not used. Listeners get only "imobile" LOAD_COMPLETE and cannot
        // tell which spot finished.
        Log("imobile広告情報ロード完了");

        if (OnBannerEvent != null)
        {
            OnBannerEvent("imobile", BannerState.LOAD_COMPLETE);
        }
    }

    /// <summary>
    /// AdsSpotが表示された際に呼び出されています。
    /// </summary>
    /// <param name="value">SpotId</param>
    private void imobileSdkAdsSpotDidShow(string value)
    {
        Log("imobile表示");
    }

    /// <summary>
    /// AdsSpotがクリックされた際に呼び出されます。
    /// </summary>
    /// <param name="value">SpotId</param>
    private void imobileSdkAdsSpotDidClick(string value)
    {
    }

    /// <summary>
    /// 広告が閉じられた際に呼び出されます。
    /// </summary>
    /// <param name="value">SpotId</param>
    private void imobileSdkAdsSpotDidClose(string value)
    {
        // Reports CLOSE under the banner key "imobile".
        Log("imobile広告閉じる");

        if (OnBannerEvent != null)
        {
            OnBannerEvent("imobile", BannerState.CLOSE);
        }
    }

    /// <summary>
    /// 広告ロードに失敗した、または広告配信対象がない場合に呼び出されます。
    /// </summary>
    /// <param name="spotIdAndFailReason">SpotIdと失敗理由</param>
    private void imobileSdkAdsSpotDidFail(string spotIdAndFailReason)
    {
        // Neither the spot id nor the reason is logged or passed on; listeners get only "imobile"
        // FAILD.
        Log("imobile広告情報ロードエラー");

        if (OnBannerEvent != null)
        {
            OnBannerEvent("imobile", BannerState.FAILD);
        }
    }

    /// <summary>
    /// AdsSpotが読み込まれた際に呼び出されています。
    /// </summary>
    /// <param name="value">SpotId</param>
    private void imobileRectSdkAdsSpotDidReady(string value)
    {
    }

    /// <summary>
    /// AdsSpotが表示された際に呼び出されています。
    /// </summary>
    /// <param name="value">SpotId</param>
    private void imobileRectSdkAdsSpotDidShow(string value)
    {
        Log("imobileレクタン表示");
    }

    /// <summary>
    /// AdsSpotがクリックされた際に呼び出されます。
    /// </summary>
    /// <param name="value">SpotId</param>
    private void imobileRectSdkAdsSpotDidClick(string value)
    {
        
    }

    /// <summary>
    /// 広告が閉じられた際に呼び出されます。
    /// </summary>
    /// <param name="value">SpotId</param>
    private void imobileRectSdkAdsSpotDidClose(string value)
    {
        // The "imobilerect" key keeps rectangle closes apart from banner ones.
        Log("imobileレクタン広告閉じる");

        if (OnBannerEvent != null)
        {
            OnBannerEvent("imobilerect", BannerState.CLOSE);
        }
    }

    /// <summary>
    /// 広告ロードに失敗した、または広告配信対象がない場合に呼び出されます。
    /// </summary>
    /// <param name="spotIdAndFailReason">SpotIdと失敗理由</param>
    private void imobileRectSdkAdsSpotDidFail(string spotIdAndFailReason)
    {
        // Reports FAILD under "imobilerect". The reason string in the argument is dropped.
        Log("imobileレクタン広告情報ロードエラー");

        if (OnBannerEvent != null)
        {
            OnBannerEvent("imobilerect", BannerState.FAILD);
        }
    }
    #endregion

    #region アドモブ
    private void AdmobBannerDestroy()
    {
        // Destroys the GameObjects of every AdMob top, bottom and rectangle view and empties those
        // dictionaries.
        List<KeyValuePair<string, AdmobBanner>> banner_t_pair = admob_tbanners.ToList();
        for (int i = 0; i < banner_t_pair.Count; i++)
        {
            Destroy(banner_t_pair[i].Value.gameObject);
        }
        admob_tbanners.Clear();

        banner_t_pair = admob_bbanners.ToList();
        for (int i = 0; i < banner_t_pair.Count; i++)
        {
            Destroy(banner_t_pair[i].Value.gameObject);
        }
        admob_bbanners.Clear();

        banner_t_pair = admob_rectans.ToList();
        for (int i = 0; i < banner_t_pair.Count; i++)
        {
            Destroy(banner_t_pair[i].Value.gameObject);
        }
        admob_rectans.Clear();
    }

    /// <summary>
    /// Both positions use the standard Banner size and differ only in AdPosition, Top or Bottom.
    /// </summary>
    protected void AdmobBannerInit(BannerPoint point)
    {
        if (MyExtention.HasFlag(point, BannerPoint.TOP))
        {
            CreateViews(admobdata.GetTopBannerInfo, "AdmobTopBanner", admob_tbanners, info => info.callTag, (view, info) => view.Init(info, AdSize.Banner, AdPosition.Top));
        }
        if (MyExtention.HasFlag(point, BannerPoint.BOTTOM))
        {
            CreateViews(admobdata.GetBottomBannerInfo, "AdmobBottomBanner", admob_bbanners, info => info.callTag, (view, info) => view.Init(info, AdSize.Banner, AdPosition.Bottom));
        }
    }

    /// <summary>
    /// アドモブのレクタングル広告を初期化
    /// </summary>
    private void AdmobRectangleInit()
    {
        // Rectangles use the MediumRectangle size and are centered on screen.
        CreateViews(admobdata.GetRectangleInfo, "AdmobRectangle", admob_rectans, info => info.callTag, (view, info) => view.Init(info, AdSize.MediumRectangle, AdPosition.Center));
    }

    /// <summary>
    /// アドモブの広告を隠す
    /// </summary>
    public void AdmobBannerHide(string tag = "")
    {
        // An empty tag hides every AdMob banner in both dictionaries; any other tag hides only its
        // key.
        foreach (var item in admob_tbanners)
        {
            if (item.Key == tag || string.IsNullOrEmpty(tag))
            {
                item.Value.Hide();
            }
        }

        foreach (var item in admob_bbanners)
        {
            if (item.Key == tag || string.IsNullOrEmpty(tag))
            {
                item.Value.Hide();
            }
        }
    }

    /// <summary>
    /// アドモブの広告を隠す
    /// </summary>
    public void AdmobRectangleHide(string tag = "")
    {
        // Same tag rule, applied to admob_rectans.
        foreach (var item in admob_rectans)
        {
            if (item.Key == tag || string.IsNullOrEmpty(tag))
            {
                item.Value.Hide();
            }
        }
    }
    #endregion

    #region 5システム
    /// <summary>
    /// 5システムの広告を作成する
    /// </summary>
    private void FiveRectanInit()
    {
    }

    /// <summary>
    /// 5システムの広告のアクティブをTrue
    /// </summary>
    public void FiveRectanShow(string adtag)
    {
        // Does nothing when no AdInterstitial singleton exists; otherwise adtag is passed on
        // unchanged.
        if (Singleton<AdInterstitial>.Instance != null)
        {
            Singleton<AdInterstitial>.Instance.FiveRectanShow(adtag);
        }
    }

    /// <summary>
    /// 5システムの広告の非アクティブをFalse
    /// </summary>
    public void FiveRectanHide()
    {
        // No tag is passed on, so a tag given to RectangleHide does not reach this call.
        if (Singleton<AdInterstitial>.Instance != null)
        {
            Singleton<AdInterstitial>.Instance.FiveRectanHide();
        }
    }
    #endregion

    #region ウェフビュー
    /// <summary>
    /// ウェブビュー広告を破棄する
    /// </summary>
    private void WebviewBannerDestroy()
    {
        // Clears the top, bottom and rectangle dictionaries after destroying their GameObjects.
        // webview_icons is not touched here.
        List<KeyValuePair<string, AdWebViewBanner>> banner_t_pair = wtbanners.ToList();
        for (int i = 0; i < banner_t_pair.Count; i++)
        {
            Destroy(banner_t_pair[i].Value.gameObject);
        }
        wtbanners.Clear();

        banner_t_pair = wbbanners.ToList();
        for (int i = 0; i < banner_t_pair.Count; i++)
        {
            Destroy(banner_t_pair[i].Value.gameObject);
        }
        wbbanners.Clear();

        banner_t_pair = webview_rectangles.ToList();
        for (int i = 0; i < banner_t_pair.Count; i++)
        {
            Destroy(banner_t_pair[i].Value.gameObject);
        }
        webview_rectangles.Clear();
    }

    protected void WebViewBannerInit(BannerPoint point)
    {
        // WebviewCreate builds the views registered under each name of that position.
        if (MyExtention.HasFlag(point, BannerPoint.TOP))
        {
            // WebviewCreate searches both the top and bottom lists for each name, so a name listed
            // in both also builds a bottom view here. When both positions are requested, such a
            // name is built twice and the dictionaries keep the first view.
            webviewdata.GetTopBannerInfo.ForEach(info => WebviewCreate(info.name));
        }
        if (MyExtention.HasFlag(point, BannerPoint.BOTTOM))
        {
            webviewdata.GetBottomBannerInfo.ForEach(info => WebviewCreate(info.name));
        }
    }

    /// <summary>
    /// Webviewのバナータグをよみこむ
    /// </summary>
    public void WebviewCreate(string adtag)
    {
        // Public, and builds a view for every entry named adtag in either list. Each call adds new
        // GameObjects, while the dictionaries keep the first view stored under a name.
        List<AdWebViewSettings.BannerInfo> topbanners = webviewdata.GetTopBannerInfo;
        if (topbanners.Count > 0)
        {
            for (int i = 0; i < topbanners.Count; i++)
            {
                AdWebViewSettings.BannerInfo info = topbanners[i];

                if (info.name == adtag)
                {
                    GameObject go = new GameObject();
                    go.name = AdExtensions.StringBuild("webview_bottom", i.ToString("d2"));
                    go.transform.parent = transform;
                    go.transform.position = Vector3.zero;

                    AdWebViewBanner wvb = go.AddComponent<AdWebViewBanner>();
                    wvb.BannerInit(info);

                    if (!wtbanners.ContainsKey(info.name))
                    {
                        wtbanners.Add(info.name, wvb);
                    }
                }

            }
        }

        // The bottom list is searched even when adtag matched a top entry, so one name can produce
        // views at both positions.
        List<AdWebViewSettings.BannerInfo> bottombanners = webviewdata.GetBottomBannerInfo;
        if (bottombanners.Count > 0)
        {
            for (int i = 0; i < bottombanners.Count; i++)
            {
                AdWebViewSettings.BannerInfo info = bottombanners[i];

                if (info.name == adtag)
                {
                    GameObject go = new GameObject();
                    go.name = AdExtensions.StringBuild("webview_bottom", i.ToString("d2"));
                    go.transform.parent = transform;
                    go.transform.position = Vector3.zero;

                    AdWebViewBanner wvb = go.AddComponent<AdWebViewBanner>();
                    wvb.BannerInit(info);

                    if (!wbbanners.ContainsKey(info.name))
                    {
                        wbbanners.Add(info.name, wvb);
                    }
                }

            }
        }
    }

    /// <summary>
    /// ウェブビュー広告を作る
    /// </summary>
    private void WebViewRectangleInit()
    {
        // Unlike the banners, each entry is built with RectangleInit, and every entry is built
        // rather than only a given name.
        for (int i = 0; i < webviewdata.GetRectangleInfo.Count; i++)
        {
            AdWebViewSettings.BannerInfo info = webviewdata.GetRectangleInfo[i];

            GameObject go = new GameObject();
            go.name = AdExtensions.StringBuild("WebViewAdRectangle", i.ToString("d2"));
            go.transform.parent = transform;
            go.transform.position = Vector3.zero;

            AdWebViewBanner wvb = go.AddComponent<AdWebViewBanner>();
            wvb.RectangleInit(info);

            // A repeated name still gets its own GameObject, but only the first view is stored and
            // reachable by WebViewRectangleHide.
            if (!webview_rectangles.ContainsKey(info.name))
            {
                webview_rectangles.Add(info.name, wvb);
            }
        }

        Log("WebView------->Rectangle Init/" + webview_rectangles.Count);
    }

    /// <summary>
    /// ウェブビュー広告を隠す
    /// </summary>
    public void WebViewBannerHide(string tag = "")
    {
        foreach (var item in wtbanners)
        {
            if (item.Key == tag || string.IsNullOrEmpty(tag))
            {
                item.Value.Hide();
            }
        }

        foreach (var item in wbbanners)
        {
            if (item.Key == tag || string.IsNullOrEmpty(tag))
            {
                item.Value.Hide();
            }
        }
    }

    /// <summary>
    /// ウェブビュー広告を隠す
    /// </summary>
    public void WebViewRectangleHide(string tag = "")
    {
        foreach (var item in webview_rectangles)
        {
            if (item.Key == tag || string.IsNullOrEmpty(tag))
            {
                item.Value.Hide();
            }
        }
    }

    /// <summary>
    /// ウェフアイコンを作成
    /// </summary>
    private void WebViewIconCreate()
    {
        // One GameObject per icon entry is placed at world zero under this transform. Icons with
        // the same name keep only the first in webview_icons.
        for (int i = 0; i < webviewdata.GetIconInfo.Count; i++)
        {
            AdWebViewSettings.IconInfo info = webviewdata.GetIconInfo[i];
            GameObject go = new GameObject();
            go.name = AdExtensions.StringBuild("WebViewAdIcon", i.ToString("d2"));
            go.transform.parent = transform;
            go.transform.position = Vector3.zero;

            AdWebViewIcon icon = go.AddComponent<AdWebViewIcon>();
            icon.Init(info);
            if (!webview_icons.ContainsKey(info.name))
            {
                webview_icons.Add(info.name, icon);
            }
        }

        Log("WebView------->Icon Init/" + webview_icons.Count);
    }

    /// <summary>
    /// ウェフアイコンを隠す
    /// </summary>
    public void WebViewIconHide(string tag = "")
    {
        // An empty tag hides every icon; any other tag hides only the icon stored under that name.
        foreach (var item in webview_icons)
        {
            if (item.Key == tag || string.IsNullOrEmpty(tag))
            {
                item.Value.Hide();
            }
        }
    }
    #endregion

    #region ザクス 
    #region バナー広告
    /// <summary>
    /// ザクスの広告を破棄する
    /// </summary>
    private void ZucksBannerDestroy()
    {
        // Destroys the GameObjects of the Zucks top, bottom and rectangle views and empties the
        // dictionaries.
        List<KeyValuePair<string, ZucksAdRelativeBanner>> banner_t_pair = ztbanners.ToList();
        for (int i = 0; i < banner_t_pair.Count; i++)
        {
            Destroy(banner_t_pair[i].Value.gameObject);
        }
        ztbanners.Clear();

        banner_t_pair = zbbanners.ToList();
        for (int i = 0; i < banner_t_pair.Count; i++)
        {
            Destroy(banner_t_pair[i].Value.gameObject);
        }
        zbbanners.Clear();

        banner_t_pair = zucks_rectangles.ToList();
        for (int i = 0; i < banner_t_pair.Count; i++)
        {
            Destroy(banner_t_pair[i].Value.gameObject);
        }
        zucks_rectangles.Clear();
    }

    /// <summary>
    /// ザクスのバナー広告初期化を管理する
    /// </summary>
    protected void ZucksBannerInit(BannerPoint point)
    {
        // Both positions share ZucksBannerSetup and key their views by callTag.
        if (MyExtention.HasFlag(point, BannerPoint.TOP))
        {
            CreateViews(zucksdata.GetTopBannerInfo, "ZucksAdTopBanner", ztbanners, info => info.callTag, ZucksBannerSetup);
        }
        if (MyExtention.HasFlag(point, BannerPoint.BOTTOM))
        {
            CreateViews(zucksdata.GetBottomBannerInfo, "ZucksAdBottomBanner", zbbanners, info => info.callTag, ZucksBannerSetup);
        }
    }
    #endregion

    #region レクタンの初期化
    /// <summary>
    /// ザクスのレクチャン広告初期化を行う
    /// </summary>
    private void ZucksRectangleInit()
    {
        // Rectangles are built here directly with Init(data), not through CreateViews.
        List<AdZucksSettings.BannerInfo> datas = zucksdata.GetRectangleInfo;

        for (int i = 0; i < datas.Count; i++)
        {
            AdZucksSettings.BannerInfo data = datas[i];

            GameObject go = new GameObject();
            go.name = AdExtensions.StringBuild("ZucksAdRectangle", i.ToString("d2"));
            go.transform.parent = transform;
            // localPosition is (1,1,1) relative to this object, unlike the world-zero placement
            // the other networks use.
            go.transform.localPosition = Vector3.one;

            ZucksAdRelativeBanner banner = go.AddComponent<ZucksAdRelativeBanner>();
            banner.Init(data);

            // A repeated callTag keeps only the first rectangle reachable by ZucksRectangleHide.
            if (!zucks_rectangles.ContainsKey(data.callTag))
            {
                zucks_rectangles.Add(data.callTag, banner);
            }
        }
    }
    #endregion

    #region バナー用広告を表示/隠す
    /// <summary>
    /// ザクスの広告を隠す
    /// </summary>
    public void ZucksBannerHide(string tag)
    {
        // tag has no default value here, so callers must pass one. Null or empty still hides every
        // Zucks banner.
        foreach (var item in ztbanners)
        {
            if (item.Key == tag || string.IsNullOrEmpty(tag))
            {
                item.Value.Hide();
            }
        }

        foreach (var item in zbbanners)
        {
            if (item.Key == tag || string.IsNullOrEmpty(tag))
            {
                item.Value.Hide();
            }
        }
    }

    /// <summary>
    /// ザクスの広告を隠す
    /// </summary>
    public void ZucksRectangleHide(string tag)
    {
        foreach (var item in zucks_rectangles)
        {
            if (item.Key == tag || string.IsNullOrEmpty(tag))
            {
                item.Value.Hide();
            }
        }
    }
    #endregion

    #region アドの動作関数
    /// <summary>
    /// 広告ロード完了時
    /// </summary>
    private void OnZucksHandleReceiveAd(object sender, EventArgs e)
    {
        // Reports "zucks" LOAD_COMPLETE; listeners are skipped when none is set.
        Log("Zucks広告情報ロード完了");

        if (OnBannerEvent != null)
        {
            OnBannerEvent("zucks", BannerState.LOAD_COMPLETE);
        }
    }

    /// <summary>
    /// 広告タップ時
    /// </summary>
    private void OnZucksHandleTapAd(object sender, EventArgs e)
    {
        Log("Zucks広告タップ");

        // IsExclusion is set before the CLICK event, so listeners observe it already true.
        AdInterstitial.IsExclusion = true;

        if (OnBannerEvent != null)
        {
            OnBannerEvent("zucks", BannerState.CLICK);
        }
    }

    /// <summary>
    /// 広告ロード失敗時
    /// </summary>
    private void OnZucksHandleFailAd(object sender, EventArgs e)
    {
        // Reports FAILD under "zucks"; no error detail is passed on.
        Log("Zucks広告情報ロードエラー");

        if (OnBannerEvent != null)
        {
            OnBannerEvent("zucks", BannerState.FAILD);
        }
    }

    /// <summary>
    /// 広告ロード完了時
    /// </summary>
    private void OnZucksRectHandleReceiveAd(object sender, EventArgs e)
    {
        // Rectangle events use the "zucksrect" key instead of "zucks".
        Log("Zucksレクタン広告情報ロード完了");

        if (OnBannerEvent != null)
        {
            OnBannerEvent("zucksrect", BannerState.LOAD_COMPLETE);
        }
    }

    /// <summary>
    /// 広告タップ時
    /// </summary>
    private void OnZucksRectHandleTapAd(object sender, EventArgs e)
    {
        Log("Zucksレクタン広告タップ");

        // Same order as the banner tap: set IsExclusion first, then raise CLICK.
        AdInterstitial.IsExclusion = true;

        if (OnBannerEvent != null)
        {
            OnBannerEvent("zucksrect", BannerState.CLICK);
        }
    }

    /// <summary>
    /// 広告ロード失敗時
    /// </summary>
    private void OnZucksRectHandleFailAd(object sender, EventArgs e)
    {
        Log("Zucksレクタン広告情報ロードエラー");

        if (OnBannerEvent != null)
        {
            OnBannerEvent("zucksrect", BannerState.FAILD);
        }
    }
    #endregion
    #endregion

    #region フルクト
    private void FluctInit(string tag, string type)
    {
        // type picks the settings list and target dictionary: "top", "bottom" or "rectangle". Any
        // other string loads nothing.
        AdFluctSettings data = setting.GetFluctInfo;

        if (type == "top")
        {
            FluctBannerLoad(tag, data.上段バナー, flucttb);
        }
        else if (type == "bottom")
        {
            FluctBannerLoad(tag, data.下段バナー, fluctbb);
        }
        else if (type == "rectangle")
        {
            FluctBannerLoad(tag, data.レクタングル, fluctrect);
        }
    }

    private void FluctBannerLoad(string tag, List<AdBanner> settings, Dictionary<string, BannerView> addlist)
    {
        for (int i = 0; i < settings.Count; i++)
        {
            // Skips entries with another name, and once the tag is stored, every later entry with
            // that name. At most one view per tag loads, so for entries [a, t, t] with tag t only
            // the second loads.
            if (settings[i].name != tag || addlist.ContainsKey(tag))
            {
                continue;
            }
            // Handlers are attached before LoadAd, so the outcome of that load reaches them. Each
            // view starts loading at once with an empty AdRequest.
            BannerView view = new BannerView(settings[i].ID, settings[i].GetSize, settings[i].position);
            view.OnAdLoaded += FluctHandleAdLoaded;
            view.OnAdFailedToLoad += FluctHandleAdFailedToLoad;
            view.OnAdOpening += FluctHandleAdOpened;
            view.OnAdClosed += FluctHandleAdClosed;
            view.OnAdLeavingApplication += FluctHandleAdLeftApplication;
            view.LoadAd(new AdRequest.Builder().Build());
            // The view is stored before loading finishes, so FluctBannerSwtich can show or hide it
            // right away. A failed load still leaves the entry in place.
            addlist.Add(tag, view);
        }
    }

    /// <summary>
    /// Every Fluct event uses the key "fluct" with no position, so listeners cannot tell a top,
    /// bottom or rectangle view apart.
    /// </summary>
    private void FluctHandleAdLoaded(object sender, EventArgs args)
    {
        Log("Fluct広告のロード完了");

        if (OnBannerEvent != null)
        {
            OnBannerEvent("fluct", BannerState.LOAD_COMPLETE);
        }
    }

    private void FluctHandleAdFailedToLoad(object sender, EventArgs args)
    {
        Log("Fluct広告のロード失敗");

        if (OnBannerEvent != null)
        {
            OnBannerEvent("fluct", BannerState.FAILD);
        }
    }

    /// <summary>
    /// An opening is reported as CLICK, and IsExclusion is set first so listeners see it.
    /// </summary>
    private void FluctHandleAdOpened(object sender, EventArgs args)
    {
        Log("Fluct広告がクリックされました");

        AdInterstitial.IsExclusion = true;

        if (OnBannerEvent != null)
        {
            OnBannerEvent("fluct", BannerState.CLICK);
        }
    }

    /// <summary>
    /// Reports CLOSE when the user comes back from the ad.
    /// </summary>
    private void FluctHandleAdClosed(object sender, EventArgs args)
    {
        Log("Fluct->アプリケーション戻ってきました");

        if (OnBannerEvent != null)
        {
            OnBannerEvent("fluct", BannerState.CLOSE);
        }
    }

    /// <summary>
    /// Only logs; no OnBannerEvent state is raised for leaving the app.
    /// </summary>
    private void FluctHandleAdLeftApplication(object sender, EventArgs args)
    {
        Log("Fluct->アプリケーションを中断しました");
    }

    public struct FluctFlag
    {
        public bool istb;
        public bool isbb;
        public bool isrect;
    }

    /// <summary>
    /// Passing a type lets an unloaded tag be created first. An empty tag skips loading and shows
    /// every view already loaded at that position.
    /// </summary>
    public void FluctBannerShow(BannerPoint point, string tag)
    {
        if (MyExtention.HasFlag(point, BannerPoint.TOP))
        {
            FluctBannerSwtich(tag, "top", flucttb, true);
        }
        if (MyExtention.HasFlag(point, BannerPoint.BOTTOM))
        {
            FluctBannerSwtich(tag, "bottom", fluctbb, true);
        }
    }

    /// <summary>
    /// Shows or hides the views under tag (all for an empty tag). Given a type, a tag not loaded yet
    /// is loaded first through FluctInit.
    /// </summary>
    private void FluctBannerSwtich(string tag, string type, Dictionary<string, BannerView> addlist, bool isshow)
    {
        // Loading runs before the loop, so a view created now is shown in the same call. The first
        // FluctBannerShow(TOP, "menu") with flucttb empty loads the top setting named "menu", then
        // shows it; if no setting has that name, nothing appears.
        if (type != null && !string.IsNullOrEmpty(tag) && !addlist.ContainsKey(tag))
        {
            FluctInit(tag, type);
        }
        foreach (var item in addlist)
        {
            if (item.Key == tag || string.IsNullOrEmpty(tag))
            {
                // isshow picks Show or Hide for every matching entry. An empty tag matches all
                // entries in addlist.
                if (isshow)
                {
                    item.Value.Show();
                }
                else
                {
                    item.Value.Hide();
                }
            }
        }
    }

    /// <summary>
    /// Passing a null type disables loading. The hide paths use this overload, so hiding an
    /// unloaded tag never creates a view.
    /// </summary>
    private void FluctBannerSwtich(string tag, Dictionary<string, BannerView> addlist, bool isshow)
    {
        FluctBannerSwtich(tag, null, addlist, isshow);
    }

    /// <summary>
    /// The rectangle counterpart of FluctBannerShow: an unloaded tag is loaded from the rectangle
    /// settings, then shown.
    /// </summary>
    public void FluctRectangleShow(string tag)
    {
        FluctBannerSwtich(tag, "rectangle", fluctrect, true);
    }

    /// <summary>
    /// Each flagged position is hidden separately; hiding never loads anything.
    /// </summary>
    public void FluctBannerHide(BannerPoint point, string tag)
    {
        if (MyExtention.HasFlag(point, BannerPoint.TOP))
        {
            FluctBannerSwtich(tag, flucttb, false);
        }
        if (MyExtention.HasFlag(point, BannerPoint.BOTTOM))
        {
            FluctBannerSwtich(tag, fluctbb, false);
        }
    }

    /// <summary>
    /// Hides the matching rectangle views, or all of them for an empty tag, without loading.
    /// </summary>
    public void FluctRectangleHide(string tag)
    {
        FluctBannerSwtich(tag, fluctrect, false);
    }

    private void FluctDestroy()
    {
        // Destroy is called on every BannerView in all three dictionaries, and each dictionary is
        // then cleared. No destroyed view stays reachable by a later Show or Hide.
        foreach (var views in new[] { flucttb, fluctbb, fluctrect })
        {
            foreach (var item in views)
            {
                item.Value.Destroy();
            }
            views.Clear();
        }
    }
    #endregion

    #region ログ
    /// <summary>
    /// Public and static, so it can be called without the singleton instance. It forwards to
    /// AdDebug.Log.
    /// </summary>
    public static void Log(object message)
    {
        AdDebug.Log(message);
    }

    /// <summary>
    /// Instance-only wrappers that forward to AdDebug's error and warning output.
    /// </summary>
    private void LogError(object message)
    {
        AdDebug.LogError(message);
    }

    private void LogWarning(object message)
    {
        AdDebug.LogWarning(message);
    }
    #endregion

}
