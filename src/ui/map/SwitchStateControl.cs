using dalbelix.data;
using dalbelix.components;
using dalbelix.controllers;

namespace dalbelix.ui.map {

	/// <summary>
	/// Fade overlay for switching between city and map. The run state is idle (isProcessing false,
	/// isDone false), running (true, false) or finished (true, true). Fade callbacks do nothing
	/// unless running.
	/// </summary>
	internal class SwitchStateControl : Control {

		private TweenAlpha _tweenAlpha;
		private TweenAlpha tweenAlpha {
			get {
				if (null == _tweenAlpha) {
					_tweenAlpha = this.gameObject.GetComponent<TweenAlpha>();
				}
				return _tweenAlpha;
			}
		}

		private GameMode _mode;
		private bool isProcessing; // if we are doing something now
		private bool isDone; // if we should've have already done
		private Control controlToShow;

		private bool fadingIn;
		private bool fadingOut;
		private bool fadeOutAfterFadeIn;

		#region Constructor and Override Methods

		public SwitchStateControl() {
		}

		public bool Animating {
			get {
				return isProcessing && !isDone;
			}
		}

		public bool FadingIn {
			get {
				return Animating && fadingIn;
			}
		}
		public override ControlType getType() {
			return ControlType.Notification;
		}

		#endregion

		public void SwitchMode(GameMode mode) {
			// A mode change in mid-run only swaps the mode and refreshes the label text. The
			// running fade carries on.
			if (isProcessing && !isDone && _mode!= mode) {
				// a cheat to skip the current mode change
				_mode = mode;
				SetControlChanged();
			} else {
				_mode = mode;
			}
			// set to show from hide or set to hide from show
			fadeOutAfterFadeIn = !(_mode == GameMode.Map);
            // Any mode other than Map was marked above to fade in and then out by itself. Map
            // stays shown until Notify or HideControl.
            ShowControl ();

			// if not require to start a fade out, e.g. during a show action
			if (fadeOutAfterFadeIn && !fadingIn && !fadingOut) {
				// Reached when a run is already fully shown, so ShowControl did not restart it and
				// no fade is pending.
				FadeOutStart();
			}
		}

		public void SetControlToShow(Control control) {
			controlToShow = control;
		}

		public override void ShowControl() {
			// A new run starts only from idle or finished. Calls during a run are ignored.
			if ((!isProcessing && !isDone)
				||(isProcessing && isDone)) {
				LensControl lc = Controls.get<LensControl>();
				lc.HideWithoutZoom();
				isProcessing = true;
				isDone = false;
				ControlManager.HideViewport();
				base.ShowControl();

				// fade in first
				FadeInStart();
			} else {
				// do nothing
			}
		}

		public override void HideControl() {
			if (isProcessing && !isDone && !fadingOut) {
				FadeOutStart();
			}
		}

#region Private Methods

		/// <summary>
		/// Gets the notification label's text.
		/// </summary>
		/// <returns>The info label text.</returns>
		/// <param name="mLabel">M label.</param>
		protected string getNotificationLabelText(ManagedLabel mLabel) {
			return Localization.Get(_mode == GameMode.City ? "GO_TO_CITY" : "GO_TO_MAP");
		}

		private void FadeInStart() {
			if (!isProcessing || isDone) {
				return;
			}
			// One tween serves both directions. Clearing the callback stops the opposite
			// direction's finish handler from firing.
			if (fadingOut) {
				fadingOut = false;
				tweenAlpha.ClearOnFinished();
			}
			if (!fadingIn) {
				fadingIn = true;
				tweenAlpha.SetOnFinished(FadeInFinish);
				tweenAlpha.PlayForward();
			}
		}

		private void FadeInFinish() {
			if (!isProcessing || isDone) {
				return;
			}
			if (fadingIn) {
				fadingIn = false;
				tweenAlpha.ClearOnFinished();
				if (fadeOutAfterFadeIn) {
					fadeOutAfterFadeIn = false;
					FadeOutStart();
				}
			}
		}

		private void FadeOutStart() {
			if (!isProcessing || isDone) {
				return;
			}
			// check is fading in
			if (fadingIn) {
				fadingIn = false;
				tweenAlpha.ClearOnFinished();
			}
			if (!fadingOut) {
				fadingOut = true;
				tweenAlpha.SetOnFinished(FadeOutFinish);
				tweenAlpha.PlayReverse();
			}
		}

		private void FadeOutFinish() {
			if (!isProcessing || isDone) {
				return;
			}
			if (fadingOut) {
				fadingOut = false;
				tweenAlpha.ClearOnFinished();
				// The run is marked done before the queued control is shown. That control is shown
				// once and then cleared.
				isDone = true;
				ControlManager.ShowViewport();
				base.HideControl();

				if (controlToShow != null) {
					controlToShow.ShowControl();
					controlToShow = null;
				}
			}
		}

		#endregion

		public void Notify() {
			if (!isProcessing || isDone) {
				return;
			}

			if (!fadeOutAfterFadeIn) {
				// Normally the widget is showing and will react to certain messages,
				// but for some reason the upper layer asks to hide through the Notify.
				// In this case, we will decide how to hide
				if (fadingIn) {
					// call a fade out after the fade in finishes
					fadeOutAfterFadeIn = true;
				} else if (!fadingOut) {
					FadeOutStart(); // only if it's not fading out			
				}
			}
		}
	}

}
