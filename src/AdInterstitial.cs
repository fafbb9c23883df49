/*
 * Chooses ad networks from remote string settings and drives full-screen interstitials and
 * rewarded movie ads through one object that persists across scenes. Awake decides whether the
 * device counts as Japan, then Init must be called: it reads the interstitial and stage-select
 * types, sets up only the networks those two types need, and then picks and starts a movie SDK.
 * Show and StageSelectAdShow dispatch on the stored type to the matching network's show method,
 * which relies on that network's init having run. Movie SDK callbacks from UnityAds, Maio, Vungle
 * and Adfurikun are all turned into calls to the static OnMovieEvent with a network name and a
 * MovieState. MovieType, IsMovie, IsJapan and IsExclusion are static, so every caller sees the
 * state set by the single instance.
 */
using AdSettings.Imobile;
using AdSettings.Nend;
using AdSettings.UnityAds;
using Ad.Adfurikun;
using Ad.Extension;
using Ad.Imobile;
using Ad.Zucks;
using NendUnityPlugin.AD;
using NendUnityPlugin.AD.FullBoard;
using NendUnityPlugin.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using AdCommon;
using AdSettings.Maio;
using AdSettings.Five;

/// <summary>
/// インタースティシャル.
/// </summary>
public class AdInterstitial : Singleton<AdInterstitial> {

    /// <summary>
    /// Source of per-network IDs: AdInit reads the Imobile info from it, and the Zucks, Adfurikun
    /// and Maio init methods read their IDs from it, so it must be assigned before Init runs.
    /// </summary>
    [SerializeField]//ここに広告データを割り当てます
    private AdSetting setting;

    //Nend

    private NendAdInterstitial nendinste;
    /// <summary>
    /// Holds the value SetCacheObject returns when NendInit registers the interstitial with the
    /// chosen info entry; it is replaced on every NendInit call.
    /// </summary>
    private Ad.Extension.CacheCode interid;

    //フルボード
    private NendAdFullBoard nendfullboard;
    /// <summary>
    /// Same as interid, but for the full-board instance created in NendFullInit.
    /// </summary>
    private Ad.Extension.CacheCode nendfull_id;

    //Imobile
    private ImobileAdFullScreen inter;
    /// <summary>
    /// Each Imobile field is built only by its own init method, which AdInit calls only when the
    /// matching type was chosen, so the matching show method needs that type to be selected.
    /// </summary>
    private ImobileAdFullScreen biginter;
    private ImobileAdFullScreen textpop;
    private AdImobileSettings imobiledata;

    //zucks
    private ZucksAdInterstitial zucks_inter;

    /// <summary>
    /// Set by AdSettingLoad from the world or Japan key, depending on IsJapan; any unknown string
    /// ends up as Nend.
    /// </summary>
    public AdInterstitialType InterstitialType { get; private set; }
                                                                //ステージセレクトフル
    public AdInterstitialType StageSelectFullType { get; private set; }
                                                                //ワールドインター
    public AdInterstitialType WorldInterType { get; private set; }

    /// <summary>
    /// Static so that IsMovie, which is static, can branch on it; MovieInit sets it, and the
    /// Adfurikun callbacks use it to pick the network name they report.
    /// </summary>
    public static AdMovieType MovieType { get; private set; }

    //GoodAd
    private bool isgooad_init;
    //グッドアドコールバック
    public GoodAdCallBack goodAdCallBack;

    //ファイブ
    private bool isfive_init;

    /// <summary>
    /// AddFiveRectan reads the app ID from this when it first builds fiveadconfig.
    /// </summary>
    private AdFiveSettings fiveparams;

    private FiveAdW320H180 fiverectan;
    private FiveAdObject fiveadobj;
    /// <summary>
    /// Created lazily by the first AddFiveRectan call and reused after that.
    /// </summary>
    private FiveAdConfig fiveadconfig;

    //動画
    public static bool IsAd { get; private set; }
    /// <summary>
    /// True for Japanese-language devices, and also forced true by Awake when "worldisad" is "off",
    /// which makes AdSettingLoad read the Japan key instead of the world one.
    /// </summary>
    public static bool IsJapan { get; private set; }
    /// <summary>
    /// The Five listener sets this to true on a click and on a pause; the public setter lets other
    /// code clear it again.
    /// </summary>
    public static bool IsExclusion { get; set; }
    /// <summary>
    /// Backing value for IsMovie, used only while MovieType is Adfurikun or Vungle; for the other
    /// types the getter asks the SDK directly.
    /// </summary>
    private static bool ismovie;

    //adfurikun
    private Ad.Adfurikun.AdfurikunMovie adfurikun;

    //maio
    private AdMaioSettings maio;
    /// <summary>
    /// Guards MaioInit so the static Maio events are subscribed and Maio.Start is called once per
    /// instance.
    /// </summary>
    private bool ismaioinit;
    /// <summary>
    /// Set to true in MaioFailed and never cleared in this class.
    /// </summary>
    private bool ismaiofaild;

    //vungle
    private Dictionary<string, object> vungleoptions = new Dictionary<string, object> { { "incentivized", false }, { "placements", new string[] { "YOUR_VUNGLE_PLACEMENT_ID" } } };
    /// <summary>
    /// Guards VungleInit in the same way ismaioinit guards MaioInit.
    /// </summary>
    private bool vunglefirstinit = false;

    public static bool IsInit { get; private set; }

    //Admob
    private Ad.Admob.AdmobInterstitial admobinter;

    //fluct
    private GoogleMobileAds.Api.InterstitialAd fluctinste;
    /// <summary>
    /// Tracks the outcome of the last Fluct load: true after a load event, false after a failed
    /// load.
    /// </summary>
    private bool isfluctload;

    //クルー
    private Ad.Crew.CrewAd crew;

