// Stand-in for nend's full-board ad (NendUnityPlugin.AD.FullBoard) in the form this game calls it: load() reports
// the load; show() prints, reports the show and then the dismissal.
using System;
using UnityEngine;

namespace NendUnityPlugin.AD.FullBoard
{
	public class NendAdFullBoard
	{
		public enum FullBoardAdErrorType { FailedAdRequest }

		public string apiKey;
		public int spotID;

		private Action<NendAdFullBoard> onload, onclick, ondismiss, onshow;
		private Action<NendAdFullBoard, FullBoardAdErrorType> onfail;
		private bool isloaded;

		public void setOnFinishLoadAd(Action<NendAdFullBoard> handler) { onload = handler; }
		public void setOnFailToReceiveAd(Action<NendAdFullBoard, FullBoardAdErrorType> handler) { onfail = handler; }
		public void setOnClick(Action<NendAdFullBoard> handler) { onclick = handler; }
		public void setOnDismissScreen(Action<NendAdFullBoard> handler) { ondismiss = handler; }
		public void setOnShow(Action<NendAdFullBoard> handler) { onshow = handler; }

		// Loads finish at once here, so there is no reload for the interval to space out.
		public void setLoadIntervalTimeMillis(int millis) { }

		public void load()
		{
			isloaded = true;
			Debug.Log("[ad] nend fullboard (spot " + spotID + ") load");
			if (onload != null) onload(this);
		}

		public void show()
		{
			if (!isloaded)
			{
				if (onfail != null) onfail(this, FullBoardAdErrorType.FailedAdRequest);
				return;
			}
			Debug.Log("[ad] nend fullboard (spot " + spotID + ") show");
			if (onshow != null) onshow(this);
			Debug.Log("[ad] nend fullboard (spot " + spotID + ") close");
			if (ondismiss != null) ondismiss(this);
		}
	}
}
