// Stand-in for the audio toolkit's AudioController: there are no clips, so playing prints the audio id and returns an AudioObject
// of a fixed length (1 s) that counts as playing until that time has passed or it is stopped. Music plays until stopped.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : SingletonMonoBehaviour<AudioController>
{
	const float ClipLength = 1f;

	readonly List<AudioObject> playing = new List<AudioObject>();
	AudioObject music;

	public static AudioObject Play(string audioID)
	{
		Debug.Log("[audio] play " + audioID);
		var obj = new AudioObject(audioID, ClipLength, false);
		var list = Instance.playing;
		list.RemoveAll(o => !o.IsPlaying());
		list.Add(obj);
		return obj;
	}

	public static AudioObject PlayMusic(string audioID)
	{
		var self = Instance;
		if (self.music != null) self.music.Silence();
		Debug.Log("[music] " + audioID);
		self.music = new AudioObject(audioID, ClipLength, true);
		return self.music;
	}

	public static bool Stop(string audioID) { return Stop(audioID, 0f); }

	public static bool Stop(string audioID, float fadeOutLength)
	{
		bool found = false;
		foreach (var o in Instance.playing)
		{
			if (o.audioID == audioID && o.IsPlaying()) { o.Silence(); found = true; }
		}
		if (found) Debug.Log("[audio] stop " + audioID);
		return found;
	}

	public static bool IsPlaying(string audioID)
	{
		foreach (var o in Instance.playing) if (o.audioID == audioID && o.IsPlaying()) return true;
		return false;
	}

	public static bool StopMusic(float fadeOut)
	{
		var self = Instance;
		if (self.music == null || !self.music.IsPlaying()) return false;
		self.music.Stop(fadeOut);
		return true;
	}

	public static void PauseMusic()
	{
		var m = Instance.music;
		if (m == null || !m.IsPlaying()) return;
		m.paused = true;
		Debug.Log("[music] pause " + m.audioID);
	}

	public static void UnpauseMusic()
	{
		var m = Instance.music;
		if (m == null || !m.paused) return;
		m.paused = false;
		Debug.Log("[music] unpause " + m.audioID);
	}
}