    private void Awake()
    {
        //シーンが切り替わってもオブジェクトを破棄しないように
        if (!CheckInstance()) return;
        DontDestroyOnLoad(gameObject);

        // Decided once per instance from the OS language, before any setting is read.
        IsJapan = Application.systemLanguage == SystemLanguage.Japanese;

        //ワールドからインタースティシャルを表示するか
        if (Act.ActData.GetString("worldisad") == "off")
        {
            // Example: an English device with "worldisad" set to "off" ends up with IsJapan true,
            // so it reads "interstitialmode" rather than "world_interstitialmode".
            IsJapan = true;
        }
        
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Forwarded to Vungle whatever MovieType is, so the Vungle SDK is told about pause and
        // resume even when another movie network is in use.
        VunglePause(pauseStatus);
    }

    /// <summary>
    /// 初期化.
    /// </summary>
    public void Init()
    {
        // Home calls this on every visit, after the remote settings are loaded again.
        this.AdSettingLoad();
        // AdInit switches on the types AdSettingLoad has just stored, so it must come after it. On
        // repeated calls it builds fresh network objects, while MaioInit and VungleInit return
        // early after their first run.
        this.AdInit();
        this.MovieInit();
    }

    /// <summary>
    /// 破棄.
    /// </summary>
    private void OnDestroy()
    {
        // The SDK events are static, so they would otherwise keep calling this destroyed object.
        Maio.OnInitialized -= this.MaioInitialized;
        Maio.OnStartAd -= this.MaioStartAd;
        Maio.OnFinishedAd -= this.MaioFinishedAd;
        Maio.OnClickedAd -= this.MaioClickedAd;
        Maio.OnClosedAd -= this.MaioClosedAd;
        Maio.OnFailed -= this.MaioFailed;
        Vungle.adPlayableEvent -= this.OnVungleAdPlayable;
        Vungle.onAdStartedEvent -= this.OnVungleAdStart;
        Vungle.onAdFinishedEvent -= this.OnVungleAdFinished;
        Vungle.onLogEvent -= this.OnVungleAdLogEvent;
        // Releases the Google interstitial used for Fluct, if one was ever created.
        this.FluctDestroy();
    }

    /// <summary>
    /// 広告の初期化
    /// </summary>
    private void AdInit()
    {
        // Read before the loop because the three Imobile init methods take their spot IDs from it.
        this.imobiledata = this.setting.GetImobileInfo;

        // The normal and the stage-select networks are each set up once. UnityAds is set up by
        // MovieInit; Five and Admob have no interstitial to set up here.
        foreach (AdInterstitialType type in new HashSet<AdInterstitialType> { this.InterstitialType, this.StageSelectFullType })
        {
            switch (type)
            {
                case AdInterstitialType.Nend:
                    this.NendInit();
                    break;
                case AdInterstitialType.NendFull:
                    this.NendFullInit();
                    break;
                case AdInterstitialType.GoodAd:
                    this.GoodAdInit();
                    break;
                case AdInterstitialType.Imobile:
                    this.ImobileNormalInit();
                    break;
                case AdInterstitialType.ImobileBig:
                    this.ImobileBigInit();
                    break;
                case AdInterstitialType.ImobileText:
                    this.ImobileTextPopupInit();
                    break;
                case AdInterstitialType.Zucks:
                    this.ZucksInit();
                    break;
                case AdInterstitialType.Fluct:
                    this.FluctInit();
                    break;
            }
        }
    }

    private void AdSettingLoad()
    {
        string adtype = string.Empty;

        // The region only changes which key holds the main interstitial type.
        if (!IsJapan)
        { //世界
          //1次
            adtype = Act.ActData.GetString("world_interstitialmode");
        }
        else //日本
        {
            //1次
            adtype = Act.ActData.GetString("interstitialmode");
        }

        //形にちぇっく
        InterstitialType = this.AdTypeCheck(adtype);

        //ステージセレクトフル
        adtype = Act.ActData.GetString("stageselectfullmode");
        // The stage-select type comes from one key for both regions. Example: a world device might
        // read "nend" from the world key and "imobile" from "stageselectfullmode", so AdInit then
        // sets up both Nend and Imobile.
        StageSelectFullType = this.AdTypeCheck(adtype);
    }

    /// <summary>
    /// タイプチェック
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    private AdInterstitialType AdTypeCheck(string mode)
    {
        // Nend is the fallback. The switch matches exact lower-case strings, so "", "Nend" or any
        // unlisted name all return Nend.
        AdInterstitialType type = AdInterstitialType.Nend;

        switch (mode)
        {
            case "nend":
                type = AdInterstitialType.Nend;
                break;
            case "goodad":
                type = AdInterstitialType.GoodAd;
                break;
            case "imobile":
                type = AdInterstitialType.Imobile;
                break;
            case "imobiletext":
                type = AdInterstitialType.ImobileText;
                break;
            case "imobilebig":
                type = AdInterstitialType.ImobileBig;
                break;
            case "unityads":
                type = AdInterstitialType.UnityAds;
                break;
            case "zucks":
                type = AdInterstitialType.Zucks;
                break;
            case "five":
                type = AdInterstitialType.Five;
                break;
            case "admob":
                type = AdInterstitialType.Admob;
                break;
            case "nendfull":
                type = AdInterstitialType.NendFull;
                break;
            case "fluct":
                type = AdInterstitialType.Fluct;
                break;
        }

        this.Log("InterstitialType->" + type);
        return type;
    }

    /// <summary>
    /// The checks are independent, but a type has a single value, so at most one show call runs.
    /// Five, Admob and Fluct match none of them and show nothing.
    /// </summary>
    private void Show(AdInterstitialType type)
    {
        //godadはステージセレクトタグでうまくいかないかも？
        if (type == AdInterstitialType.GoodAd)
        {
            this.GoodAdShow();
        }
        if (type == AdInterstitialType.UnityAds)
        {
            this.UnityAdsShow();
        }
        if (type == AdInterstitialType.Imobile)
        {
            this.ImobileNormalShow();
        }
        if (type == AdInterstitialType.ImobileText)
        {
            this.ImobileTextPopupShow();
        }
        if (type == AdInterstitialType.ImobileBig)
        {
            this.ImobileBigShow();
        }
        if (type == AdInterstitialType.Nend)
        {
            this.NendShow();
        }
        if (type == AdInterstitialType.NendFull)
        {
            this.NendFullShow();
        }
        if (type == AdInterstitialType.Zucks)
        {
            this.ZucksShow();
        }
    }

