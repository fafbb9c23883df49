// Stand-in for NGUI's EventDelegate: a callback kept in a list (e.g. a tween's onFinished); Add/Set/Execute run such lists.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (var del in list.ToArray()) del?.mCallback?.Invoke();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		foreach (var d in list) if (d != null && d.mCallback == callback) return d;
		var del = new EventDelegate { mCallback = callback };
		list.Add(del);
		return del;
	}
}
