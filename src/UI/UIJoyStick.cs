/*
 * Turns a press on a background sprite into a 2D axis. JoyStickDown starts tracking. While
 * tracking, and only after Init, each Update moves the knob to the pointer, clamps it to a circle
 * of maxradius around the local origin and divides by maxradius, so the axis length never exceeds
 * 1. The result is passed to JoyStickEvent. JoyStickUp and OnDisable both recentre the knob and
 * zero Axis, but only JoyStickUp raises the event.
 */
using UnityEngine;

namespace UI {
    public class UIJoyStick : GameExtention.BaseObject
    {
        public delegate void JoyStickEventDelegate(Vector2 axis);

        [SerializeField]
        UIBasicSprite joystick;
        [SerializeField]
        UIBasicSprite bgsprite;

        Camera ui_camera = null;

        [SerializeField, MyRange(0f, 1f)]
        float MAX_RADIUS_RATE = 0.35f;
        float maxradius;

        public Vector2 Axis { get; private set; }
        public Transform JoyStickInfo => joystick.cachedTransform;
        public Transform JoyStickBgInfo => bgsprite.cachedTransform;
        public JoyStickEventDelegate JoyStickEvent { set; get; }

        void OnDisable()
        {
            istouch = false;
            Axis = Vector2.zero;
            JoyStickInfo.localPosition = Vector3.zero;
        }

        bool istouch = false;
        bool isinit = false;

        #region Initialize
        public void  Init()
        {
            Axis = Vector2.zero;
            // For example, a background 200 high with a rate of 0.35 gives a radius of 70.
            maxradius = bgsprite.height * MAX_RADIUS_RATE;
            ui_camera = UICamera.mainCamera;
            isinit = true;

            if (IsActive == true) IsActive = false;
        }
        #endregion

        void Update()
        {
            if (!istouch || !isinit) return;
            DisplayConfirmation();
            Move();
        }

        #region Events
        public void JoyStickDown()
        {
            istouch = true;
        }

        public void JoyStickUp()
        {
            istouch = false;
            JoyStickInfo.localPosition = Vector3.zero;
            Axis = Vector2.zero;
            // A zero axis is sent so listeners see the release.
            if (JoyStickEvent != null) JoyStickEvent(Axis);
        }
        #endregion

        void DisplayConfirmation()
        {

        }

        void Move()
        {
            // While the background is hidden, the knob stays where it is and no event fires.
            if (!bgsprite.cachedGameObject.activeSelf) return;

            Vector3 point = ui_camera.ScreenToWorldPoint(Input.mousePosition);
            JoyStickInfo.position = point;

            float r = Vector3.Distance(Vector3.zero, JoyStickInfo.localPosition);
            // Beyond the radius the knob is put on the circle at the same angle: a local point of
            // (140, 0) with a radius of 70 becomes (70, 0), giving an axis of (1, 0).
            if (r > maxradius)
            {
                float rad = CalcRadian(Vector3.zero, JoyStickInfo.localPosition);
                Vector3 temp_position = Vector3.zero;
                temp_position.x = maxradius * Mathf.Cos(rad);
                temp_position.y = maxradius * Mathf.Sin(rad);

                JoyStickInfo.localPosition = temp_position;
            }

            Vector3 axisvalue = JoyStickInfo.localPosition;
            axisvalue.x /= maxradius;
            axisvalue.y /= maxradius;
            Axis = axisvalue;

            if (JoyStickEvent != null) JoyStickEvent(Axis);
        }

        float CalcRadian(Vector3 from, Vector3 to)
        {
            var sub_x = to.x - from.x;
            var sub_y = to.y - from.y;
            return Mathf.Atan2(sub_y, sub_x);
        }
    } 
}