    /// <summary>
    /// インタースティシャル呼び出し
    /// </summary>
    public virtual void InterstitialShow()
    {
    }

    /// <summary>
    /// ステージセレクトの広告表示処理
    /// </summary>
    public virtual void StageSelectAdShow()
    {
        // Uses the type that AdInit set up alongside InterstitialType, so the network is ready as
        // long as Init has run.
        this.Show(this.StageSelectFullType);
    }

    /// <summary>
    /// 更新情報プルダウン
    /// </summary>
    public void MoreAppShow()
    {
    }

    /// <summary>
    /// Nend初期化
    /// </summary>
    private void NendInit()
    {
        AdNendSettings.AdFullScreenInfo setting = AdNendSettings.InterstitialAdParams;
        // Random.Range with int arguments excludes the upper bound: for 3 entries the index is 0,
        // 1 or 2. With an empty infos array, index 0 is out of range.
        int index = UnityEngine.Random.Range(0, setting.infos.Length);

        //インスタンスを生成
        this.nendinste = new NendAdInterstitial();
        // Ties the new instance to the randomly chosen info entry before any handlers are attached
        // or a load is started.
        interid = AdNendSettings.SetCacheObject(this.nendinste, setting.infos[index]);

        //広告のロード失敗・成功などのロードイベントを受け取ります。
        this.nendinste.setOnFinishLoadInterstitialAd(this.OnFinishLoadInterstitialAd);
        //広告をクリックした際のイベントを受け取ります。
        this.nendinste.setOnClickInterstitialAd(this.OnClickInterstitialAd);
        //広告の表示成功・失敗などのロードイベントを受け取ります。
        this.nendinste.setOnShowInterstitialAd(this.OnShowInterstitialAd);

        //ローディング呼び出し頻度設定
        this.nendinste.setLoadIntervalTimeMillis(5000);

        //広告情報取得開始
        this.nendinste.load();
    }

    /// <summary>
    /// Nend表示処理
    /// </summary>
    public void NendShow()
    {
        // Needs NendInit to have run, which AdInit does only when Nend is one of the two chosen
        // types.
        this.nendinste.show();
    }

    /// <summary>
	/// インタースティシャル広告を読み込んだ際のイベントを受け取ります。
	/// </summary>
	public void OnFinishLoadInterstitialAd (object sender, NendAdInterstitialLoadEventArgs args)
    {
        // Only logs the outcome; no retry or fallback network follows a failure, and status codes
        // not listed here are ignored.
        switch(args.StatusCode)
        {
            case NendAdInterstitialStatusCode.SUCCESS:
                Log("インタースティシャル広告のロード完了イベントを受け取りました。");
                break;
            case NendAdInterstitialStatusCode.INVALID_RESPONSE_TYPE:
                LogWarning("不正なインタースティシャル広告タイプです。");
                break;
        	case NendAdInterstitialStatusCode.FAILED_AD_REQUEST:
                LogWarning("インタースティシャル広告の抽選リクエストに失敗しました。");
                break;
        	case NendAdInterstitialStatusCode.FAILED_AD_DOWNLOAD:
                LogWarning("インタースティシャル広告のロードに失敗しました。");
                break;
        }
    }

    /// <summary>
	/// インタースティシャル広告をクリックした際のイベントを受け取ります。
	/// </summary>
	public void OnClickInterstitialAd (object sender, NendAdInterstitialClickEventArgs args)
    {
        Log("インタースティシャル広告のクリックイベントを受け取りました。");

        // Every click type is accepted and nothing happens besides the log line above.
        switch(args.ClickType)
        {
        case NendAdInterstitialClickType.CLOSE:
            break;
        case NendAdInterstitialClickType.DOWNLOAD:
            break;
        case NendAdInterstitialClickType.INFORMATION:
            break;
        }
    }

    /// <summary>
	/// インタースティシャル広告を表示した際のイベントを受け取ります。
	/// </summary>
	public void OnShowInterstitialAd (object sender, NendAdInterstitialShowEventArgs args)
    {
        Log ("インタースティシャル広告の表示イベントを受け取りました。");

        // Every show result falls through with no action, including AD_SHOW_ALREADY and the
        // incomplete-load results.
        switch(args.ShowResult)
        {
        case NendAdInterstitialShowResult.AD_DOWNLOAD_INCOMPLETE:
            break;
        case NendAdInterstitialShowResult.AD_FREQUENCY_NOT_RECHABLE:
            break;
        case NendAdInterstitialShowResult.AD_LOAD_INCOMPLETE:
            break;
        case NendAdInterstitialShowResult.AD_REQUEST_INCOMPLETE:
            break;
        case NendAdInterstitialShowResult.AD_SHOW_ALREADY:
            break;
        case NendAdInterstitialShowResult.AD_SHOW_SUCCESS:
            break;
        }
    }

    /// <summary>
    /// Nendフルインター初期化
    /// </summary>
    public void NendFullInit()
    {
        AdNendSettings.AdFullScreenInfo setting = AdNendSettings.FullBoardParams;
        // Same random pick as NendInit, but drawn from the full-board list.
        int index = UnityEngine.Random.Range(0, setting.infos.Length);

        //インスタンスを生成
        this.nendfullboard = new NendAdFullBoard();
        nendfull_id = AdNendSettings.SetCacheObject(this.nendfullboard, setting.infos[index]);

        // These handlers are the OnNendFull* wrappers at the end of the class, which forward to
        // the NendFull* methods below.
        this.nendfullboard.setOnFinishLoadAd(this.OnNendFullLoad);
        this.nendfullboard.setOnFailToReceiveAd(this.OnNendFullFailed);
        this.nendfullboard.setOnClick(this.OnNendFullClicked);
        this.nendfullboard.setOnDismissScreen(this.OnNendFullDismissed);
        this.nendfullboard.setOnShow(this.OnNendFullShown);

        //ローディング呼び出し頻度設定
        this.nendfullboard.setLoadIntervalTimeMillis(5000);

        //広告情報取得開始
        this.nendfullboard.load();
    }

