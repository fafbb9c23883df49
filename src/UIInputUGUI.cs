/*
 * Collects text from an input field and reports it when OK is pressed. ValueChanged keeps the
 * latest text, and EndEdit keeps the final text only if it is hiragana, clearing the TMP field
 * otherwise. OnOK hides the canvas and raises OnEndEdit.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIInputUGUI : MonoBehaviour
{
    [SerializeField]
    Canvas canvas;
    [SerializeField]
    InputField input;
    [SerializeField]
    TMP_InputField uiinput;

    string temp_value = null;
    string temp_endedit = null;

    public bool IsActive
    {
        get => canvas.enabled;
        set => canvas.enabled = value;
    }

    public event Action<string, string> OnEndEdit;

    public void Init()
    {
        IsActive = false;
        input.text = string.Empty;
        uiinput.text = string.Empty;
    }

    // value編集中（change）
    public void ValueChanged(string value)
    {
        temp_value = value;
    }

    // 編集終了 (OKボタンをおしてinputfieldに残ったものを判定する)
    public void EndEdit(string value)
    {
        if (value.IsHiragana())
        {
            temp_endedit = value;
        }
        else
        {
            uiinput.text = string.Empty;
        }
    }

    public void OnOK()
    {
        IsActive = false;
        // If the last changed text equals the accepted final text, the first argument is empty.
        // Both start as null, so OnOK before any edit also takes this branch.
        if (temp_value == temp_endedit)
        {
            if (OnEndEdit != null)
                OnEndEdit(string.Empty, temp_endedit);
        }
        else
        {
            if (OnEndEdit != null)
                OnEndEdit(temp_value, temp_endedit);
        }
    }
}
