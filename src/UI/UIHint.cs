/*
 * Runs a hint panel on a Canvas with three tabs, filled in order from datas: two hint texts and an
 * answer. Init hides the canvas, records the scene id, subscribes a movie callback and starts
 * IDataDL, which downloads the three texts once and then shows tab 0. OnTab shows tab 0 freely.
 * The other tabs need a session flag, and until it is set a dialog offers a movie instead.
 * OnMovieYes sets the flag and plays the movie, and its FINISH or CLOSE state shows the selected
 * tab. Show and Close pause and resume music and swap the banner and rectangle ads.
 */
using EscapeSystem;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class UIHint : MonoBehaviour
    {
        [SerializeField]
        GameObject body;
        [SerializeField]
        Canvas canvas;
        [SerializeField]
        HintTextDL hintdl;
        [SerializeField]
        string[] paths;
        /// <summary>
        /// Becomes true once all three texts are in datas; later IDataDL runs skip the download and
        /// only reset the panel to tab 0.
        /// </summary>
        public bool IsDLFinish { get; private set; }

        public bool IsActive
        {
            get => canvas.enabled;
            set => canvas.enabled = value;
        }

        [SerializeField]
        TextMeshProUGUI textcontent;
        [SerializeField]
        ScrollRect scrollrect;

        [SerializeField]
        List<Image> tabactives;

        [SerializeField]
        Dialog dialog;

        [Serializable]
        public class Dialog
        {
            public GameObject body;
            public TextMeshProUGUI infotext;
            [SerializeField]
            List<GameObject> buttons;

            public bool IsActive
            {
                get => body.activeSelf;
                set => body.SetActive(value);
            }

            public string Text
            {
                get => infotext.text;
                set => infotext.text = value;
            }

            public bool IsButtonActive
            {
                get => buttons[0].activeSelf;
                set
                {
                    for (int i = 0; i < buttons.Count; i++) buttons[i].SetActive(value);
                }
            }
        }

        /// <summary>
        /// OnTab sets this session key before it shows the dialog, and OnMovieYes marks that key
        /// true.
        /// </summary>
        string checktag = string.Empty;
        List<string> datas = new List<string>();

        int selecttab = 0;
        int stageindex = 0;

        public event Action OnShow;
        public event Action OnClose;
        Ad.Extension.MovieEvent movieevent;

        void OnDestroy()
        {
            // The static event is unsubscribed so this destroyed panel is no longer called, and
            // the movie is disposed only if the singleton still exists.
            AdInterstitial.OnMovieEvent -= movieevent;
            if (Singleton<AdInterstitial>.Instance != null) Singleton<AdInterstitial>.Instance.MovieDispose();
        }

        public void Init()
        {
            if (IsActive == true) IsActive = false;

            stageindex = SceneMerge.GetActiveSceneID();

            // The previous handler is removed before the new lambda is built, so a repeated Init
            // leaves exactly one subscription.
            AdInterstitial.OnMovieEvent -= movieevent;
            movieevent = (movietype, state, log) =>
            {
                if (state == Ad.Extension.MovieState.FINISH || state == Ad.Extension.MovieState.CLOSE)
                {
                    MovieFinish();
                }
            };
            AdInterstitial.OnMovieEvent += movieevent;

            StartCoroutine(IDataDL());
        }

        IEnumerator IDataDL()
        {
            if (!IsDLFinish)
            {
                // The same loader is reused for every path, so each Init is awaited before GetData
                // reads from it; paths needs at least three entries, and the order here fixes
                // which tab index each text gets.
                yield return hintdl.Init(stageindex, paths[0]);
                datas.Add(hintdl.GetData("hint"));
                yield return hintdl.Init(stageindex, paths[1]);
                datas.Add(hintdl.GetData("hint"));
                yield return hintdl.Init(stageindex, paths[2]);
                // The third text is read under "answer" instead of "hint", which makes datas[2]
                // the answer tab.
                datas.Add(hintdl.GetData("answer"));
                IsDLFinish = true;
            }

            yield return null;
            Hint01Show();
            yield break;
        }

        #region public method
        public void Show()
        {
            AudioController.PauseMusic();
            Sound_OK();
            IsActive = true;
            if (OnShow != null) OnShow();
            if (Singleton<AdManager>.Instance != null)
            {
                Singleton<AdManager>.Instance.BannerHide();
                Singleton<AdManager>.Instance.RectangleShow("上レクタングル");
            }
        }

        public void Close()
        {
            Sound_Close();
            Close_NoSE();
        }

        public void Close_NoSE()
        {
            IsActive = false;
            if (OnClose != null) OnClose();
            if (Singleton<AdManager>.Instance != null)
            {
                Singleton<AdManager>.Instance.RectangleHide();
                Singleton<AdManager>.Instance.BannerShow("上段バナー");
                Singleton<AdManager>.Instance.BannerShow("下段バナー");
            }
            AudioController.UnpauseMusic();
        }

        public void OnTab(int index)
        {
            selecttab = index;

            // selecttab is updated before this check, so clicking a tab that is already lit still
            // changes selecttab but redraws nothing.
            if (tabactives[selecttab].enabled == true) return;

            for (int i = 0; i < tabactives.Count; i++)
                tabactives[i].enabled = i == index;

            dialog.Text = string.Empty;
            dialog.IsActive = false;

            if (index == 0)
            {
                textcontent.text = datas[index];
            }
            else
            {
                checktag = PublicMethod.StringBuild("hint_and_answer");

                // Tabs 1 and 2 share one key, so a single watched movie unlocks both.
                if (!Session.GetBool(checktag))
                {
                    // When a movie is available, the dialog shows with its buttons; otherwise the
                    // same dialog shows a wait message with its buttons hidden.
                    if (AdInterstitial.IsMovie)
                    {
                        var hintandanswer = "ヒント２と答え";
                        dialog.Text = string.Format("動画を視聴して\n{0}を見ますか？", hintandanswer);
                        textcontent.text = string.Empty;
                        dialog.IsButtonActive = true;
                        dialog.IsActive = true;
                    }
                    else
                    {
                        dialog.Text = "時間をしばらくおいて\n再度ご視聴下さい";
                        textcontent.text = string.Empty;
                        dialog.IsButtonActive = false;
                        dialog.IsActive = true;
                    }
                }
                else
                {
                    textcontent.text = datas[index];
                }
            }

            // Forces a canvas layout pass so the new text is sized straight away.
            Canvas.ForceUpdateCanvases();
        }

        void AnswerShow()
        {
            // Reads selecttab when the movie ends, so it shows whichever tab OnTab last selected.
            textcontent.text = datas[selecttab];
        }

        AudioObject Sound_OK()
        {
            return null;
        }

        AudioObject Sound_Close()
        {
            return null;
        }
        #endregion

        void Hint01Show()
        {
            for (int i = 0; i < tabactives.Count; i++)
                tabactives[i].enabled = i == 0;
            textcontent.text = datas[0];
            dialog.IsActive = false;
        }

        public void OnMovieYes()
        {
            dialog.IsActive = false;
            // The flag is written before the movie starts, so the tabs count as unlocked from this
            // point on.
            Session.SetBool(checktag, true);
            Sound_OK();
            if (Singleton<AdInterstitial>.Instance != null) Singleton<AdInterstitial>.Instance.MovieShow();
        }

        public void OnMovieNo()
        {
            Hint01Show();
            Sound_Close();
        }

        void MovieFinish()
        {
            AnswerShow();
        }
    }
}
