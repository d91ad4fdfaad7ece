/*
 * Places an arrow marker at a map object's indicator position and plays the bottom arrow's tween.
 * SetObjPos must be called before ShowControl, which skips destroyed objects and then registers
 * the control's UIPanel with ControlManager.
 */
using UnityEngine;
using dalbelix.components;
using dalbelix.animation;

namespace dalbelix.ui.indicators
{
	class SceneArrowIndicator: Control
	{
		[SerializeField]
		private GameObject goArrowBottom;

		[SerializeField]
		private GameObject goArrowTop;

		[SerializeField]
		private GameObject goArrowRight;

		[SerializeField]
		private GameObject goArrowLeft;

		private ObjectPosition obj;

		public override ControlType getType ()
		{
			return ControlType.Indicator;
		}

		public SceneArrowIndicator SetObjPos(ObjectPosition obj)
		{
			this.obj = obj;

			return this;
		}

		public override void ShowControl ()
		{
			if (obj.Destroyed)
				return;
				this.transform.localPosition = obj.getIndicatorPos ();

			goArrowBottom.SetActive (true);
			goArrowBottom.GetComponent<TweenPosition>().PlayForward();

			base.ShowControl();

			this.UpdateControl ();

			this.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth;


			//добавляем новую панелку
			ControlManager.AddPanel (this.GetComponent<UIPanel>(), false);
		}

		/// <summary>
		/// Repositions on each update; unlike ShowControl, it does not check obj.Destroyed.
		/// </summary>
		public override void UpdateControl ()
		{
			this.transform.localPosition = obj.getIndicatorPos ();

			base.UpdateControl ();
		}

		public override void HideControl ()
		{
			base.HideControl ();
		}
	}
}
