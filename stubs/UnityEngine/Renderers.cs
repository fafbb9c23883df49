// Stand-in for Unity's rendering and animation parts, which draw nothing here: Renderer/SpriteRenderer keep enabled, sprite, colour and
// sorting; Sprite and Texture2D are named blanks; TextMesh keeps its text; Animator and Animation print the state played; ParticleSystem plays for its duration.
namespace UnityEngine
{
	public class Texture2D : Object
	{
	}

	public class Sprite : Object
	{
		Sprite() { }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture?.name ?? "" };
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	// 3D text: keeps its text and colour.
	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	// Clips are art: playing a state prints "[anim] <object>: <state>"; the clip's events are the host's part.
	public class Animator : Behaviour
	{
		public void Play(string stateName) => Play(stateName, 0);
		public void Play(string stateName, int layer) => Debug.Log("[anim] " + name + ": " + stateName + (layer > 0 ? " (layer " + layer + ")" : ""));
	}

	// The legacy Animation plays its clip for a plain fixed length (clips are art, so they have no length of their own).
	public class Animation : Behaviour
	{
		const float ClipLength = 1f;
		float endTime = -1f;
		public bool isPlaying => endTime >= 0f && Time.time < endTime;
		public bool Play() { endTime = Time.time + ClipLength; Debug.Log("[anim] " + name + ": play"); return true; }
	}

	public enum ParticleSystemStopAction { None, Disable }

	// Its main module's duration, looping and stop action are inspector values: unless it loops, it stops after its duration and the
	// frame loop then carries out the stop action.
	public class ParticleSystem : Component
	{
		float duration = 5f, endTime;
		bool looping = true;
		ParticleSystemStopAction stopAction = ParticleSystemStopAction.None;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; endTime = Time.time + duration; }
		public void Stop() => isPlaying = false;
		// No particles outlive the emitter here: alive while it plays.
		public bool IsAlive() => isPlaying;

		internal void Simulate()
		{
			if (!isPlaying || looping || Time.time < endTime) return;
			isPlaying = false;
			if (stopAction == ParticleSystemStopAction.Disable) gameObject.SetActive(false);
		}
	}
}
