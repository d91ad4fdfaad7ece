/*
 * One row of a level table that shows a level's number, the skill points gained and the experience
 * needed. The row is highlighted when it is the own hero's current level, and rows with odd ids
 * get a fill for alternating stripes.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.player_profile
{
    class LevelsExpRecordCard : Control
    {
        [SerializeField]
        private GameObject goBgSelected;
        [SerializeField] private GameObject goTableRowFill;
        
        private HeroStatic _heroStatic;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public override void ShowControl()
        {
            base.ShowControl();
        }

        public LevelsExpRecordCard SetLevelExpRecord(HeroStatic heroStatic)
        {
            _heroStatic = heroStatic;
            // The static entry's Id is compared with the own hero's Level.
            if (GameState.selfHero.Level == _heroStatic.Id)
            {
                goBgSelected.SetActive(true);
            }
            else
            {
                goBgSelected.SetActive(false);
            }
            // Odd ids such as 1, 3 and 5 get the fill; even ids do not.
            goTableRowFill.SetActive(_heroStatic.Id%2==1);
            return this;
        }
        private string getLevelLabelText(ManagedLabel mLabel)
        {
            return _heroStatic.Id.ToString();

        }

        private string getSkillPointsLabelText(ManagedLabel mLabel)
        {
            // For example, 3 points give "+3".
            return "+" + _heroStatic.Points;

        }

        private string getExpLabelText(ManagedLabel mLabel)
        {
            return _heroStatic.Exp.getFormattedNumber();
        }

    }
}
