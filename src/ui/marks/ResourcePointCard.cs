/*
 * Card for one point on the points tab, showing its icon, name, collected and maximum resource
 * counts, and a progress bar and countdown for the army stationed there. SetResourcePoint must run
 * before ShowControl; it stores the City and looks up its ResourcePoints entry by Slot1.
 * ShowControl subscribes UpdateControl to Army data. UpdateControl finds the stationed army in
 * GameState.armysList and restarts the timers only when that army's Id, Aim1 or MoveFinish differ
 * from the cached copy. The label text methods and the withdraw handler all read the cached army.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.marks
{
	public class ResourcePointCard : Control
	{
        [SerializeField]
        private UISprite                spriteCityIcon;
        [SerializeField]
        private GameObject              goTimeCountLabel;
        [SerializeField]
        private GameObject              goProgressBar;
        											
        /// <summary>
        /// Fields start at Defaults values, so the Id checks in the label methods return empty text
        /// until real data is set.
        /// </summary>
        private City                    _point = Defaults.City;
        private ResourcePoints          _resourcePoint = Defaults.ResourcePoints;
        private Army                    army = Defaults.Army;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public ResourcePointCard SetResourcePoint(City point)
        {
            // The cached army is reset, so UpdateControl compares against the default instead of
            // the previous point's army and restarts the timers.
            army = Defaults.Army;
            _point = point;
            _resourcePoint = GameStateStatic.resourcePointsDict[_point.Slot1];
            
            // Points with State 12 use a fixed destroyed-post icon instead of the resource point's
            // own small icon.
            if (_point.State == 12)
            {
                spriteCityIcon.setControlImage("icon_npc_blockpost_destroyed");
            }
            else
            {
                spriteCityIcon.setControlImage(_resourcePoint.getIconSmall());
            }

            return this;
        }

        public override void ShowControl()
        {
            // A point without valid cell coordinates is hidden before any subscription is made.
            if(_point.CellCoordinates < 1)
            {
                HideControl();
                return;
            }

            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Army, 0, "UpdateControl");
            base.ShowControl();
            
            UpdateControl();
        }
        
        public override void UpdateControl()
        {
            int index = GameState.armysList.FindIndex(x => x.StationedCityId == _point.Id);

            // The point is owned but its army is not loaded yet. The army is requested from the
            // server, and the card stays hidden until a later update finds it.
            if(_point.UserId > 0 && index < 0)
            {
                dalbelix.communication.MyConn.GetArmyByStationedCityId(_point.Id);
                HideControl();
                return;
            }
            
            if (index >= 0)
            {
                if (army.Id != GameState.armysList[index].Id ||
                    army.Aim1 != GameState.armysList[index].Aim1 ||
                    army.MoveFinish != GameState.armysList[index].MoveFinish)
                {
                    army = GameState.armysList[index];

                    // Worked example: with MoveFinish 1000, Aim1 4600 and server time 2800, full
                    // is 3600, passed is 1800, and the countdown starts at 1800.
                    int full = army.Aim1 - army.MoveFinish;
                    int passed = (int)GameState.currentServerTime - army.MoveFinish;

                    goProgressBar.GetComponent<KHAWUIProgress>().full = full;
                    goProgressBar.GetComponent<KHAWUIProgress>().passed = passed;
                    goProgressBar.GetComponent<KHAWUIProgress>().start();

                    goTimeCountLabel.GetComponent<KHAWUICountDown>().time = army.Aim1 - (int)GameState.currentServerTime;
                    goTimeCountLabel.GetComponent<KHAWUICountDown>().start();
                }
            }

            base.UpdateControl();
            SetControlChanged();
        }

        public override void HideControl()
        {
            base.HideControl ();
        }
        
        /// <summary>
        /// Subscribes the label to City data. State 12 points show the city's own name; others show
        /// the resource point's name. Either way the coordinates are shown first, in parentheses.
        /// </summary>
        private string getNameLabelText(ManagedLabel mLabel)
        {
            if (_point.Id < 1)
                return string.Empty;

            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, 0);

            if (_point.State == 12)
            {
                return _point.Id > 0 ? string.Format("({0}) {1}", _point.GetCoordString(), _point.GetName()) : string.Empty;
            }
            else
            {
                return _point.Id > 0 && _resourcePoint.Id > 0 ? string.Format("({0}) {1}", _point.GetCoordString(), _resourcePoint.GetName()) : string.Empty;
            }
        }
        
        private string getResourcesCountLabelText(ManagedLabel mLabel)
        {
            if (_point.Id <= 0 || _resourcePoint.Id <= 0 || army.Id <= 0)
                return string.Empty;

            // The maximum from getCollectFullCount is passed in, so this count and the max label
            // below share the same basis.
            var result = _resourcePoint.getCollectProgressCount(army, _resourcePoint.getCollectFullCount(army, _point));

            return result.getFormattedNumber();
        }
        
        private string getResourcesMaxCountLabelText(ManagedLabel mLabel)
        {
            if (_point.Id <= 0 || _resourcePoint.Id <= 0 || army.Id <= 0)
                return string.Empty;

            var maxResource = _resourcePoint.getCollectFullCount(army, _point);
            
            // Prefixed with "/" so this label, placed after the collected count, reads as current
            // over max.
            return string.Format("/{0}", maxResource.getFormattedNumber());
        }
        
        private bool withdrawButtonClick(GameObject go)
        {
            // Sends a return action for the cached army's Id. The result of create becomes the
            // click handler's result.
            return dalbelix.communication.action.Action_WRAPPER_ARMY_RETURN.create(army.Id);
        }
    }
}
