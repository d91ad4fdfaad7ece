// Replacement for the NGUI kit (outside code that is not served): EventDelegate, a call kept in the lists a
// widget fires (a toggle's onChange, a tween's onFinished, a bar's onChange). It is either a callback
// given by code, or a method named on a target script with its arguments, which is saved with the object
// (as a prefab holds it) so that a copy calls the same method on the copy.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate {
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] UnityEngine.Object[] mParameters;
	[NonSerialized] Callback mCallback;

	public EventDelegate(Callback call) {
		mCallback = call;
	}

	/// <summary>Calls target's method of that name (whatever its access) with the given arguments.</summary>
	public EventDelegate(MonoBehaviour target, string methodName, params UnityEngine.Object[] parameters) {
		mTarget = target;
		mMethodName = methodName;
		mParameters = parameters;
	}

	public void Execute() {
		if (mCallback != null) {
			mCallback();
			return;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) {
			return;
		}
		int count = mParameters != null ? mParameters.Length : 0;
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType) {
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (m.Name == mMethodName && m.GetParameters().Length == count) {
					m.Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, count > 0 ? (object[])mParameters : null, null);
					return;
				}
			}
		}
		Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName);
	}

	bool sameAs(EventDelegate other) {
		if (mCallback != null || other.mCallback != null) {
			return mCallback == other.mCallback;
		}
		return mTarget == other.mTarget && mMethodName == other.mMethodName;
	}

	/// <summary>
	/// Runs every delegate of the list. A callback may change the list while it runs (clear it, set
	/// another one): the delegates that were in it when the call began are the ones run.
	/// </summary>
	public static void Execute(List<EventDelegate> list) {
		if (list == null) {
			return;
		}
		foreach (EventDelegate del in list.ToArray()) {
			if (del != null) {
				del.Execute();
			}
		}
	}

	/// <summary>The list holds only this callback afterwards.</summary>
	public static EventDelegate Set(List<EventDelegate> list, Callback callback) {
		list.Clear();
		return Add(list, new EventDelegate(callback));
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) {
		return Add(list, new EventDelegate(callback));
	}

	/// <summary>Adds the delegate unless the list already holds the same call.</summary>
	public static EventDelegate Add(List<EventDelegate> list, EventDelegate del) {
		foreach (EventDelegate held in list) {
			if (held.sameAs(del)) {
				return held;
			}
		}
		list.Add(del);
		return del;
	}
}
