/*
 * Forwards the Start, Mail and Policy button calls to matching events, doing nothing when no
 * handler is subscribed.
 */
using UnityEngine;
using System;

public class UIHome : MonoBehaviour
{
	public event Action OnStartEvent;
	public event Action OnMailEvent;
	public event Action OnPolicyEvent;

	public void OnStart(){
		if (OnStartEvent != null) {
			OnStartEvent ();
		}
	}

	public void OnMail(){
		if (OnMailEvent != null) {
			OnMailEvent ();
		}
	}

	public void OnPolicy(){
		if (OnPolicyEvent != null) {
			OnPolicyEvent ();
		}
	}
}
