/*
 * Shows one city level's material drops as a card: SetMaterialCard stores the drop entries and
 * derives the header, picture and name from the first entry's city level. ShowControl then adds a
 * material card to the grid for each displayable material of every visible entry and sizes the
 * frame to fit the grid rows plus the description. SetMaterialCard must run before ShowControl,
 * because ShowControl reads the stored list.
 */
using System.Collections.Generic;
using System.Linq;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.additional_materials {
	public class AdditionalMaterialCard: Control {
		[SerializeField]
		private UISprite spriteCityImage;
		[SerializeField]
		private		GameObject		goHeader;
		[SerializeField]
		private		GameObject		goFrame;
		[SerializeField]
		private		GameObject		goGrid;
		[SerializeField]
		private		UILabel			lblDescription;


		private const int FrameHeight = 116;
		/// <summary>
		/// A float, so the child count divides without truncation before rounding up to whole rows.
		/// </summary>
		private const float COLUMNS_COUNT = 3f;

		private List<HeroCityMaterialProbStatic> _city;
		private string _cityName = string.Empty;
		
		public AdditionalMaterialCard () { }

		public override ControlType getType () {
			return ControlType.SliderCard;
		}

		public AdditionalMaterialCard SetMaterialCard (List<HeroCityMaterialProbStatic> city) {
			// The header starts hidden on every call and is shown only for city level 3 and above.
			goHeader.SetActive(false);
			_city = city;
			if(_city.Count > 0) {
				if(_city[0].CityLevel >= 3) {
					goHeader.SetActive(true);
				}
				DarkLegionCityNames names = Defaults.DarkLegionCityNames;
				// Takes the first name entry whose DarkLegionType equals the city level, keeping
				// the default if none matches.
				foreach(DarkLegionCityNames n in GameStateStatic.darkLegionCityNamesDict.Values) {
					if(n.DarkLegionType == city[0].CityLevel) {
						names = n;
						break;
					}
				}
				spriteCityImage.setControlImageAndRestrictImageSize("npc_city_lvl_" + city[0].CityLevel + "_miniature");
				// The name template gets the level joined with the localized "LVL" text as its
				// first argument.
				_cityName = string.Format(names.GetActiveCityName(), city[0].CityLevel + Localization.Get("LVL"));
			}
			return this;
		}

		public override void ShowControl () {
			base.ShowControl();
			
			UIGrid grid = goGrid.GetComponent<UIGrid>();
			if(_city != null && _city.Count > 0) {
				foreach (HeroCityMaterialProbStatic i in _city) {
					// Entries with IsVisible 0 add no materials.
					if(i.IsVisible == 0) continue;
					// Only materials of the entry's type with ShowDropInfo set to 1 get a card.
					List<HeroMaterialsStatic> mats = GameStateStatic.heroMaterialsStaticsDict.Values.Where(x => { return x.FType == i.MaterialType && x.ShowDropInfo == 1; }).ToList();
					if(mats != null) {
						for(int k = 0; k < mats.Count; k++) {
							MaterialAndRuneCard c = Controls.get<MaterialAndRuneCard>(goGrid).SetMaterial(mats[k], 0, false);
							c.ShowControl();
						}
					}
				}
				// Rows are the grid's child count divided by three and rounded up; for example 7
				// children with a cell height of 100 give 3 rows, so 300 plus the description
				// label's height.
				int height = (int)grid.cellHeight * Mathf.CeilToInt(grid.GetChildList().Count / COLUMNS_COUNT) + lblDescription.height;
				goFrame.GetComponent<UISprite>().height = height;
			}
		}

		/// <summary>
		/// Empty until SetMaterialCard receives a non-empty list.
		/// </summary>
		private string getCityNameLabelText(ManagedLabel mLabel) { return _cityName; }
	}
}