    /// <summary>
    /// Nendフルインター
    /// </summary>
    public void NendFullShow()
    {
        // Needs NendFullInit to have run, which AdInit does only when NendFull is chosen.
        this.nendfullboard.show();
    }

    /// <summary>
	/// 広告を読み込んだ際のイベントを受け取ります。
	/// </summary>
    private void NendFullLoad(NendAdFullBoard instance)
    {
        Log("Nendフルインステ広告のロード完了イベントを受け取りました。");
    }

    /// <summary>
	/// 広告の取得に失敗した際のイベントを受け取ります。
	/// </summary>
    private void NendFullFailed(NendAdFullBoard instance, NendAdFullBoard.FullBoardAdErrorType type)
    {
        // Logs the failure type through AdDebug as an error; no retry is made.
        Ad.Extension.AdDebug.LogError("NendFullFailed-------------->" + type.ToString());
    }

    /// <summary>
	/// Modal View が表示した際のイベントを受け取ります。
	/// </summary>
    private void NendFullShown(NendAdFullBoard instance)
    {

    }

    /// <summary>
	/// 広告内のリンクがクリックされた際のイベントを受け取ります。
	/// </summary>
    private void NendFullClicked(NendAdFullBoard instance)
    {

    }

    /// <summary>
	/// Modal View が閉じた際のイベントを受け取ります。
	/// </summary>
    private void NendFullDismissed(NendAdFullBoard instance)
    {

    }

    /// <summary>
    /// Imobile動画表示
    /// </summary>
    public void ImobileMovieShow(Action endaction)
    {
    }

    /// <summary>
    /// Imobile通常初期化
    /// </summary>
    public void ImobileNormalInit()
    {
        // Builds the Imobile object from the normal spot ID; showing is left to ImobileNormalShow.
        this.inter = new ImobileAdFullScreen(this.imobiledata.GetNormalSpotID);
    }

    /// <summary>
    /// Imobile通常表示
    /// </summary>
    public void ImobileNormalShow()
    {
        this.inter.Show();
    }

    /// <summary>
    /// Imobileビック初期化
    /// </summary>
    private void ImobileBigInit()
    {
        // Same as ImobileNormalInit, using the big spot ID.
        this.biginter = new ImobileAdFullScreen(this.imobiledata.GetBigSpotID);
    }

    /// <summary>
    /// Imobileビック表示
    /// </summary>
    public void ImobileBigShow()
    {
        this.biginter.Show();
    }

    /// <summary>
    /// Imobileテキストポップ初期化
    /// </summary>
    public void ImobileTextPopupInit()
    {
        // Same as ImobileNormalInit, using the text-popup spot ID.
        this.textpop = new ImobileAdFullScreen(this.imobiledata.GetTextPopupSpotID);
    }

    /// <summary>
    /// Imobileテキストポップ表示
    /// </summary>
    public void ImobileTextPopupShow()
    {
        this.textpop.Show();
    }

    /// <summary>
    /// Zucks初期化
    /// </summary>
    private void ZucksInit()
    {
        // The Zucks interstitial ID comes from the serialized setting, not from the remote
        // settings.
        this.zucks_inter = new ZucksAdInterstitial(this.setting.GetZucksInfo.GetInterstitialID);
    }

    /// <summary>
    /// Zucks表示
    /// </summary>
    public void ZucksShow()
    {
        this.zucks_inter.Show();
    }



    /// <summary>
    /// グッドアド初期化
    /// </summary>
    private void GoodAdInit()
    {
        // The two callbacks registered here relay the GoodAd play and end events to
        // goodAdCallBack.
        GoodAd.Init(this.PlayGoodAdMovie, this.EndedGoodAdMovie);
        this.isgooad_init = true;
    }

    /// <summary>
    /// グッドアド表示
    /// </summary>
    public void GoodAdShow()
    {
        GoodAd.Show();
    }

    /// <summary>
    /// goodad動画再生時
    /// </summary>
    private void PlayGoodAdMovie()
    {
        this.Log("GoodAd動画再生");
        // goodAdCallBack is a struct, so only each Action inside it can be null and needs
        // checking.
        if (this.goodAdCallBack.playmovie != null)
        {
            this.goodAdCallBack.playmovie.Invoke();
        }
    }

    /// <summary>
    /// goodad動画終了時
    /// </summary>
    private void EndedGoodAdMovie()
    {
        this.Log("GoodAd動画終了");
        if (this.goodAdCallBack.endedmovie != null)
        {
            this.goodAdCallBack.endedmovie.Invoke();
        }
    }

    /// <summary>
    /// 広告取得失敗時
    /// </summary>
    private void ReturnNoAd()
    {
        this.Log("GoodAd広告の取得に失敗しました");
        // Same null-checked relay, for the failedad action.
        if (this.goodAdCallBack.failedad != null)
        {
            this.goodAdCallBack.failedad.Invoke();
        }
    }


    /// <summary>
	/// ファイブ矩形ビュー追加処理
	/// </summary>
    public void AddFiveRectan()
    {
        // Only the first call builds the config from the Five app ID.
        if (this.fiveadconfig == null)
        {
            //初回の準備
            this.fiveadconfig = new FiveAdConfig(this.fiveparams.GetAppInfo.ID);
        }

        if (this.fiveadconfig != null)
        {
            // Each call adds the W320_H180 format to the config's list of formats.
            this.fiveadconfig.formats.Add(FiveAdFormat.W320_H180);
        }
    }

    /// <summary>
	/// ファイブ矩形ビュー表示処理
	/// </summary>
    public void FiveRectanShow(string adtag)
    {
        // Only writes log lines; no Five view is shown.
        AdDebug.Log("FiveRectan---------->" + adtag);

        AdDebug.Log("FiveRectan-------------------->Show");
    }

