/*
 * Builds the NGUI stage select list and handles taps on it. Awake makes sure stage 1 is unlocked.
 * Start plays the music, turns on the fade camera and runs Init, which fills one entry per label
 * from the PlayerPrefs keys "stageN_release" and "stageN_clear". It then fades in unless the last
 * transition left a fade lock, and may show an ad. A tap goes through IOnButton, which blocks
 * further taps, sets the fade lock and switches scene.
 */
namespace UI.StageSelect {
    using UnityEngine;
    using System.Collections;

    public class UIStageSelect : MonoBehaviour {
        bool istap;
        [SerializeField] UIStageLevel baselevel;
        [SerializeField, Malee.Reorderable] StageExtension.StringList labels;
        void Awake() {
            // The key is written only when it is absent, so a saved value is never overwritten.
            if (!PlayerPrefs.HasKey("stage1_release")) {
                PlayerPrefs.SetInt("stage1_release", 1);
            }
        }

        IEnumerator Start() {
            AudioController.PlayMusic("op_end");
            if (!CameraFade.IsActive) {
                CameraFade.SetCameraActive(true);
            }
            yield return StartCoroutine(Init());
            // IOnButton sets IsFadeLock before a transition; if it is still set here, the fade-out
            // is skipped and the lock is cleared.
            if (!CameraFade.IsFadeLock) {
                yield return CameraFade.Start(CameraFade.Mode.Out, 0.5f);
            } else {
                CameraFade.IsFadeLock = false;
            }
            // Range(0, 100) gives 0–99, so a rate of 30 shows the ad on about 30% of visits; 0
            // never shows it.
            if (Singleton<AdInterstitial>.Instance != null && Random.Range(0, 100) < Act.ActData.GetInt("stselect_showrate")) {
                Singleton<AdInterstitial>.Instance.StageSelectAdShow();
            }
        }

        IEnumerator Init() {
            Color fontcolor = Color.white;
            ColorUtility.TryParseHtmlString("#4C2D1E", out fontcolor);

            var grid = baselevel.Parent.GetComponent<UIGrid>();

            for (int i = 0; i < labels.Length; i++) {

                //最初の一つめはプレハブから複製しないでベースのやつを使用する
                UIStageLevel newlevel = null;
                // The first entry reuses the base object and later ones are clones parented under
                // it.
                if (i == 0) {
                    newlevel = baselevel.GetComponent<UIStageLevel>();
                } else {
                    newlevel = NGUITools.AddChild(baselevel.Parent, baselevel.gameObject).GetComponent<UIStageLevel>();
                }

                // Index is 1-based to match the PlayerPrefs keys and scene names.
                newlevel.Index = i + 1;
                newlevel.OnButtonClick += OnButtonTap;

                string releasetag = PublicMethod.StringBuild("stage", (i + 1), "_release");
                bool isrelease = (PlayerPrefs.GetInt(releasetag, 0) == 1);

                newlevel.SetRelease(isrelease, labels[i]);

                if (newlevel.IsRelease) {
                    newlevel.Selection = labels[i];
                    string cleartag = PublicMethod.StringBuild("stage", (i + 1), "_clear");
                    bool isclear = (PlayerPrefs.GetInt(cleartag, 0) == 1);
                    newlevel.IsClear = isclear;
                } else {
                    newlevel.IsClear = false;
                }
                grid.AddChild(newlevel.Cache);
                yield return null;
            }

            if (grid != null) {
                grid.Reposition();
            }
            yield return null;
        }

        public void OnStage(int index) {
        }

        public void OnHome() {
            if (CameraFade.IsActive || istap) return;
            StartCoroutine(IOnButton("Home"));
        }

        public void OnButtonTap(int value) {
            if (CameraFade.IsActive || istap) return;

            // "d2" pads to two digits, so 3 gives "Stage03"; a name SceneMerge does not know falls
            // back to "Home".
            string scenename = PublicMethod.StringBuild("Stage", value.ToString("d2"));
            scenename = SceneMerge.IsStage(scenename) ? scenename : "Home";

            StartCoroutine(IOnButton(scenename));
        }

        IEnumerator IOnButton(string scenename) {
            AudioController.StopMusic(0.5f);
            // istap is not reset here, so after one tap every later tap is ignored.
            istap = true;
            var audio = AudioController.Play("btn_move");
            yield return CoroutineCommon.Wait(audio != null ? audio.clipLength : 0.5f);
            CameraFade.IsFadeLock = true;
            yield return CameraFade.Trans(1, scenename);
        }
    }
}
