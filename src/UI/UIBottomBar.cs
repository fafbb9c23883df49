/*
 * Holds the bottom bar's two arrow slots, two close buttons, joystick and back button, and lets
 * callers switch them on and off. Each ArrowObj wraps one serialized sprite and keeps at most one
 * callback, and EventExecute passes a string tag to it. Init must run before IsCollActive. Init
 * hides both close buttons and fills colls with every Collider2D under the bar, and IsCollActive
 * then enables or disables all of them in one pass. AnchorHeight reads and writes the y pixel
 * offset of the UIAnchor on the same GameObject, looking it up on first use.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace UI
{
    public class UIBottombar : GameExtention.BaseObject
    {
        [Serializable]
        public class ArrowObj
        {
            public delegate void ArrowEvent(string bgtag);
            [SerializeField]
            UIBasicSprite _arrow;
            ArrowEvent _arrow_event = null;

            #region Method
            public Transform CachedTransform => _arrow.cachedTransform;

            public bool IsActive
            {
                get => _arrow.cachedGameObject.activeSelf;
                set => _arrow.SetActive(value);
            }
            #endregion

            #region Initialize
            public void Init()
            {
            }
            #endregion

            #region Events
            public void SetEvent(ArrowEvent callback)
            {
                // A null callback is ignored, so passing null never clears an event that is
                // already set; a later non-null callback replaces the earlier one.
                if (callback != null) _arrow_event = callback;
            }

            public void EventExecute(string bgtag)
            {
                if (_arrow_event != null) _arrow_event(bgtag);
            }

            public void SetActive(bool iscolor, bool value)
            {
                _arrow.SetActive(iscolor, value);
            }
            #endregion
        }

        [Flags]
        public enum ArrowType
        {
            Left = 1 << 0,
            Right = 1 << 1,
            /// <summary>
            /// All is Left | Right (1 + 2 = 3), so both HasFlag checks in IsArrowActive pass for
            /// it.
            /// </summary>
            All = 3
        }

        [SerializeField]
        ArrowObj left;
        [SerializeField]
        ArrowObj right;
        [SerializeField]
        ButtonObj upclose;
        [SerializeField]
        ButtonObj bgupclose;
        [SerializeField]
        UIJoyStick joystick;

        public UIButtonObj back;
        UIAnchor anchor = null;
        List<Collider2D> colls = new List<Collider2D>();

        public ArrowObj LeftArrow => left;
        public ArrowObj RightArrow => right;
        public ButtonObj UpClose => upclose;
        public ButtonObj BgUpClose => bgupclose;
        public UIJoyStick JoyStick => joystick;

        public float AnchorHeight
        {
            get
            {
                if (anchor == null) anchor = CacheGameObject.GetComponent<UIAnchor>();
                return anchor.pixelOffset.y;
            }
            set
            {
                if (anchor == null) anchor = CacheGameObject.GetComponent<UIAnchor>();
                var newval = anchor.pixelOffset;
                newval.y = value;
                anchor.pixelOffset = newval;
                // runOnlyOnce is turned off only around this AnchorUpdate call so the new offset
                // is applied now, and it is set to true afterwards whatever it was before.
                anchor.runOnlyOnce = false;
                anchor.AnchorUpdate();
                anchor.runOnlyOnce = true;
            }
        }

        public void Init()
        {
            UpClose.SetActive(false);
            bgupclose.SetActive(false);

            var childs = CacheTransform.GetAllChildren<Collider2D>();
            // Colliders are appended, not replaced, so calling Init a second time adds each
            // collider to the list again.
            childs.ForEach(child => colls.Add(child));
        }

        public void IsArrowActive(ArrowType type, bool isactive)
        {
            // Both arrows always get false as the first SetActive argument; only the second
            // follows isactive.
            if (type.HasFlag(ArrowType.Left)) left.SetActive(false, isactive);
            if (type.HasFlag(ArrowType.Right)) right.SetActive(false, isactive);
        }

        public void IsCollActive(bool isactive)
        {
            for (int i = 0; i < colls.Count; i++) colls[i].enabled = isactive;
        }
    }
}
