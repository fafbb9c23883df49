using UI;
using UI.TextWindowExtention.Chara;
using UnityEngine;
using UI.TextWindowExtention.Option;

/// <summary>
/// Holds two labels for character and no-character mode; the no-character label doubles as the
/// narration label.
/// </summary>
public class UIWindowLabelChange : MonoBehaviour
{
    [SerializeField]
    UITextWindowLabel label_chara;
    [SerializeField]
    UITextWindowLabel label_nonechara;

    /// <summary>
    /// Reading this moves text from the other label, while that one is still shown, into the
    /// active label and hides the other one, so a mode switch keeps the current line.
    /// </summary>
    public UI.UITextWindowLabel Label
    {
        get
        {
            if(CharaSwitch.IsChara)
            {
                if(label_nonechara.IsActive)
                {
                    label_chara.Label = label_nonechara.Label;
                    label_nonechara.Label = string.Empty;
                }

                label_nonechara.IsActive = false;
                return label_chara;
            }
            else
            {
                if(label_chara.IsActive)
                {
                    label_nonechara.Label = label_chara.Label;
                    label_chara.Label = string.Empty;
                }

                label_chara.IsActive = false;
                return label_nonechara;
            }
        }
    }
    public UITextWindowLabel GetNarrationLabel
    {
        get
        {
            return label_nonechara;
        }
    }
}
