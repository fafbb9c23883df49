/*
 * Runs the same stage select flow with pre-placed UGUI buttons. Start picks the scene: the bell
 * and "semi" music until "stage8_clear" is 1, and after that it hides the bell, shows bg2 and
 * plays "semi_end". Init turns on each button whose stage is released or cleared and hooks it to
 * OnStage, which loads a scene through the same fade lock handshake as the NGUI version.
 */
namespace UI.StageSelect {
    using UnityEngine;
    using System.Collections;
    using System;

    [Serializable]
    public class UIStageLevelUGUIList : Malee.ReorderableArray<UIStageLevelUGUI> { }
    public class UIStageSelectUGUI : MonoBehaviour {
        bool istap;
        [SerializeField, Malee.Reorderable] UIStageLevelUGUIList buttons;
        [SerializeField] GameObject bell;
        [SerializeField] GameObject bg2;
        void Awake() {
            if (!PlayerPrefs.HasKey("stage1_release")) {
                PlayerPrefs.SetInt("stage1_release", 1);
            }
        }

        IEnumerator Start() {
            // GetInt without a default returns 0 for a missing key, so a new save takes the bell
            // branch.
            if (PlayerPrefs.GetInt("stage8_clear") != 1) {
                AudioController.Play("bell");
                AudioController.PlayMusic("semi");
            } else {
                bell.SetActive(false);
                bg2.SetActive(true);
                AudioController.PlayMusic("semi_end");
            }

            if (!CameraFade.IsActive) {
                CameraFade.SetCameraActive(true);
            }
            yield return StartCoroutine(Init());
            if (!CameraFade.IsFadeLock) {
                yield return CameraFade.Start(CameraFade.Mode.Out, 0.5f);
            } else {
                CameraFade.IsFadeLock = false;
            }
            if (Singleton<AdInterstitial>.Instance != null && UnityEngine.Random.Range(0, 100) < Act.ActData.GetInt("stselect_showrate")) {
                Singleton<AdInterstitial>.Instance.StageSelectAdShow();
            }
        }

        IEnumerator Init() {
            for (int i = 0; i < buttons.Count; i++) {
                string releasetag = PublicMethod.StringBuild("stage", (i + 1), "_release");
                string cleartag = PublicMethod.StringBuild("stage", (i + 1), "_clear");
                bool isrelease = (PlayerPrefs.GetInt(releasetag, 0) == 1);
                bool isclear = (PlayerPrefs.GetInt(cleartag, 0) == 1);
                // Button i uses the keys of stage i + 1; e.g. i = 0 reads "stage1_release", which
                // Awake guarantees, so the first button is on.
                buttons[i].IsActive = isrelease || isclear;
                buttons[i].OnLevelClick += OnStage;
            }
            yield return null;
        }

        public void OnStage(int index) {
            if (CameraFade.IsActive || istap) return;
            string scenename = PublicMethod.StringBuild("Stage", index.ToString("d2"));
            scenename = SceneMerge.IsStage(scenename) ? scenename : "Home";

            StartCoroutine(IOnButton(scenename));
        }

        public void OnHome() {
            if (CameraFade.IsActive || istap) return;
            StartCoroutine(IOnButton("Home"));
        }

        IEnumerator IOnButton(string scenename) {
            AudioController.StopMusic(0.5f);
            istap = true;
            // Home plays "btn" and a stage plays "bell".
            var audio = AudioController.Play(scenename == "Home" ? "btn" : "bell");
            // The wait is one second shorter than the clip, e.g. a 3 s clip waits 2 s before the
            // fade starts.
            yield return CoroutineCommon.Wait(audio != null ? audio.clipLength -1 : 0.5f);
            CameraFade.IsFadeLock = true;
            yield return CameraFade.Trans(1, scenename);
        }
    }
}
