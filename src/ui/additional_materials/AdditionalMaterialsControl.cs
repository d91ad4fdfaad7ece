/*
 * Shows a scrollable table with one card per city level, each holding that level's
 * HeroCityMaterialProbStatic entries from GameStateStatic. ShowControl groups the entries by level
 * and matches the scroll panel's depth to this control's panel before registering it with
 * ControlManager. It builds the cards only while the table is still empty. After that, every show
 * repositions the table and resets the scroll view.
 */
using System.Collections.Generic;
using System.Linq;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.additional_materials
{
    public class AdditionalMaterialsControl : Control
    {
        public AdditionalMaterialsControl() : base()
        {
        }

        #region Types

        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        #endregion

        #region Unity Objects

		[SerializeField]
		private GameObject goScrollView;
		[SerializeField]
		private GameObject goCityTable;
		[SerializeField]
		private GameObject goBottomPanel;
        #endregion

        #region Vars

        /// <summary>
        /// Passed to ResizeScrollViewOnMobiles on every show.
        /// </summary>
        private const int HEADER_HEIGHT = 200;
        #endregion

        #region Overwriten

        public override void ShowControl()
        {
			// Groups entries by CityLevel, keeping each level's entries in source order; levels 3,
			// 1, 3 give 3 → [first, third] and 1 → [second].
			Dictionary<int, List< HeroCityMaterialProbStatic >> cityGroupedDict = new Dictionary<int, List< HeroCityMaterialProbStatic >>();
			foreach (HeroCityMaterialProbStatic heroCityMaterialProbStatic in GameStateStatic.heroCityMaterialProbStaticsDict.Values) 
			{
				if(!cityGroupedDict.ContainsKey(heroCityMaterialProbStatic.CityLevel))
				{
					cityGroupedDict.Add(heroCityMaterialProbStatic.CityLevel, new List<HeroCityMaterialProbStatic>());
				}
				
				cityGroupedDict[heroCityMaterialProbStatic.CityLevel].Add(heroCityMaterialProbStatic);
			}

			// Rebuilds the dictionary by inserting the groups in ascending CityLevel order, which
			// is the dictionary whose Values the card loop below reads.
			cityGroupedDict = cityGroupedDict.OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.Value);

            base.ShowControl();

			//for adjust ScrollBackground Panel 
			goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>());

			goScrollView.GetComponent<UIScrollView> ().ResizeScrollViewOnMobiles (HEADER_HEIGHT);

			// Cards are built only while the table has no children, so later shows reuse them and
			// the grouping above only feeds this first build.
			if (goCityTable.GetComponent<UITable>().GetChildList().Count < 1)
			{
				foreach(List< HeroCityMaterialProbStatic > shoppingCategoryList in cityGroupedDict.Values)
				{
					AdditionalMaterialCard materialCard = Controls.get<AdditionalMaterialCard>(goCityTable).SetMaterialCard(shoppingCategoryList);
					materialCard.ShowControl();
				}

				gameObject.SetActive(false);
				gameObject.SetActive(true);
			}
			
			// Runs on every show, whether the cards were just built or reused.
			goCityTable.GetComponent<UITable>().Reposition();
			goScrollView.GetComponent<UIScrollView>().ResetPosition();
        }

        #endregion

        #region Calbacks

		#endregion

        #region Util

		#endregion
    }
}
