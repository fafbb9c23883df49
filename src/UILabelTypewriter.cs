/*
 * Types content into a label one character at a time and lets a click skip ahead or dismiss it.
 * Play starts IPlay through CoroutineCommon, which waits delaychars after normal characters and
 * delaynewline after a line feed, then waits delaylast. A click while typing stops the coroutine
 * and shows the whole text. Once isskip is set, the next click clears the label, turns off the
 * collider and invokes unityevent.
 */
using System.Collections;
using System.Text;
using UnityEngine;

public class UILabelTypewriter : MonoBehaviour
{
    [SerializeField]
    UILabel label;
    [SerializeField]
    float delaychars = 0.05f;
    [SerializeField]
    float delaynewline = 1f;
    [SerializeField]
    float delaylast;
    [SerializeField, TextArea()]
    string content;
    [SerializeField]
    UnityEngine.Events.UnityEvent unityevent;

    public bool IsPlaying { get; private set; }
    bool isskip = false;
    IEnumerator iplay;

    Collider2D coll2d;
    void Awake()
    {
        // A Collider2D is required on this object; it stays off until typing starts, so clicks are
        // taken only from then on.
        coll2d = gameObject.GetComponent<Collider2D>();
        coll2d.enabled = false;
    }

    public void Play()
    {
        if (IsPlaying) return;
        IsPlaying = true;
        isskip = false;
        CoroutineCommon.Start(iplay = IPlay());
    }

    private IEnumerator IPlay()
    {
        coll2d.enabled = true;
        // 1文字ずつ表示
        for (int i = 0; i < content.Length; i++)
        {
            // 次の文字
            var newchara = content[i];
            // 現在の文字に次の文字を追加
            var builder = new StringBuilder();
            // Appends to the label's current text, so any text already in the label stays in front
            // of content.
            builder.Append(label.text);
            builder.Append(newchara);
            // テキストの更新
            label.text = builder.ToString();

            if (newchara.ToString() != "\n") yield return CoroutineCommon.Wait(delaychars); // normal
            else yield return CoroutineCommon.Wait(delaynewline); // line feed  

            // Checked after each wait, so a skip during a wait stops any more characters from
            // being added.
            if (isskip) yield break;
        }


        if (!isskip)
        {
            yield return CoroutineCommon.Wait(delaylast);
            IsPlaying = false;
            isskip = true;
        }
    }

    public IEnumerator IFadeout(float fadetime)
    {
        // Real time is used, so the fade runs the same whatever the time scale is.
        float starttime = Time.realtimeSinceStartup;
        float diff = Time.realtimeSinceStartup - starttime;
        float interval = fadetime;

        while (diff <= interval)
        {
            // 経過時間から現在のalpha値を算出
            // ※フェードがなめらかになるよう Mathf.Lerp()を活用
            float alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);
            label.SetColor(alpha);
            yield return null;
            diff = Time.realtimeSinceStartup - starttime;
        }
        label.SetColor(0.0f);
    }

    void OnClick()
    {
        if (isskip)
        {
            coll2d.enabled = false;
            label.text = string.Empty;
            unityevent.Invoke();
            return;
        }

        if (!IsPlaying) return;
        CoroutineCommon.Stop(iplay);
        isskip = true;
        label.text = content;
        IsPlaying = false;
    }
}
