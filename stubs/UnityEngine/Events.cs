// Stand-in for UnityEngine.Events: UnityEvent and UnityAction. Listeners added in code are called; the inspector's persistent
// calls are the host's part (it calls the target method itself).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
	}
}
