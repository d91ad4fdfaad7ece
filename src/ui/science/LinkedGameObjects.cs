/*
 * Serializable holder of scene object references for a five-slot layout: each slot has a vertical
 * link, a bottom and a top node icon and a vertical node link, and horizontal links join
 * neighbouring slots in the bottom and top rows.
 */
using System;
using UnityEngine;
using dalbelix.components;

namespace dalbelix.ui.science
{
	/// <summary>
	/// The Serializable attribute lets Unity store an instance that is held as a field of a
	/// component, so that these references can be assigned in the inspector.
	/// </summary>
	[Serializable]
	public class LinkedGameObjects
	{
		public GameObject LinkVerticalFrom1;
		public GameObject LinkVerticalFrom2;
		public GameObject LinkVerticalFrom3;
		public GameObject LinkVerticalFrom4;
		public GameObject LinkVerticalFrom5;
		public GameObject IconNodeBottom1;
		public GameObject IconNodeBottom2;
		public GameObject IconNodeBottom3;
		public GameObject IconNodeBottom4;
		public GameObject IconNodeBottom5;
		public GameObject LinkNodeVertical1;
		public GameObject LinkNodeVertical2;
		public GameObject LinkNodeVertical3;
		public GameObject LinkNodeVertical4;
		public GameObject LinkNodeVertical5;
		/// <summary>
		/// Horizontal links exist only between neighbouring slots, so five slots have four of them.
		/// The top row below follows the same pattern.
		/// </summary>
		public GameObject LinkNodeHorizontalBottomBetween1And2;
		public GameObject LinkNodeHorizontalBottomBetween2And3;
		public GameObject LinkNodeHorizontalBottomBetween3And4;
		public GameObject LinkNodeHorizontalBottomBetween4And5;
		public GameObject IconNodeTop1;
		public GameObject IconNodeTop2;
		public GameObject IconNodeTop3;
		public GameObject IconNodeTop4;
		public GameObject IconNodeTop5;
		public GameObject LinkNodeHorizontalTopBetween1And2;
		public GameObject LinkNodeHorizontalTopBetween2And3;
		public GameObject LinkNodeHorizontalTopBetween3And4;
		public GameObject LinkNodeHorizontalTopBetween4And5;
	}
}
