// Stand-in for the audio toolkit's AudioObject: one playing sound; knows its id and clip length, counts as playing until
// the length has passed (music: until stopped); setting the volume prints it.
using UnityEngine;

public class AudioObject
{
	public readonly string audioID;
	readonly bool ismusic;
	readonly float starttime;
	bool stopped;
	float mVolume = 1f;
	internal bool paused;

	internal AudioObject(string id, float length, bool music)
	{
		audioID = id;
		clipLength = length;
		ismusic = music;
		starttime = Time.time;
	}

	public float clipLength { get; private set; }

	public float volume
	{
		get { return mVolume; }
		set { mVolume = value; Debug.Log((ismusic ? "[music] volume " : "[audio] volume " + audioID + " ") + value); }
	}

	public bool IsPlaying()
	{
		return !stopped && (ismusic || Time.time < starttime + clipLength);
	}

	public void Stop(float fadeOutLength)
	{
		if (!IsPlaying()) return;
		stopped = true;
		Debug.Log((ismusic ? "[music] stop " : "[audio] stop ") + audioID);
	}

	internal void Silence() { stopped = true; }
}