    /// <summary>
	/// ファイブ矩形ビュー非表示処理
	/// </summary>
    public void FiveRectanHide()
    {
        AdDebug.Log("FiveRectan-------------------->Hide");
    }


    /// <summary>
    /// 動画初期化
    /// </summary>
    private void MovieInit()
    {
        //モードの種類を選別する
        //モードによって動画のプログラムを切り分ける

        string movietype = Act.ActData.GetString("moviemode");

        // Exact string matching; any other value, including an empty one, falls back to Maio.
        if (movietype == "adfurikun")
        {
            MovieType = AdMovieType.Adfurikun;
        }
        else if (movietype == "maio")
        {
            MovieType = AdMovieType.Maio;
        }
        else if (movietype == "unityads")
        {
            MovieType = AdMovieType.UnityAds;
        }
        else if (movietype == "vungle")
        {
            MovieType = AdMovieType.Vungle;
        }
        else
        {
            MovieType = AdMovieType.Maio;
        }

        Log("MovieType->" + MovieType);

        // Adfurikun is logged under its own name but then swapped for UnityAds, so neither this
        // method nor MovieShow ever reaches the Adfurikun path.
        if (MovieType == AdMovieType.Adfurikun)
        {
            MovieType = AdMovieType.UnityAds;
        }

        // Only Maio or Vungle gets its own SDK start here; UnityAds is initialized after them in
        // every case, because the UnityAds interstitial type also needs it.
        if (MovieType == AdMovieType.Maio)
        {
            this.MaioInit();
        }
        else if (MovieType == AdMovieType.Vungle)
        {
            this.VungleInit();
        }

        this.UnityAdsInit();
    }

    /// <summary>
    /// 動画表示
    /// </summary>
    public void MovieShow()
    {
        // Dispatches to the network MovieInit chose. Before MovieInit runs, MovieType holds the
        // enum's default value.
        switch (MovieType)
        {
            case AdMovieType.Adfurikun:
                this.AdfurikunShow();
                break;
            case AdMovieType.UnityAds:
                this.UnityAdsShow_Rewarded();
                break;
            case AdMovieType.Maio:
                this.MaioShow();
                break;
            case AdMovieType.Vungle:
                this.VungleMovieShow();
                break;
        }
    }

    /// <summary>
    /// 破棄
    /// </summary>
    public void MovieDispose()
    {
        //リスナー破棄
        OnMovieEvent = null;
    }

    /// <summary>
    /// 動画再生できるか
    /// </summary>
    public static bool IsMovie
    {
        get
        {
            // Example: under Maio the getter returns Maio.CanShow(), while under Vungle it returns
            // the ismovie value last set by OnVungleAdPlayable.
            if (MovieType == AdMovieType.Adfurikun)
            {
                return ismovie;
            }
            if (MovieType == AdMovieType.UnityAds)
            {
                return UnityAdsUtility.IsReady();
            }
            if (MovieType == AdMovieType.Maio)
            {
                return Maio.CanShow();
            }
            if (MovieType == AdMovieType.Vungle)
            {
                return ismovie;
            }

            return false;
        }
        private set
        {
            // Writes are ignored for UnityAds and Maio, because their readiness is always read
            // from the SDK.
            if (MovieType == AdMovieType.Adfurikun)
            {
                ismovie = value;
            }
            else if (MovieType == AdMovieType.Vungle)
            {
                ismovie = value;
            }
        }
    }

    /// <summary>
    /// 動画のイベント
    /// </summary>
    public static event MovieEvent OnMovieEvent;


    /// <summary>
    /// UnityAds初期化
    /// </summary>
    private void UnityAdsInit()
    {
        // Uses the game ID from UnityAdsUtility; the Show calls below rely on this having run.
        Advertisement.Initialize(UnityAdsUtility.GameID);
    }

    /// <summary>
    /// UnityAds表示
    /// </summary>
    public void UnityAdsShow()
    {
        // Shows the video placement without a result callback, so no OnMovieEvent is sent for
        // interstitial use.
        Advertisement.Show(UnityAdsUtility.VideoPlacement);
    }

    public void UnityAdsShow_Rewarded()
    {
        // The rewarded placement maps each ShowResult to one MovieState event: Finished to FINISH,
        // Skipped to SKIP, and Failed to FAILD.
        ShowOptions options = new ShowOptions();
        options.resultCallback = result =>
        {
            switch (result)
            {
                case ShowResult.Finished:
                    this.UnityAdsEventFinished();
                    break;
                case ShowResult.Skipped:
                    this.UnityAdsEventSkipped();
                    break;
                case ShowResult.Failed:
                    this.UnityAdsEventFailed();
                    break;
            }
        };
        Advertisement.Show(UnityAdsUtility.RewardedPlacement, options);
    }

    /// <summary>
    /// unityadsイベントの通知
    /// </summary>
    private void UnityAdsEventFailed()
    {
        // The event is static and may have no subscribers, so each raiser checks it for null
        // first.
        if (OnMovieEvent != null)
        {
            OnMovieEvent("unityads", MovieState.FAILD, null);
        }
    }
    private void UnityAdsEventSkipped()
    {
        if (OnMovieEvent != null)
        {
            OnMovieEvent("unityads", MovieState.SKIP, null);
        }
    }
    private void UnityAdsEventFinished()
    {
        if (OnMovieEvent != null)
        {
            OnMovieEvent("unityads", MovieState.FINISH, null);
        }
    }

    public Ad.Adfurikun.AdfurikunMovie GetAdfurikun { get { return adfurikun; } }

