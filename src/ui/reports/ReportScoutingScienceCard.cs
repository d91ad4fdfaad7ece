/*
 * Shows one scouted science. SetScience looks up the science for the type and level, falling back
 * to a random science when none has an Id of 1 or more, then sets its image. The max-level icon
 * shows only when the detail level is at least 18 and the level equals the science's maximum.
 */
using UnityEngine;

using dalbelix.data.model;
using dalbelix.components;

namespace dalbelix.ui.reports
{
	public class ReportScoutingScienceCard : Control
	{
		[SerializeField] UISprite 		spriteScienceImage;
		[SerializeField] GameObject 	goMaxLevelIcon;

		private dalbelix.data.model.Science _science;
		private int _level;
		private int _houseOfShadowsLevel;

		public ReportScoutingScienceCard()
		{
		}
		
		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}
		

		public ReportScoutingScienceCard SetScience(int scienceType, int level, int houseOfShadowsLevel)
		{
			_science = level.GetScienceByLevelAndType(scienceType);
			
			if(_science.Id < 1)
			{
				_science = ScienceHelper.GetRandomScience();
			}
			
			_level = level;
			_houseOfShadowsLevel = houseOfShadowsLevel;
			
			KHAWUIHelper.setControlImage(spriteScienceImage, _science.Image);
			
			if(_houseOfShadowsLevel >= 18 && _level == _science.GetMaxLevel())
			{
				goMaxLevelIcon.SetActive(true);
			}
			else
			{
				goMaxLevelIcon.SetActive(false);
			}

			return this;
		}

		private string getScienceNameLabelText(ManagedLabel mLabel)
		{
			if(_science.Id < 1)
				return null;
			
			return _science.GetName();
		}

		private string getLevelLabelText(ManagedLabel mLabel)
		{
			if(_houseOfShadowsLevel >= 18)
			{
				return _level.ToString();
			}

			// Below detail level 18 the level is hidden as a question mark, the same threshold
			// that gates the max-level icon.
			return "?";
		}
	}
}
