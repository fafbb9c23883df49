/*
 * Awake finds the UI camera, toolbar, menu and stage-clear panel among the object's children. Init
 * then calls Init on every IUIObject below it, inactive ones included, and connects the toolbar
 * arrows, the close button and the menu buttons to the game manager and the stage-clear handlers.
 */
using System.Linq;
using UnityEngine;

namespace UI
{
    public class UIManager : MonoBehaviour
    {
        [SerializeField]
        Transform upobj_parent;

        public Transform GetUpobjParent => upobj_parent;
        public UICamera GetUICamera { get; private set; }
        public UIToolBar ToolBar { get; private set; }
        public UIMenu GetMenu { get; private set; }
        public UIStageClear GetStageClear { get; private set; }

        [SerializeField]
        bool isfps = false;
        void Awake()
        {
            // Each lookup runs only while its property is still null; if no such child exists, the
            // property stays null.
            if (GetUICamera == null) GetUICamera = transform.GetComponentInChildren<UICamera>();
            if (ToolBar == null) ToolBar = transform.GetComponentInChildren<UIToolBar>();
            if (GetMenu == null) GetMenu = transform.GetComponentInChildren<UIMenu>();
            if (GetStageClear == null) GetStageClear = transform.GetComponentInChildren<UIStageClear>();
        }

        public void Init(BaseGameManager manager)
        {
            // UI Initialize
            var uilist = transform.GetComponentsInChildren<IUIObject>(true).ToList();
            uilist.ForEach(item => item.Init(manager));
            SetEvent(manager);
        }

        void SetEvent(BaseGameManager manager)
        {
            if (ToolBar != null)
            {
                // Arrow events take a string tag, so the manager's move methods are passed in
                // directly as ArrowEvent delegates.
                ToolBar.Bottombar.LeftArrow.SetEvent(manager.StageLeftMove);
                ToolBar.Bottombar.RightArrow.SetEvent(manager.StageRightMove);
                ToolBar.Bottombar.UpClose.SetEvent(() => manager.UpScreenClose());
                ToolBar.Topbar.Select.SetEvent(GetStageClear.OnSelect);
            }

            if (GetMenu != null)
            {
                GetMenu.SetHomeEvent(GetStageClear.OnHome);
                GetMenu.SetSelectEvent(GetStageClear.OnSelect);
                GetMenu.SetBackEvent(() =>
                {
                });
                GetMenu.SetMailEvent(GetStageClear.OnMail);
            }
        }
    }
}
