// The story scenes: the opening (OP), the ending (ED) and the result with the credits (Result).
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public static partial class Scenes
	{
		static void RegisterStory()
		{
			SceneManager.Register("OP", BuildOpening);
			SceneManager.Register("ED", BuildEnding);
			SceneManager.Register("Result", BuildResult);
		}

		static void BuildOpening()
		{
			var ui = UIRig.Root();
			Build.Add<Opening>("Opening", null, ("toolbar", UIRig.ToolBar(ui)), ("textwindow", UIRig.TextWindow(ui)));
		}

		static void BuildEnding()
		{
			var ui = UIRig.Root();
			var toolbar = UIRig.ToolBar(ui);
			var window = UIRig.TextWindow(ui);
			// The buttons come in with the GUI's "show" clip; each tap is a persistent call on Ending.
			var gui = Build.Obj("GUI", ui);
			StoryButtons(gui, "Review", "Home", "Select", "Mail");
			Build.Add<Ending>("Ending", null, ("toolbar", toolbar), ("textwindow", window), ("gui", gui.AddComponent<Animator>()));
		}

		static void BuildResult()
		{
			var ui = UIRig.Root();
			var credit = FadeIn("Credit", ui, 2f);
			UIRig.Label("CreditTitle", credit.gameObject, "スタッフ");
			// The credit message types itself once the credits have faded in (the tween's finish
			// call); a tap shows it all, the next clears it and its event brings in the buttons.
			// Its shadow label copies the text as it types.
			var text = UIRig.Label("CreditText", credit.gameObject);
			text.gameObject.AddComponent<BoxCollider2D>();
			var typewriter = Build.Add<UILabelTypewriter>(text.gameObject, ("label", text), ("content", "Thank you for playing!"), ("unityevent", new UnityEngine.Events.UnityEvent()));
			EventDelegate.Add(credit.onFinished, typewriter.Play);
			var shadow = UIRig.Label("CreditTextShadow", credit.gameObject);
			Build.Add<UILabelCopy>(shadow.gameObject, ("label", shadow), ("copybase", text), ("runonce", false));
			// The review prompt: Review / NotReview (Result.OnReview, Result.OnNotReview).
			var review = Build.Obj("ReviewPrompt", ui);
			UIRig.Label("ReviewText", review, "レビューをお願いします");
			StoryButtons(review, "Review", "NotReview");
			var gui = FadeIn("GUI", ui, 0.5f);
			StoryButtons(gui.gameObject, "Home", "Select", "Mail");
			var result = Build.Add<Result>("Result", null, ("credit", credit), ("review", review), ("gui", gui));
			((UnityEngine.Events.UnityEvent)Build.Get(typewriter, "unityevent")).AddListener(result.OnNotReview);
		}

		/// <summary>A panel held transparent until its tween is played forward.</summary>
		static TweenAlpha FadeIn(string name, GameObject parent, float duration)
		{
			var go = Build.Obj(name, parent);
			go.AddComponent<UIPanel>().alpha = 0f;
			var tween = Build.Add<TweenAlpha>(go, ("from", 0f), ("to", 1f), ("duration", duration));
			tween.enabled = false;
			return tween;
		}

		static void StoryButtons(GameObject parent, params string[] names)
		{
			foreach (var name in names) {
				var button = UIRig.Widget<UISprite>(name, parent, true, "btn_" + name.ToLowerInvariant());
				button.gameObject.AddComponent<BoxCollider2D>();
			}
		}
	}
}