    /// <summary>
    /// アドファリクン初期化
    /// </summary>
    private void AdfurikunInit()
    {
        Debug.Log("adfurikun--------------->InitStart");
        // Created once, as a child of this persistent object, so it lives as long as this object
        // does.
        if (adfurikun == null)
        {
            Debug.Log("adfurikun--------------->GetStart");
            this.adfurikun = new GameObject().AddComponent<AdfurikunMovie>();
            this.adfurikun.transform.parent = this.transform;
            this.adfurikun.name = "AdfurikunMovie";

            //アイテムリストアクション登録
            this.adfurikun.OnNotPrepared += this.NotPrepared;
            this.adfurikun.OnPrepareSuccess += this.PrepareSuccess;
            this.adfurikun.OnStartPlaying += this.StartPlaying;
            this.adfurikun.OnFinishedPlaying += this.FinishedPlaying;
            this.adfurikun.OnFailedPlaying += this.FailedPlaying;
            this.adfurikun.OnAdClose += this.AdClose;

            // The handlers are attached before Init, so events raised during setup reach them.
            this.adfurikun.Init(this.setting.GetAdfurikunInfo.GetAppID);
        }
    }

    /// <summary>
    /// アドファリクン表示
    /// </summary>
    public void AdfurikunShow()
    {
        // Returns silently when AdfurikunInit has not run.
        if (this.adfurikun == null) return;
        this.adfurikun.Play();
    }

    //アドファリクン一連の流れ
    private void NotPrepared(string appid, string adnetworkkey, string log)
    {
        if (OnMovieEvent != null)
        {
            // The network name sent with every Adfurikun callback is "adfurikun" only while
            // MovieType is Adfurikun, and "maio" otherwise.
            OnMovieEvent(
                MovieType == AdMovieType.Adfurikun ? "adfurikun" : "maio",
                MovieState.NOT_LOAD,
                log
            );
        }
    }
    private void PrepareSuccess(string appid, string adnetworkkey, string log)
    {
        // Stored only while MovieType is Adfurikun or Vungle, because of the IsMovie setter.
        IsMovie = true;

        if (OnMovieEvent != null)
        {
            OnMovieEvent(
                MovieType == AdMovieType.Adfurikun ? "adfurikun" : "maio",
                MovieState.LOAD_COMPLETE,
                log
            );
        }
    }
    private void StartPlaying(string appid, string adnetworkkey, string log)
    {
        if (OnMovieEvent != null)
        {
            OnMovieEvent(
                MovieType == AdMovieType.Adfurikun ? "adfurikun" : "maio",
                MovieState.PLAY,
                log
            );
        }
    }
    private void FinishedPlaying(string appid, string adnetworkkey, string log)
    {
        if (OnMovieEvent != null)
        {
            OnMovieEvent(
                MovieType == AdMovieType.Adfurikun ? "adfurikun" : "maio",
                MovieState.FINISH,
                log
            );
        }
    }
    private void FailedPlaying(string appid, string adnetworkkey, string log)
    {
        if (OnMovieEvent != null)
        {
            OnMovieEvent(
                MovieType == AdMovieType.Adfurikun ? "adfurikun" : "maio",
                MovieState.FAILD,
                log
            );
        }
    }
    private void AdClose(string appid, string adnetworkkey, string log)
    {
        if (OnMovieEvent != null)
        {
            OnMovieEvent(
                MovieType == AdMovieType.Adfurikun ? "adfurikun" : "maio",
                MovieState.CLOSE,
                log
            );
        }
    }

    /// <summary>
    /// maio初期化
    /// </summary>
    private void MaioInit()
    {
        // The events are subscribed and the SDK started on the first call only.
        if (this.ismaioinit) return;
        // Settings are read inside the guard, so a second MaioInit call keeps the first media ID.
        this.maio = this.setting.GetMaioInfo;

        Maio.OnInitialized += this.MaioInitialized;
        Maio.OnStartAd += this.MaioStartAd;
        Maio.OnFinishedAd += this.MaioFinishedAd;
        Maio.OnClickedAd += this.MaioClickedAd;
        Maio.OnClosedAd += this.MaioClosedAd;
        Maio.OnFailed += this.MaioFailed;

        // The flag is set after Start, and all events were subscribed before it.
        Maio.Start(this.maio.GetMediaID);
        this.ismaioinit = true;
    }

    /// <summary>
    /// Maio表示
    /// </summary>
    public void MaioShow()
    {
        Maio.Show();
    }

    public void MaioShow(string spottag)
    {
    }

    private void MaioInitialized()
    {
        Log("Maio.OnInitialized()");
        if (OnMovieEvent != null)
        {
            OnMovieEvent("maio", MovieState.LOAD_COMPLETE, null);
        }
    }

    private void MaioStartAd(string zoneid)
    {
    }

    private void MaioFinishedAd(string zoneid, int playtime, bool skipped, string rewardParam)
    {
        AdDebug.LogFormat("Maio.OnFinishedAd('{0}', {1}, {2}, '{3}')", zoneid, playtime, skipped, rewardParam);

        // A skipped Maio ad sends no FINISH; MaioClosedAd still sends CLOSE for it.
        if (!skipped)
        {
            if (OnMovieEvent != null)
            {
                OnMovieEvent("maio", MovieState.FINISH, null);
            }
        }
    }

    private void MaioClickedAd(string zoneid)
    {
        AdDebug.LogFormat("Maio.OnClickedAd('{0}')", zoneid);
    }
    private void MaioClosedAd(string zoneid)
    {
        AdDebug.LogFormat("Maio.OnClosedAd['{0}']", zoneid);
        if (OnMovieEvent != null)
        {
            OnMovieEvent("maio", MovieState.CLOSE, null);
        }
    }

    private void MaioFailed(string zoneid, Maio.FailReason reason)
    {
        // The fail reason is passed as the third event argument, whereas the other Maio events
        // pass null.
        this.ismaiofaild = true;
        if (OnMovieEvent != null)
        {
            OnMovieEvent("maio", MovieState.FAILD, reason);
        }

        this.MaioFailedType(reason);

        // A null zone ID is printed as null, and any other zone ID is printed in quotes.
        AdDebug.LogFormat("Maio.OnFailed({0}, {1})", (zoneid == null) ? "null" : ("'" + zoneid + "'"), reason);
    }

