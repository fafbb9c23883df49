// Tests of the engine stand-in's runtime rules: message order, coroutine waits, scene changes, 2D physics queries.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	public class EngineRuntimeTests
	{
		public class Recorder : MonoBehaviour
		{
			public static readonly List<string> Log = new List<string>();
			public string id = "r";
			void Awake() { Log.Add(id + ".Awake"); }
			void OnEnable() { Log.Add(id + ".OnEnable"); }
			void Start() { Log.Add(id + ".Start"); }
			void Update() { Log.Add(id + ".Update"); }
			void LateUpdate() { Log.Add(id + ".LateUpdate"); }
			void OnDisable() { Log.Add(id + ".OnDisable"); }
			void OnDestroy() { Log.Add(id + ".OnDestroy"); }
		}

		public class Waiter : MonoBehaviour
		{
			public bool hold = true;
			public readonly List<string> steps = new List<string>();
			IEnumerator Start()
			{
				yield return new WaitForSeconds(1f);
				steps.Add("seconds@" + Time.frameCount);
				yield return new WaitWhile(() => hold);
				steps.Add("while@" + Time.frameCount);
				yield return Nested();
				steps.Add("nested@" + Time.frameCount);
				yield return StartCoroutine(Nested());
				steps.Add("coroutine@" + Time.frameCount);
			}
			IEnumerator Nested()
			{
				yield return null;
				yield return null;
			}
		}

		[Fact]
		public void MessagesRunInEngineOrder()
		{
			EngineLoop.Reset();
			Recorder.Log.Clear();
			var go = new GameObject("a");
			go.AddComponent<Recorder>();
			Assert.Equal(new[] { "r.Awake", "r.OnEnable" }, Recorder.Log);
			EngineLoop.Frame();
			Assert.Equal(new[] { "r.Awake", "r.OnEnable", "r.Start", "r.Update", "r.LateUpdate" }, Recorder.Log);
			Recorder.Log.Clear();
			go.SetActive(false);
			EngineLoop.Frame();
			go.SetActive(true);
			Assert.Equal(new[] { "r.OnDisable", "r.OnEnable" }, Recorder.Log);
			Recorder.Log.Clear();
			Object.Destroy(go);
			Assert.True(go != null);
			EngineLoop.Frame();
			Assert.Equal(new[] { "r.Update", "r.LateUpdate", "r.OnDisable", "r.OnDestroy" }, Recorder.Log);
			Assert.True(go == null);
		}

		[Fact]
		public void InactiveObjectAwakesOnFirstActivation()
		{
			EngineLoop.Reset();
			Recorder.Log.Clear();
			var parent = new GameObject("p");
			parent.SetActive(false);
			var child = new GameObject("c");
			child.transform.SetParent(parent.transform);
			child.AddComponent<Recorder>();
			Assert.Empty(Recorder.Log);
			Assert.Single(parent.GetComponentsInChildren<Recorder>(true));
			Assert.Empty(parent.GetComponentsInChildren<Recorder>());
			parent.SetActive(true);
			Assert.Equal(new[] { "r.Awake", "r.OnEnable" }, Recorder.Log);
		}

		[Fact]
		public void CoroutinesWaitForSecondsWhileAndNested()
		{
			EngineLoop.Reset();
			var w = new GameObject("w").AddComponent<Waiter>();
			EngineLoop.Run(0.9f);
			Assert.Empty(w.steps);
			EngineLoop.Run(0.2f);
			Assert.Equal(new[] { "seconds@31" }, w.steps);
			EngineLoop.Run(1f);
			Assert.Single(w.steps);
			w.hold = false;
			EngineLoop.Frame();
			EngineLoop.Run(0.2f);
			Assert.Equal(new[] { "seconds@31", "while@64", "nested@66", "coroutine@68" }, w.steps);
		}

		[Fact]
		public void CoroutinesStopWhenObjectIsDeactivated()
		{
			EngineLoop.Reset();
			var w = new GameObject("w").AddComponent<Waiter>();
			EngineLoop.Frame();
			w.gameObject.SetActive(false);
			w.gameObject.SetActive(true);
			EngineLoop.Run(2f);
			Assert.Empty(w.steps);
		}

		[Fact]
		public void SceneChangeKeepsDontDestroyOnLoadObjects()
		{
			EngineLoop.Reset();
			Recorder.Log.Clear();
			SceneManager.Register("EngineTestA", () => new GameObject("inA").AddComponent<Recorder>().id = "a");
			SceneManager.Register("EngineTestB", () => new GameObject("inB").AddComponent<Recorder>().id = "b");
			var kept = new GameObject("kept");
			Object.DontDestroyOnLoad(kept);
			SceneManager.LoadScene("EngineTestA");
			EngineLoop.Frame();
			var inA = GameObject.Find("inA");
			Assert.NotNull(inA);
			Assert.Equal(new[] { "a.Awake", "a.OnEnable" }, Recorder.Log);
			Assert.Equal("EngineTestA", SceneManager.GetActiveScene().name);
			SceneManager.LoadScene("EngineTestB");
			EngineLoop.Frame();
			Assert.True(inA == null);
			Assert.Null(GameObject.Find("inA"));
			Assert.NotNull(GameObject.Find("inB"));
			Assert.True(kept != null);
			Assert.Contains("a.OnDestroy", Recorder.Log);
			Assert.Equal(new[] { "inB" }, System.Array.ConvertAll(SceneManager.GetActiveScene().GetRootGameObjects(), g => g.name));
		}

		[Fact]
		public void OverlapPointIgnoresInactiveAndDisabledColliders()
		{
			EngineLoop.Reset();
			var far = new GameObject("far");
			far.transform.position = new Vector3(0, 0, 5);
			far.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
			var near = new GameObject("near");
			near.transform.position = new Vector3(0, 0, 1);
			var box = near.AddComponent<BoxCollider2D>();
			var p = new Vector2(0.3f, 0.3f);
			Assert.Equal("near", Physics2D.OverlapPoint(p).name);
			box.enabled = false;
			Assert.Equal("far", Physics2D.OverlapPoint(p).name);
			box.enabled = true;
			near.SetActive(false);
			Assert.Equal("far", Physics2D.OverlapPoint(p).name);
			far.SetActive(false);
			Assert.Null(Physics2D.OverlapPoint(p));
			far.SetActive(true);
			var hit = Physics2D.Raycast(p, -Vector2.up, float.PositiveInfinity);
			Assert.Equal("far", hit.collider.name);
			Assert.Equal(0f, hit.distance);
		}
	}
}
