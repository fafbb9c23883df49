/*
 * Holds the stage button images and a click callback. Setting IsActive greys out every image or
 * restores it to white, while OnLevel forwards a tapped index to OnLevelClick.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIStageLevelUGUI : MonoBehaviour
{
    [Serializable]	public class ImageList : Malee.ReorderableArray<Image>{}

    public Action<int> OnLevelClick;

    [SerializeField, Malee.Reorderable] ImageList buttons; 
    private bool isactive;
    public bool IsActive
    {
        get
        {
            return isactive;
        }
        set
        {
            isactive = value;
            for (int i = 0; i < buttons.Count; i++)
            {
                // Only images with a Button component stop taking raycasts when inactive; the
                // others are just tinted.
                if (buttons[i].GetComponent<Button>() != null)
                { 	// 非アクティブ時はタップを受け付けない
                    buttons[i].raycastTarget = isactive;
                }
                buttons[i].color = isactive ? Color.white : Color.gray;
            }
        }
    }

    public void OnLevel(int index)
    {
        if (OnLevelClick != null)
        {
            OnLevelClick(index);
        }
    }
}
