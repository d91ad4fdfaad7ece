using System;
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.communication {
	/// <summary>
	/// The network layer's hold on the frame loop: a hidden object whose Update runs each registered
	/// ticker once a frame.
	/// </summary>
	public class NetLoop : MonoBehaviour {
		private static readonly List<Action> tickers = new List<Action>();
		private static NetLoop instance;

		public static void AddTicker(Action tick) {
			if (instance == null) {
				GameObject go = new GameObject("NetLoop");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<NetLoop>();
			}
			tickers.Add(tick);
		}

		void Update() {
			foreach (Action tick in tickers.ToArray()) {
				try {
					tick();
				}
				catch (Exception e) {
					Debug.LogError(string.Format("NetLoop: {0}", e));
				}
			}
		}
	}
}
