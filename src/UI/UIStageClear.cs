using System;
using System.Collections;
using UnityEngine;

namespace UI
{
	/// <summary>
	/// Stage clear: records the clear, fades to the clear screen and moves on as its buttons say
	/// (next stage, stage select, Home). Also the target of the menu's Home, select and mail.
	/// </summary>
	public class UIStageClear : MonoBehaviour
	{
		[SerializeField]
		GameObject body;
		[SerializeField]
		UIWidget fade;

		/// <summary>
		/// Run in turn before the clear screen shows; each handler gets the call that lets the
		/// clear go on and must make it when it is done.
		/// </summary>
		public event Func<Action, IEnumerator> OnShow;

		float fadetime = 0;
		Action fadeend = null;
		bool istap = false;

		public void FadeInit(float time, Action callback)
		{
			fadetime = time;
			fadeend = callback;
		}

		/// <summary>
		/// Fades the clear cover in over the time given to FadeInit, then runs its callback.
		/// </summary>
		public void FadeStart()
		{
			StartCoroutine(IFade());
		}

		IEnumerator IFade()
		{
			fade.SetColor(0f);
			fade.SetActive(true);
			float time = 0;
			while (time < fadetime)
			{
				yield return null;
				time += Time.deltaTime;
				fade.SetColor(Mathf.Clamp01(time / fadetime));
			}
			if (fadeend != null) fadeend();
		}

		/// <summary>
		/// Stage N cleared: stageN_clear = 1 and stage(N+1)_release = 1, read by the stage select
		/// and Home.
		/// </summary>
		public void SetData()
		{
			int stageid = SceneMerge.GetActiveSceneID();
			PlayerPrefs.SetInt(PublicMethod.StringBuild("stage", stageid, "_clear"), 1);
			PlayerPrefs.SetInt(PublicMethod.StringBuild("stage", stageid + 1, "_release"), 1);
		}

		public void EventStart()
		{
			StartCoroutine(IEventStart());
		}

		IEnumerator IEventStart()
		{
			SetData();
			if (OnShow != null)
			{
				foreach (Func<Action, IEnumerator> handler in OnShow.GetInvocationList())
				{
					bool isend = false;
					StartCoroutine(handler(() => isend = true));
					yield return new WaitUntil(() => isend);
				}
			}
			body.SetActive(true);
		}

		#region Button events
		public void OnNext()
		{
			string scenename = PublicMethod.StringBuild("Stage", (SceneMerge.GetActiveSceneID() + 1).ToString("d2"));
			OnButton(SceneMerge.IsStage(scenename) ? scenename : "Select");
		}

		public void OnSelect()
		{
			OnButton("Select");
		}

		public void OnHome()
		{
			OnButton("Home");
		}

		public void OnMail()
		{
			AudioController.Play("btn");
			string mailaddress = "bugreport@game-support.example";
			string subject = PublicMethod.StringBuild("android", " ", "1.0.4", " ", "あの夏", "：不具合報告");
			subject = PublicMethod.MyEscapeURL(subject);
			Application.OpenURL(PublicMethod.StringBuild("mailto:", mailaddress, "?subject=", subject));
		}
		#endregion

		/// <summary>
		/// Only the first tap starts a scene change, and none while a fade runs.
		/// </summary>
		void OnButton(string scenename)
		{
			if (CameraFade.IsActive || istap) return;
			istap = true;
			StartCoroutine(IOnButton(scenename));
		}

		IEnumerator IOnButton(string scenename)
		{
			AudioController.StopMusic(0.5f);
			AudioObject audio = AudioController.Play("btn");
			yield return CoroutineCommon.Wait(audio != null ? audio.clipLength : 0.5f);
			CameraFade.IsFadeLock = true;
			yield return CameraFade.Trans(0.5f, scenename);
		}
	}
}
