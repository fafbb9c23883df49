/*
 * Drives a slide switch that opens and closes a hint view, and switches the view to answer text
 * once OnAnswer has run. Init must come first: it stores the game manager, builds the two text
 * keys and passes the download paths to the view. Each OnHintSlider call flips the switch state,
 * tween, lamp color and view visibility, refreshes the view text and fires the stored button
 * callback. It also hides the manager's text window while the view is open and shows it again on
 * close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// スライドボタンスクリプト
    /// </summary>
    public class UIHintButton : MonoBehaviour, IUIObject
    {
        [SerializeField]
        TweenPosition sliderbutton;
        [SerializeField]
        UI2DSprite hintlamp;
        [SerializeField]
        UIHintView hintview;
        [SerializeField]
        List<string> dltextpaths;
        [SerializeField]
        List<GameObject> hintlabels;

        int stageid = 1;
        public bool IsAnswewr { get; private set; }

        public bool IsActive
        {
            get => hintview.IsActive;
            set => hintview.IsActive = value;
        }

        BaseGameManager manager;
        System.Action buttonevent = null;

        #region public method
        public void SetButtonEvent(System.Action callbak)
        {
            buttonevent = callbak;
        }

        public void Init(BaseGameManager _manager)
        {
            manager = _manager;

            stageid = SceneMerge.GetActiveSceneID();

            hinttag = PublicMethod.StringBuild("hint");
            answertag = PublicMethod.StringBuild("answer");

            if (hintview != null) hintview.Init(dltextpaths.ToArray());
        }
        #endregion

        bool isswitch = false;
        bool istextwindow = false;
        string hinttag;
        string answertag;

        // Slider Tween_Pos
        public void OnHintSlider()
        {
            isswitch = !isswitch;
            sliderbutton.Play(isswitch);
            hintlamp.color = isswitch ? Color.white : Color.gray;
            IsActive = isswitch;

            hintview.TextUpdate(IsAnswewr ? answertag : hinttag);

            if (buttonevent != null) buttonevent();

            // istextwindow records whether the text window was open when the view opened, so
            // closing brings it back only in that case and also hides the bottom toolbar.
            if (IsActive == true)
            {
                if (manager.GetTextWindow.IsActive == true)
                {
                    istextwindow = true;
                    manager.GetTextWindow.IsActive = false;
                }
            }
            else
            {
                if (istextwindow == true)
                {
                    manager.GetTextWindow.IsActive = true;
                    manager.GetUIManager.ToolBar.IsToolBarActive(ToolBarType.Bottom, false);
                }
                istextwindow = false;
            }
        }

        public void SliderTweenFinish()
        {

        }

        public void OnClose()
        {
            // Closing goes through the same toggle, so calling OnClose while the view is already
            // closed opens it.
            OnHintSlider();
        }

        public void OnAnswer()
        {
            IsAnswewr = true;
            // hintlabels needs at least two entries: the first label is hidden and the second
            // shown once answers are on.
            hintlabels[0].SetActive(false);
            hintlabels[1].SetActive(true);
            hintview.TextUpdate(answertag);
        }

        public void TextUpDate()
        {

        }
    }
}
