/*
 * Plays dialogue from a TextDataAsset in a window, one line at a time, as a coroutine started by
 * an OnShow, OnEventShow or OnGameOutShow call. Each run looks up the text data by level and call
 * tag and runs its start hooks. For every line it then applies the per-line settings through
 * OnTextWindowSetting, types the text out character by character when a send speed is set, and
 * waits for OnSend or OnWaitEnd to clear IsWait. IsSend, IsWait and sendspeed are the state shared
 * between the running coroutine and the button handlers. Init must run before any show call, since
 * the coroutines use the manager it stores and the per-line handler it installs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UI.TextWindowExtention.Chara;
using UI.TextWindowExtention.Option;
using EscapeSystem;

namespace UI
{
    public class UITextWindow : MonoBehaviour,IUIObject
    {
        public enum SwitchType
        {
            OFF,
            ON,
        }

        /// <summary>
        /// When ON, whole lines go through NGUIExtention.WrapTextConvert with the label instead of
        /// being assigned straight to it.
        /// </summary>
        [SerializeField]
        private SwitchType text_correct = SwitchType.OFF;
        [SerializeField]
        private GameObject body;
        [SerializeField]
        private UITextWindowNamePlate nameplate;
        [SerializeField]
        private UITextWindowLabel windowlabel;
        [SerializeField]
        private TextDataAsset textasset;
        [SerializeField]
        private UITextWindowChara chara;
        [SerializeField]
        private Collider2D sendbutton;

        /// <summary>
        /// Called with each line before it is shown. Init sets it to TextWindowSetting, which is
        /// also what sets sendspeed, so replacing it changes whether lines are typed out.
        /// </summary>
        public TextWindowSetting OnTextWindowSetting = null;

        /// <summary>
        /// True from the moment a line is fully shown until OnSend or OnWaitEnd clears it. Non-auto
        /// runs wait on it before the next line.
        /// </summary>
        public bool IsWait
        {
            get;
            private set;
        }
        /// <summary>
        /// Toggles the whole window body; hiding it also hides every character image.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return body.activeSelf;
            }
            set
            {
                body.SetActive(value);
                if(!value)
                {
                    chara.AllDisable();
                }
            }
        }
        /// <summary>
        /// The inner window is the parent object of the current text label. It is looked up on
        /// first use and cached, so a later label swap in SerifLabelChange does not change which
        /// object this toggles. Hiding it also clears the text, the name plate and the character
        /// images.
        /// </summary>
        public bool IsWindow
        {
            get
            {
                if(window == null)
                {
                    window = windowlabel.transform.parent.gameObject;
                }
                return window.activeSelf;
            }
            set
            {
                if(window == null)
                {
                    window = windowlabel.transform.parent.gameObject;
                }
                window.SetActive(value);
                if(!value)
                {
                    windowlabel.Label = string.Empty;
                    nameplate.Label = string.Empty;
                    chara.AllDisable();
                }
            }
        }

        /// <summary>
        /// Shows or hides the send button object. IsSendButtonColl only enables its collider, so
        /// the button can be visible but not clickable.
        /// </summary>
        public bool IsSendButton
        {
            get
            {
                return sendbutton.gameObject.activeSelf;
            }
            set
            {
                sendbutton.gameObject.SetActive(value);
            }
        }
        public bool IsSendButtonColl
        {
            get
            {
                return sendbutton.enabled;
            }
            set
            {
                sendbutton.enabled = value;
            }
        }
        /// <summary>
        /// Set by OnSend while a line is still being typed. The coroutine then writes the whole
        /// line at once and resets it.
        /// </summary>
        public bool IsSend
        {
            get;
            private set;
        }

        /// <summary>
        /// Works once: when true at the end of a run, the bottom toolbar is not restored. Runs end
        /// by setting it back to false.
        /// </summary>
        public bool IsLock
        {
            get;
            set;
        }

        public bool IsSendShow
        {
            get;
            set;
        }

        private BaseGameManager manager;
        private GameObject window = null;
        private UIWindowLabelChange labelchange = null;

        public TextDataAsset GetData
        {
            get
            {
                return textasset;
            }
        }

        /// <summary>
        /// Set to the number of lines at the start of a run and decremented by OnSend each time a
        /// shown line is advanced.
        /// </summary>
        public int IsTalkCount
        {
            get;
            private set;
        }

        public bool IsBgUpCloseButton
        {
            get
            {
                return manager.GetUIManager.ToolBar.Bottombar.BgUpClose.IsActive;
            }
        }

        [SerializeField]
        private Color normalfont_color;

        /// <summary>
        /// Seconds per character while typing; any value of 0 or less shows the line in one step.
        /// Each line ends by setting it to -1, so only a line whose setting supplies a positive
        /// speed is typed out.
        /// </summary>
        private float sendspeed = 0;

        /// <summary>
        /// A null manager keeps the one stored before. A window left visible is stopped and hidden,
        /// and TextWindowSetting is installed as the per-line handler, replacing any earlier one.
        /// </summary>
        public void Init(BaseGameManager manager)
        {
            if(manager != null)
            {
                this.manager = manager;
            }
            SerifLabelChange();
            if(IsActive)
            {
                StopCoroutine();
                IsActive = false;
            }
            windowlabel.Label = string.Empty;
            nameplate.Label = string.Empty;
            OnTextWindowSetting = TextWindowSetting;
        }

        /// <summary>
        /// Picks the text label for the current character display mode from the UIWindowLabelChange
        /// component, which is looked up again on each call until found. Without that component the
        /// label, name plate and characters are left as they are.
        /// </summary>
        public void SerifLabelChange()
        {
            if(labelchange == null)
            {
                labelchange = gameObject.GetComponent<UIWindowLabelChange>();
            }
            if(labelchange != null)
            {
                windowlabel = labelchange.Label;
                windowlabel.IsActive = true;

                nameplate.PlateChange();
                chara.ReShow();
            }
        }
        /// <summary>
        /// The enumerator of the running text coroutine, kept so StopCoroutine can stop it. It is
        /// not cleared when the coroutine finishes on its own.
        /// </summary>
        IEnumerator nowmethod = null;

        private string cache_leveltag;
        private string cache_calltag;

        /// <summary>
        /// A request with the same level and call tag as the cached pair returns null and leaves
        /// the current run alone. Otherwise the running coroutine is stopped and a new one started
        /// with the send button shown and no extra wait. StartCoroutine runs the new coroutine up
        /// to its first yield at once, and that first step already clears the cache.
        /// </summary>
        public Coroutine OnShow(string leveltag, string calltag)
        {
            if(cache_leveltag == leveltag && cache_calltag == calltag)
                return null;
            cache_leveltag = leveltag;
            cache_calltag = calltag;

            StopCoroutine();

            if(nowmethod == null)
                nowmethod = ISendText(false, leveltag, calltag, true, -1);

            return StartCoroutine(nowmethod);
        }

        /// <summary>
        /// Same as the two-tag overload, except that issendbutton decides whether the send button
        /// appears after each line is shown.
        /// </summary>
        public Coroutine OnShow(string leveltag, string calltag, bool issendbutton)
        {
            if(cache_leveltag == leveltag && cache_calltag == calltag)
                return null;
            cache_leveltag = leveltag;
            cache_calltag = calltag;

            StopCoroutine();

            if(nowmethod == null)
                nowmethod = ISendText(false, leveltag, calltag, issendbutton, -1);

            return StartCoroutine(nowmethod);
        }

        /// <summary>
        /// Same as the two-tag overload, with waittime seconds of extra delay after each line is
        /// shown; values of 0 or less add none.
        /// </summary>
        public Coroutine OnShow(string leveltag, string calltag, float waittime)
        {
            if(cache_leveltag == leveltag && cache_calltag == calltag)
                return null;
            cache_leveltag = leveltag;
            cache_calltag = calltag;

            StopCoroutine();

            if(nowmethod == null)
                nowmethod = ISendText(false, leveltag, calltag, true, waittime);

            return StartCoroutine(nowmethod);
        }

        /// <summary>
        /// With isauto true, lines follow each other without waiting for the player and no send
        /// button appears. At the end the window stays open and the data's end hooks are not run.
        /// </summary>
        public Coroutine OnShow(bool isauto, string leveltag, string calltag)
        {
            if(cache_leveltag == leveltag && cache_calltag == calltag)
                return null;
            cache_leveltag = leveltag;
            cache_calltag = calltag;

            StopCoroutine();

            if(nowmethod == null)
                nowmethod = ISendText(isauto, leveltag, calltag, true, -1);

            return StartCoroutine(nowmethod);
        }

        /// <summary>
        /// Starts the game-out run, which never changes the bottom toolbar.
        /// </summary>
        public Coroutine OnGameOutShow(string leveltag, string calltag)
        {
            if(cache_leveltag == leveltag && cache_calltag == calltag)
                return null;
            cache_leveltag = leveltag;
            cache_calltag = calltag;

            StopCoroutine();

            if(nowmethod == null)
                nowmethod = IGameOutSendText(leveltag, calltag, true, -1);

            return StartCoroutine(nowmethod);
        }

        /// <summary>
        /// issend decides whether the send button appears. A positive waittime replaces waiting for
        /// the player with a fixed delay per line.
        /// </summary>
        public Coroutine OnGameOutShow(string leveltag, string calltag,bool issend,float waittime)
        {
            if(cache_leveltag == leveltag && cache_calltag == calltag)
                return null;
            cache_leveltag = leveltag;
            cache_calltag = calltag;

            StopCoroutine();

            if(nowmethod == null)
                nowmethod = IGameOutSendText(leveltag, calltag, issend,waittime);

            return StartCoroutine(nowmethod);
        }

        /// <summary>
        /// A parameterless helper, separate from MonoBehaviour's StopCoroutine overloads, which it
        /// calls with the stored enumerator. The window is hidden only when a coroutine was stored.
        /// The send button, its collider and IsSend are reset on every call, and the bottom toolbar
        /// is shown again whenever a manager is set.
        /// </summary>
        private void StopCoroutine()
        {
            if(nowmethod != null)
            {
                StopCoroutine(nowmethod);
                nowmethod = null;

                IsActive = false;
            }
            IsSendButtonColl = false;
            IsSendButton = false;
            IsSend = false;

            if(manager != null)
            {
                manager.GetUIManager.ToolBar.IsToolBarActive(ToolBarType.Bottom, true);
            }
        }

        #region テキスト送り
        /// <summary>
        /// Writes a complete line, replacing whatever characters the typing loop had added so far.
        /// </summary>
        void TextCorrect(string text)
        {
            if(text_correct == SwitchType.ON)
            {
                NGUIExtention.WrapTextConvert(windowlabel.GetLabel, text);
            }
            else
            {
                windowlabel.Label = text;
            }
        }
        /// <summary>
        /// Order per line: apply settings, run start hooks, show the text typed or whole, set
        /// IsWait, wait a frame, enable send input, wait any extra time, run end hooks, then wait
        /// for the player unless auto. The bottom toolbar is hidden only when the upper screen is
        /// not up and the background close button is not active.
        /// </summary>
        IEnumerator ISendText(bool isauto, string leveltag, string calltag,bool issendbutton,float waittime)
        {
            // Because the cache is cleared here, a show call with the same tags made during this
            // run starts it over instead of being ignored.
            cache_leveltag = string.Empty;
            cache_calltag = string.Empty;
            windowlabel.Label = string.Empty;
            nameplate.Label = string.Empty;

            TextDataAsset.TextData textdatas = textasset.GetTextData(leveltag, calltag);
            // Missing data logs a warning and ends the coroutine before the window is shown;
            // IsTalkCount keeps its previous value.
            if(textdatas == null)
            {
                Debug.LogWarning("テキストデータがありません！！\n[" + leveltag + "]の[" + calltag + "]");
                yield break;
            }
            IsTalkCount = textdatas.dataobjs.Count;
            if(!IsActive)
            {
                IsActive = true;
            }
            if(!manager.GetUpScreen.IsUp && !IsBgUpCloseButton)
            {
                manager.GetUIManager.ToolBar.IsToolBarActive(ToolBarType.Bottom, false);
            }
            if(textdatas.start.action != null)
            {
                textdatas.start.action();
            }
            if(textdatas.start.ienumerator != null)
            {
                yield return StartCoroutine(textdatas.start.ienumerator());
            }

            for(int j = 0; j < textdatas.dataobjs.Count; j++)
            {
                TextDataAsset.DataObj textdata = textdatas.dataobjs[j];

                if(OnTextWindowSetting != null)
                {
                    OnTextWindowSetting(textdata);
                }

                if(textdata.start.action != null)
                {
                    textdata.start.action();
                }
                if(textdata.start.ienumerator != null)
                {
                    yield return StartCoroutine(textdata.start.ienumerator());
                }

                // Worked: for "abc" with sendspeed 0.05, one character is appended every 0.05
                // seconds. If OnSend sets IsSend during the wait after "a", the whole "abc" is
                // written, the loop breaks and IsSend is reset. Without a skip, the loop ends and
                // the full line is written again through TextCorrect.
                if(sendspeed > 0)
                {
                    // During typing the send button is shown, so the line can be skipped, but only
                    // in non-auto runs and only when the upper screen is not up.
                    if(!manager.GetUpScreen.IsUp && !isauto)
                    {
                        IsSendButton = true;
                    }
                    for(int i = 0; i < textdata.text.Length; i++)
                    {
                        string charstr = textdata.text[i].ToString();
                        windowlabel.Label = PublicMethod.StringBuild(windowlabel.Label, charstr);

                        yield return new WaitForSeconds(sendspeed);
                        if(IsSend)
                        {
                            TextCorrect(textdata.text);
                            break;
                        }
                    }
                    if(IsSend)
                    {
                        IsSend = false;
                    }
                    else
                    {
                        TextCorrect(textdata.text);
                    }
                }
                else
                {
                    TextCorrect(textdata.text);
                }

                IsWait = true;
                // Resetting sendspeed makes the next OnSend advance the line instead of skipping
                // the typing.
                sendspeed = -1;

                // One frame passes before send input is enabled again.
                yield return null;

                if(!isauto)
                {
                    IsSendButtonColl = true;
                }

                if(issendbutton && !isauto)
                {
                    IsSendButton = true;
                }

                if(waittime > 0)
                {
                    yield return new WaitForSeconds(waittime);
                }

                // Per-line end hooks run here, before the wait for the player, so they fire as
                // soon as the line is shown.
                if(textdata.end.action != null)
                {
                    textdata.end.action();
                }

                if(textdata.end.ienumerator != null)
                {
                    yield return StartCoroutine(textdata.end.ienumerator());
                }

                if(!isauto)
                {
                    // The label is emptied only after the player releases the line, so the next
                    // line starts from a blank label.
                    yield return new WaitWhile(() => IsWait);

                    windowlabel.Label = string.Empty;
                }
            }
            // The toolbar is restored even if it was never hidden at the start of the run.
            if(!IsLock)
            {
                manager.GetUIManager.ToolBar.IsToolBarActive(ToolBarType.Bottom, true);
            }
            IsLock = false;

            // Auto runs skip the data's end hooks and leave the window shown.
            if(!isauto)
            {
                if(textdatas.end.action != null)
                {
                    textdatas.end.action();
                }
                if(textdatas.end.ienumerator != null)
                {
                    yield return StartCoroutine(textdatas.end.ienumerator());
                }

                cache_leveltag = string.Empty;
                cache_calltag = string.Empty;

                IsActive = false;
            }
        }
        #endregion

        #region イベントシーン用
        /// <summary>
        /// Event-scene entry point with no send-button or wait options, guarded by the same tag
        /// cache as OnShow.
        /// </summary>
        public Coroutine OnEventShow(string leveltag, string calltag)
        {
            if(cache_leveltag == leveltag && cache_calltag == calltag)
                return null;
            cache_leveltag = leveltag;
            cache_calltag = calltag;

            StopCoroutine();

            if(nowmethod == null)
                nowmethod = IEventSendText(leveltag, calltag);

            return StartCoroutine(nowmethod);
        }
        /// <summary>
        /// Differs from ISendText: there is no auto mode or extra wait, and a set manager always
        /// has its toolbar hidden regardless of the upper screen. The send button and collider are
        /// always enabled after each line, the manager is checked for null, and data without text
        /// ends silently with no warning.
        /// </summary>
        IEnumerator IEventSendText(string leveltag, string calltag)
        {
            cache_leveltag = string.Empty;
            cache_calltag = string.Empty;
            windowlabel.Label = string.Empty;
            nameplate.Label = string.Empty;

            TextDataAsset.TextData textdatas = textasset.GetTextData(leveltag, calltag);
            if(textdatas == null)
                yield break;

            IsTalkCount = textdatas.dataobjs.Count;

            if(!IsActive)
            {
                IsActive = true;
            }
            if(manager != null)
            {
                manager.GetUIManager.ToolBar.IsToolBarActive(ToolBarType.Bottom, false);
            }
            if(textdatas.start.action != null)
            {
                textdatas.start.action();
            }
            if(textdatas.start.ienumerator != null)
            {
                yield return StartCoroutine(textdatas.start.ienumerator());
            }

            for(int j = 0; j < textdatas.dataobjs.Count; j++)
            {
                TextDataAsset.DataObj textdata = textdatas.dataobjs[j];

                if(OnTextWindowSetting != null)
                {
                    OnTextWindowSetting(textdata);
                }

                if(textdata.start.action != null)
                {
                    textdata.start.action();
                }
                if(textdata.start.ienumerator != null)
                {
                    yield return StartCoroutine(textdata.start.ienumerator());
                }

                if(sendspeed > 0)
                {
                    // The typing-time send button needs a manager whose upper screen is not up.
                    if(manager != null && !manager.GetUpScreen.IsUp)
                    {
                        IsSendButton = true;
                    }
                    for(int i = 0; i < textdata.text.Length; i++)
                    {
                        string charstr = textdata.text[i].ToString();
                        windowlabel.Label = PublicMethod.StringBuild(windowlabel.Label, charstr);

                        yield return new WaitForSeconds(sendspeed);
                        if(IsSend)
                        {
                            TextCorrect(textdata.text);
                            break;
                        }
                    }
                    if(IsSend)
                    {
                        IsSend = false;
                    }
                    else
                    {
                        TextCorrect(textdata.text);
                    }
                }
                else
                {
                    TextCorrect(textdata.text);
                }

                IsWait = true;
                sendspeed = -1;

                yield return null;

                IsSendButtonColl = true;
                IsSendButton = true;

                if(textdata.end.action != null)
                {
                    textdata.end.action();
                }

                if(textdata.end.ienumerator != null)
                {
                    yield return StartCoroutine(textdata.end.ienumerator());
                }

                // Here the end hooks have already run, and the player's release moves on to the
                // next line.
                yield return new WaitWhile(() => IsWait);

                windowlabel.Label = string.Empty;
            }
            if(!IsLock)
            {
                if(manager != null)
                {
                    manager.GetUIManager.ToolBar.IsToolBarActive(ToolBarType.Bottom, true);
                }
            }
            IsLock = false;

            if(textdatas.end.action != null)
            {
                textdatas.end.action();
            }
            if(textdatas.end.ienumerator != null)
            {
                yield return StartCoroutine(textdatas.end.ienumerator());
            }

            cache_leveltag = string.Empty;
            cache_calltag = string.Empty;

            IsActive = false;
        }
        #endregion

        #region ゲームアウト用
        /// <summary>
        /// Game-out run: the bottom toolbar is never changed, and the inner window is shown again
        /// at the start of each line in case it was hidden. Per-line end hooks run after the wait
        /// rather than before it.
        /// </summary>
        IEnumerator IGameOutSendText(string leveltag, string calltag,bool issend,float waittime)
        {
            cache_leveltag = string.Empty;
            cache_calltag = string.Empty;
            windowlabel.Label = string.Empty;
            nameplate.Label = string.Empty;

            TextDataAsset.TextData textdatas = textasset.GetTextData(leveltag, calltag);
            if(textdatas == null)
            {
                Debug.LogWarning("テキストデータがありません！！\n[" + leveltag + "]の[" + calltag + "]");
                yield break;
            }
            IsTalkCount = textdatas.dataobjs.Count;
            if(!IsActive)
            {
                IsActive = true;
            }
            if(textdatas.start.action != null)
            {
                textdatas.start.action();
            }
            if(textdatas.start.ienumerator != null)
            {
                yield return StartCoroutine(textdatas.start.ienumerator());
            }

            for(int j = 0; j < textdatas.dataobjs.Count; j++)
            {
                if(!IsWindow)
                {
                    IsWindow = true;
                }

                TextDataAsset.DataObj textdata = textdatas.dataobjs[j];

                if(OnTextWindowSetting != null)
                {
                    OnTextWindowSetting(textdata);
                }

                if(textdata.start.action != null)
                {
                    textdata.start.action();
                }
                if(textdata.start.ienumerator != null)
                {
                    yield return StartCoroutine(textdata.start.ienumerator());
                }

                if(sendspeed > 0)
                {
                    if(issend)
                    {
                        IsSendButton = true;
                    }
                    for(int i = 0; i < textdata.text.Length; i++)
                    {
                        string charstr = textdata.text[i].ToString();
                        windowlabel.Label = PublicMethod.StringBuild(windowlabel.Label, charstr);

                        yield return new WaitForSeconds(sendspeed);
                        if(IsSend)
                        {
                            TextCorrect(textdata.text);
                            break;
                        }
                    }
                    if(IsSend)
                    {
                        IsSend = false;
                    }
                    else
                    {
                        TextCorrect(textdata.text);
                    }
                }
                else
                {
                    TextCorrect(textdata.text);
                }

                IsWait = true;
                sendspeed = -1;

                yield return null;

                IsSendButtonColl = true;

                if(issend)
                {
                    IsSendButton = true;
                }

                // A positive waittime moves on after that many seconds even while IsWait is still
                // true; otherwise the line waits for OnSend or OnWaitEnd.
                if(waittime > 0)
                {
                    yield return new WaitForSeconds(waittime);
                }
                else
                {
                    yield return new WaitWhile(() => IsWait);
                }

                if(textdata.end.action != null)
                {
                    textdata.end.action();
                }

                if(textdata.end.ienumerator != null)
                {
                    yield return StartCoroutine(textdata.end.ienumerator());
                }

                windowlabel.Label = string.Empty;
            }
            // IsLock is cleared here although this run never reads it.
            IsLock = false;

            if(textdatas.end.action != null)
            {
                textdatas.end.action();
            }
            if(textdatas.end.ienumerator != null)
            {
                yield return StartCoroutine(textdatas.end.ienumerator());
            }

            cache_leveltag = string.Empty;
            cache_calltag = string.Empty;

            IsActive = false;
        }
        #endregion


        /// <summary>
        /// A pending OnNonSend makes this call return without effect once. While a line is being
        /// typed, with sendspeed above 0, it asks the coroutine for the whole line and disables the
        /// collider. Once the line is shown, it counts the line as read, clears IsWait so the
        /// coroutine continues and hides the button.
        /// </summary>
        public void OnSend()
        {
            if(dragover)
            {
                dragover = false;
                return;
            }
            AudioController.Play("btn");
            if(sendspeed > 0)
            {
                IsSendButtonColl = false;

                IsSend = true;
            }
            else
            {
                IsTalkCount--;
                IsWait = false;

                IsSendButton = false;
            }
        }
        /// <summary>
        /// Releases the wait on the current line without the sound, count change or button hiding
        /// that OnSend does.
        /// </summary>
        public void OnWaitEnd()
        {
            IsWait = false;
        }
        private bool dragover = false;
        /// <summary>
        /// Makes the next OnSend call return without effect; that call clears the flag.
        /// </summary>
        public void OnNonSend()
        {
            dragover = true;
        }
        public void OnClose()
        {
            AudioController.Play("btn");
            OnClose_NoSound();
        }
        /// <summary>
        /// Clears the cached tags so the same text can be shown again, empties both labels and
        /// stops the running coroutine.
        /// </summary>
        public void OnClose_NoSound()
        {
            cache_leveltag = string.Empty;
            cache_calltag = string.Empty;

            windowlabel.Label = string.Empty;
            nameplate.Label = string.Empty;

            StopCoroutine();
            IsActive = false;
        }

        /// <summary>
        /// Same steps as OnClose.
        /// </summary>
        public void OnGameOutClose()
        {
            AudioController.Play("btn");

            cache_leveltag = string.Empty;
            cache_calltag = string.Empty;

            windowlabel.Label = string.Empty;
            nameplate.Label = string.Empty;

            StopCoroutine();
            IsActive = false;
        }

        /// <summary>
        /// Hides the window without stopping a running text coroutine or clearing the cached tags.
        /// </summary>
        public void HideTextwindow()
        {
            windowlabel.Label = string.Empty;
            nameplate.Label = string.Empty;
            IsActive = false;
        }

        

        /// <summary>
        /// Default per-line handler. It colors the text with the line's color code or the
        /// serialized normal color and shows the line's character, or hides all characters when the
        /// line has no character tag. It shows the name plate with a sprite looked up by the name
        /// and takes the line's send speed, using -1 when that is 0 or less.
        /// </summary>
        private void TextWindowSetting(TextDataAsset.DataObj dataobj)
        {
            if(dataobj.options.IsColorCode)
            {
                windowlabel.GetLabel.color = dataobj.options.colorcode.ToColor();
            }
            else
            {
                windowlabel.GetLabel.color = normalfont_color;
            }

            if(string.IsNullOrEmpty(dataobj.charatag))
            {
                chara.AllDisable();
            }
            else
            {
                chara.Show(textasset, dataobj);

                // The narration tag hides the characters just shown and uses the non-character
                // label. Other tags take the label for the current mode, which also carries over
                // any text still shown.
                if(dataobj.charatag == "ナレーション")
                {
                    chara.AllDisable();
                    if(labelchange != null)
                    {
                        windowlabel = labelchange.GetNarrationLabel;
                    }
                    windowlabel.IsActive = true;
                }
                else
                {
                    if(labelchange != null)
                    {
                        windowlabel = labelchange.Label;
                    }
                    windowlabel.IsActive = true;
                }
            }

            if(string.IsNullOrEmpty(dataobj.charaname))
            {
                nameplate.IsActive = false;
            }
            else
            {
                nameplate.IsActive = true;

                nameplate.Label = dataobj.charaname;
                nameplate.SetSprite(dataobj.charaname);
            }
            if(dataobj.sendspeed > 0)
            {
                this.sendspeed = dataobj.sendspeed;
            }
            else
            {
                this.sendspeed = -1;
            }
        }
    }
}

namespace UI.TextWindowExtention.Chara
{
    using System;

    /// <summary>
    /// A character slot: a position tag with a body image and a face image.
    /// </summary>
    [Serializable]
    public class CharaSprite
    {
        [SerializeField]
        private string point;
        [SerializeField]
        private UI2DSprite img;
        [SerializeField]
        private UI2DSprite face;
        private UIAnchor anchor;

        public bool IsImgActive
        {
            get
            {
                return img.cachedGameObject.activeSelf;
            }
            set
            {
                img.SetActive(value);
            }
        }
        public bool IsFaceActive
        {
            get
            {
                return face.cachedGameObject.activeSelf;
            }
            set
            {
                face.SetActive(value);
            }
        }

        public string GetPointTag
        {
            get
            {
                return point;
            }
        }
        /// <summary>
        /// Setting the sprite also refreshes the anchors and resizes the image to its sprite's
        /// native pixel size.
        /// </summary>
        public Sprite SetImgSprite
        {
            set
            {
                img.sprite2D = value;
                img.UpdateAnchors();
                img.MakePixelPerfect();
            }
        }

        /// <summary>
        /// UITextWindowChara greys every slot except the one at the line's point; white restores a
        /// slot.
        /// </summary>
        public void GrayScale(bool isgray)
        {
            if(img != null)
            {
                img.SetColor(isgray ? Color.gray : Color.white);
            }
        }
        public Sprite SetFaceSprite
        {
            set
            {
                face.sprite2D = value;
            }
        }
    }
}
namespace UI.TextWindowExtention.Option
{
    using UnityEngine;

    public class UITextWindowOption : MonoBehaviour
    {
        [SerializeField]
        protected GameObject body;
        [SerializeField]
        protected UILabel label;

        /// <summary>
        /// Toggles the body object, not the label.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return body.activeSelf;
            }
            set
            {
                body.SetActive(value);
            }
        }

        /// <summary>
        /// With no label assigned, reads give an empty string and writes are dropped.
        /// UITextWindowNamePlate overrides this to add affixes.
        /// </summary>
        public virtual string Label
        {
            get
            {
                return label != null ? label.text : string.Empty;
            }
            set
            {
                if(label != null)
                {
                    label.text = value;
                }
            }
        }

        public UILabel GetLabel
        {
            get
            {
                return label;
            }
        }
    }
}
