// Stand-in for nend's NendAdErrorEventArgs (NendUnityPlugin.Common): the failure text of a banner load.
using System;

namespace NendUnityPlugin.Common
{
	public class NendAdErrorEventArgs : EventArgs
	{
		public string Message { get; set; }
	}
}