    private void MaioFailedType(Maio.FailReason reason)
    {
        // Each reason has its own case, but none of them acts; the event above has already
        // reported the failure.
        switch (reason)
        {
            // 広告の在庫切れ
            case Maio.FailReason.AdStockOut:
                break;

            // ネットワーク接続に失敗（通信エラー）
            case Maio.FailReason.NetworkConnection:
                break;

            // クライアントエラー（ステータスコードが 400番台 などの場合）
            case Maio.FailReason.NetworkClient:
                break;

            // サーバエラー（ステータスコードが 500番台 などの場合）
            case Maio.FailReason.NetworkServer:
                break;

            // SDK が予期しない例外
            case Maio.FailReason.Sdk:
                break;

            // 停止に伴うダウンロードキャンセル（終了時に現れるべきエラー）
            case Maio.FailReason.DownloadCancelled:
                break;

            // 動画再生失敗
            case Maio.FailReason.VideoPlayback:
                break;
        }
    }

    /// <summary>
    /// Vungle初期化
    /// </summary>
    private void VungleInit()
    {
        // The events are subscribed and the SDK started on the first call only.
        if (this.vunglefirstinit) return;
        // Set before subscribing, so even a re-entrant call returns early.
        this.vunglefirstinit = true;

        Vungle.adPlayableEvent += this.OnVungleAdPlayable;
        Vungle.onAdStartedEvent += this.OnVungleAdStart;
        Vungle.onAdFinishedEvent += this.OnVungleAdFinished;
        Vungle.onLogEvent += this.OnVungleAdLogEvent;

        Vungle.init("vungle-app-id");
    }

    /// <summary>
    /// 動画初期化と共にやらないといけない
    /// </summary>
    private void VunglePause(bool pausestatus)
    {
        // true pauses the Vungle SDK and false resumes it, following Unity's OnApplicationPause
        // flag.
        if (pausestatus)
        {
            Vungle.onPause();
        }
        else
        {
            Vungle.onResume();
        }
    }

    private void OnVungleAdPlayable(bool loaded)
    {
        // Stored because MovieType is Vungle when these handlers run, so IsMovie follows the last
        // playable state. Example: loaded false makes IsMovie false and sends FAILD.
        IsMovie = loaded;
        if (loaded)
        {
            if (OnMovieEvent != null)
            { 
                OnMovieEvent("vungle", MovieState.LOAD_COMPLETE, null);
            }
        }
        else
        {
            if (OnMovieEvent != null)
            {
                OnMovieEvent("vungle", MovieState.FAILD, null);
            }
        }
    }

    //動画再生
    private void OnVungleAdStart()
    {
        if (OnMovieEvent != null)
        {
            OnMovieEvent("vungle", MovieState.PLAY, null);
        }
    }

    //動画再生終了
    private void OnVungleAdFinished(AdFinishedEventArgs args)
    {
        // Returns at once here, because the handlers exist only after VungleInit has set
        // vunglefirstinit.
        this.VungleInit();

        if (OnMovieEvent != null)
        {
            OnMovieEvent("vungle", MovieState.FINISH, null);
        }
    }

    private void OnVungleAdLogEvent(string log)
    {
        if (OnMovieEvent != null)
        {
            // SDK log lines are passed on as LOG events, with the text as the third argument.
            OnMovieEvent("vungle", MovieState.LOG, log);
        }
    }

    /// <summary>
    /// Vungle動画表示
    /// </summary>
    public void VungleMovieShow()
    {
        // Needs VungleInit to have run, which MovieInit does only when MovieType is Vungle.
        Vungle.playAd(this.vungleoptions);
    }


    /// <summary>
    /// Admob初期化
    /// </summary>
    private void AdmobInit()
    {
    }

    /// <summary>
    /// Admob表示
    /// </summary>
    public void AdmobShow()
    {
    }

    /// <summary>
    /// ワールド用
    /// </summary>
    private void FluctInit()
    {
        AdSettings.Fluct.AdFluctSettings.Inter interparams = AdSettings.Fluct.AdFluctSettings.InterParams;

        // Same random pick from the Fluct ID list as in NendInit; an empty list leaves no valid
        // index.
        int index = UnityEngine.Random.Range(0, interparams.infos.Length);

        //広告オブジェクト取得
        this.fluctinste = new GoogleMobileAds.Api.InterstitialAd(interparams.infos[index].ID);

        //イベントハンドラー登録
        this.fluctinste.OnAdLoaded += FluctHandleAdLoaded;
        this.fluctinste.OnAdFailedToLoad += FluctHandleAdFailedToLoad;
        this.fluctinste.OnAdOpening += FluctHandleAdOpened;
        this.fluctinste.OnAdClosed += FluctHandleAdClosed;
        this.fluctinste.OnAdLeavingApplication += FluctHandleAdLeftApplication;

        // Every ID from AdSettings.GetDevices is registered as a test device for this request.
        GoogleMobileAds.Api.AdRequest.Builder builder = new GoogleMobileAds.Api.AdRequest.Builder();

        //デバイスIDを登録
        foreach (string id in AdSettings.AdSettings.GetDevices())
        {
            builder.AddTestDevice(id);
        }

        // Loading starts at once; the load and failure handlers update isfluctload.
        this.fluctinste.LoadAd(builder.Build());
    }

    /// <summary>
    /// Fluct読み込み完了
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    private void FluctHandleAdLoaded(object sender, EventArgs args)
    {
        this.Log("Fluct->インタースティシャルのロード完了");
        this.isfluctload = true;
    }

    /// <summary>
    /// Fluct読み込み失敗
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    private void FluctHandleAdFailedToLoad(object sender, EventArgs args)
    {
        this.Log("Fluct->インタースティシャルロード失敗");
        this.isfluctload = false;
    }

    /// <summary>
    /// Fluct広告開きました。
    /// </summary>
    private void FluctHandleAdOpened(object sender, EventArgs args)
    {
        this.Log("Fluct->インタースティシャルがクリックされました");
    }

