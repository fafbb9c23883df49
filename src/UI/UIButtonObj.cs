/*
 * Wraps one sprite button: it exposes the sprite's color, switches its Collider2D and raises
 * OnEvent when EventExecute is called. Setting IsGrayScale to true disables the collider and calls
 * SetActive on the sprite with iscolor true and value false; setting it to false reverses both.
 */
using UnityEngine;
using System;

namespace UI
{
    public class UIButtonObj : BodyBase
    {
        [SerializeField]
        UIBasicSprite button;

        Collider2D coll2d;
        public event Action OnEvent;

        bool isgrayscale = false;

        #region Initialize
        void OnDestroy()
        {
            // Subscribers are dropped only when body, which comes from BodyBase, is not null.
            if (body == null) return;
            OnEvent = null;
        }
        #endregion

        #region Method
        public bool IsGrayScale
        {
            get => isgrayscale;
            set
            {
                isgrayscale = value;
                IsColl2D = !isgrayscale;
                button.SetActive(iscolor: true, value: !isgrayscale);
            }
        }

        public bool IsColl2D
        {
            get
            {
                // The collider is looked up on the sprite the first time it is needed; if there is
                // none, IsColl2D reads false and writes do nothing.
                if (coll2d == null) coll2d = button.GetComponent<Collider2D>();
                return (coll2d != null) ? coll2d.enabled : false;
            }
            set
            {
                if (coll2d == null) coll2d = button.GetComponent<Collider2D>();
                if (coll2d != null) coll2d.enabled = value;
            }
        }

        public Color color
        {
            get => button.color;
            set => button.color = value;
        }
        #endregion

        #region Event
        public void EventExecute()
        {
            if (OnEvent != null) OnEvent();
        }
        #endregion
    }
}
