// Stand-in for nend's NendAdBanner component (NendUnityPlugin.AD): holds its key and spot, reports its load on its
// first frame through AdLoaded/AdReceived, and keeps and prints whether it is shown.
using System;
using NendUnityPlugin.Common;
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public class NendAdBanner : MonoBehaviour
	{
		public string apiKey;
		public int spotID;

		public bool IsShown { get; private set; }

		public event EventHandler AdLoaded;
		public event EventHandler AdReceived;
		public event EventHandler<NendAdErrorEventArgs> AdFailedToReceive;
		public event EventHandler AdClicked;
		public event EventHandler AdBacked;

		void Start()
		{
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
			if (AdReceived != null) AdReceived(this, EventArgs.Empty);
		}

		public void Show()
		{
			if (IsShown) return;
			IsShown = true;
			Debug.Log("[ad] nend banner " + name + " (spot " + spotID + ") show");
		}

		public void Hide()
		{
			if (!IsShown) return;
			IsShown = false;
			Debug.Log("[ad] nend banner " + name + " (spot " + spotID + ") hide");
		}
	}
}
