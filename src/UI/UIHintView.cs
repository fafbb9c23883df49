/*
 * Shows downloaded hint or answer text in a scroll view. When dlflag is OFF, both Init and
 * TextUpdate return at once and leave the view as it is. Init hides the view and the editor button
 * and hands the paths to hinttextdl. TextUpdate then fetches text by key and assigns it through
 * Text, which resizes the label and chooses between centered and top-aligned layout.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Hint/答え表示UIクラス
    /// </summary>
    public class UIHintView : MonoBehaviour
    {
        enum DLFlag
        {
            ON,
            OFF
        }
        [SerializeField]
        DLFlag dlflag;

        [SerializeField]
        UIButton editor_button;
        [SerializeField]
        GameObject body;
        [SerializeField]
        UIScrollView scrollview;
        [SerializeField]
        UIScrollBar scrollbar;
        [SerializeField]
        UICenterOnChild center;
        [SerializeField]
        UILabel textlabel;
        [SerializeField]
        UILabel infolabel;

        [SerializeField]
        EscapeSystem.HintTextDL hinttextdl;

        protected Dictionary<string, string> datas = new Dictionary<string, string>();

        public bool IsActive
        {
            get => body.activeSelf;
            set
            {
                body.SetActive(value);
                textlabel.gameObject.SetActive(value);
                scrollview.gameObject.SetActive(value);
            }
        }

        public bool IsEditorButton
        {
            get => editor_button.isEnabled;
            set => editor_button.isEnabled = value;
        }

        public string Text
        {
            get => textlabel.text;
            set
            {
                textlabel.text = value;
                // The label grows in height to fit its text, so its height can be compared with
                // the visible area below.
                textlabel.overflowMethod = UILabel.Overflow.ResizeHeight;
                textlabel.ResizeCollider();

                // Text shorter than the visible area is centered; longer text is pinned to the top
                // so reading starts at its first line. For example, with a view 300 high, a label
                // 200 high is centered and a label 500 high is top-aligned.
                if (scrollview.panel.GetViewSize().y > textlabel.height)
                {
                    center.enabled = true;
                    scrollview.contentPivot = UIWidget.Pivot.Center;
                    scrollview.ResetPosition();
                    center.Recenter();
                }
                else
                {
                    center.enabled = false;
                    scrollview.contentPivot = UIWidget.Pivot.Top;
                    scrollview.ResetPosition();
                }
            }
        }

        public string InfoLabel
        {
            // Returns "None" when no info label is assigned, and writes are then ignored.
            get => infolabel != null ? infolabel.text : "None";
            set {
                if (infolabel != null) infolabel.text = value;
            }
        }

        protected int stageid = 0;

        public void Init(params string[] paths)
        {
            if (dlflag == DLFlag.OFF) return;

            stageid = SceneMerge.GetActiveSceneID();

            IsActive = false;

            if (editor_button != null)
            {
                editor_button.gameObject.SetActive(false);
            }

            hinttextdl.Init(SceneMerge.GetActiveSceneID(), paths.ToArray());
        }

        public void TextUpdate(string key)
        {
            if (dlflag == DLFlag.OFF) return;

            Debug.Log("key-------------->" + key);
            Text = hinttextdl.GetData(key);
        }
    }
}