    /// <summary>
    /// Fluct広告閉じました。
    /// </summary>
    private void FluctHandleAdClosed(object sender, EventArgs args)
    {
        this.Log("FluctInter->アプリケーション戻ってきました");
        // A Google interstitial object cannot be shown twice, so after a close the old one is
        // released and a new one is built and loaded.
        this.FluctDestroy();
        this.FluctInit();
    }

    /// <summary>
    /// アプリケーション離脱時の処理
    /// </summary>
    private void FluctHandleAdLeftApplication(object sender, EventArgs args)
    {
        this.Log("FluctInter->アプリケーションを中断しました");
    }

    /// <summary>
    /// ワールド用Inter
    /// </summary>
    public void FluctShow()
    {
    }

    /// <summary>
    /// Fluct解放
    /// </summary>
    private void FluctDestroy()
    {
        //広告破棄
        if (fluctinste != null)
        {
            // The field keeps pointing at the destroyed object; FluctInit replaces it.
            this.fluctinste.Destroy();
        }
    }

    #region クルー
    /// <summary>
    /// クルー初期化
    /// </summary>
    private void CrewInit()
    {
    }

    /// <summary>
    /// クルー広告表示
    /// </summary>
    public void CrewShow()
    {
    }

    /// <summary>
    /// クルー広告非表示
    /// </summary>
    public void CrewHide()
    {
        // crew is null unless some other code assigns it, so hiding is skipped in that case.
        if(this.crew != null)
        {
            this.crew.Hide();
        }
    }

    #endregion

    /// <summary>
    /// ログ出力
    /// </summary>
    /// <param name="message"></param>
    private void Log(object message)
    {
        // All logging in the class goes through AdDebug via these wrappers.
        AdDebug.Log(message);
    }

    private void LogError(object message)
    {
        AdDebug.LogError(message);
    }

    private void LogWarning(object message)
    {
        AdDebug.LogWarning(message);
    }

    /// <summary>
    /// These wrappers are the delegates registered in NendFullInit; each one forwards to the
    /// matching NendFull* method.
    /// </summary>
    private void OnNendFullLoad(NendAdFullBoard instance)
    {
        this.NendFullLoad(instance);
    }
    private void OnNendFullFailed(NendAdFullBoard instance, NendAdFullBoard.FullBoardAdErrorType type)
    {
        this.NendFullFailed(instance, type);
    }
    private void OnNendFullShown(NendAdFullBoard instance)
    {
        this.NendFullShown(instance);
    }
    private void OnNendFullClicked(NendAdFullBoard instance)
    {
        this.NendFullClicked(instance);
    }
    private void OnNendFullDismissed(NendAdFullBoard instance)
    {
        this.NendFullDismissed(instance);
    }

    /// <summary>
    /// Callers fill in whichever actions they need; the GoodAd relays skip any that are left null.
    /// </summary>
    public struct GoodAdCallBack
    {
        public Action playmovie;
        public Action endedmovie;
        public Action failedad;
    }

    /// <summary>
    /// A Five SDK listener: errors are logged by code, clicks and pauses set IsExclusion, and the
    /// other callbacks do nothing.
    /// </summary>
    public class myFiveAdListener : FiveAdListener
    {
        //初期化終了(受信に成功した際に呼ばれる)
        public void OnFiveAdLoad(FiveAdInterface f)
        {
        }

        //広告受信失敗
        public void OnFiveAdError(FiveAdInterface f, FiveAdErrorCode errorCode)
        {
            // Each known error code gets its own log line; unknown codes fall to the default case
            // and are not logged.
            switch(errorCode)
            {
                case FiveAdErrorCode.NETWORK_ERROR :
                    AdDebug.LogError("ネットワーク接続エラー");
                    break;
                case FiveAdErrorCode.NO_CACHED_AD :
                    AdDebug.LogError("キャッシュされた広告が存在しない");
                    break;
                case FiveAdErrorCode.NO_FILL :
                    AdDebug.LogError("表示できる広告在庫がない");
                    break;
                case FiveAdErrorCode.BAD_APP_ID :
                    AdDebug.LogError("アプリケーションIDの指定が誤っている");
                    break;
                case FiveAdErrorCode.STORAGE_ERROR :
                    AdDebug.LogError("保存先ストレージのエラー");
                    break;
                case FiveAdErrorCode.INTERNAL_ERROR :
                    AdDebug.LogError("その他のエラー");
                    break;
                case FiveAdErrorCode.UNSUPPORTED_OS_VERSION :
                  AdDebug.LogError("対象外のOSバージョン");
                    break;
                case FiveAdErrorCode.INVALID_STATE :
                    AdDebug.LogError("広告オブジェクトの使い方が不正");
                    break;
                case FiveAdErrorCode.BAD_SLOT_ID :
                    AdDebug.LogError("Slot ID の指定が誤っている");
                    break;
                case FiveAdErrorCode.SUPPRESSED :
                    AdDebug.LogError("設定により抑制された");
                    break;
                default :
                    break;
            }
        }

        //広告クリック時(クリックされた際に呼ばれる)
        public void OnFiveAdClick(FiveAdInterface f)
        {
            //クリック排他処理開始
            IsExclusion = true;
        }

        //広告が閉じられたら呼ばれます
        public void OnFiveAdClose(FiveAdInterface f)
        {
        }

        //overlay画面が開く直前に呼ばれます
        public void OnFiveAdStart(FiveAdInterface f)
        {
        }

        //アプリが背景に移動したときに呼ばれます
        //クリックしてリンク先に移動した場合などに呼ばれたが
         public void OnFiveAdPause(FiveAdInterface f)
        {
            //クリック排他処理開始
            IsExclusion = true;
        }

        //アプリに戻ったときに呼びたし
        public void OnFiveAdResume(FiveAdInterface f)
        {
        }

        /// <summary>
        /// View-through and replay callbacks are accepted without any action.
        /// </summary>
        public void OnFiveAdViewThrough(FiveAdInterface f)
        {
        }

        public void OnFiveAdReplay(FiveAdInterface f)
        {
        }
    }

}
