/*
 * Turns one of eleven kinds of timed game records into a uniform progress card. Each constructor
 * keeps the source record in its own field and sets the card type. It then computes total, elapsed
 * and remaining time once, from the record's start and end timestamps and
 * GameState.currentServerTime. Nothing recomputes these values later, so getRemainingTime reports
 * the remaining time as of construction. getCardType tells callers which field holds the source.
 */
namespace dalbelix.data.model
{
    public class ProgressElement
    {
        public const int CARD_TYPE_TROOP_HIRE = 1;
        public const int CARD_TYPE_ROOM = 2;
        public const int CARD_TYPE_BUILDING = 3;
        public const int CARD_TYPE_BUILDING_DESTROY = 4;
        public const int CARD_TYPE_BUILDING_RESTORE = 5;
        public const int CARD_TYPE_SCIENCE = 6;
        public const int CARD_TYPE_TROOP_UPGRADE = 7;
        public const int CARD_TYPE_CRAFT_ITEM = 8;
        public const int CARD_TYPE_ARMY = 9;
        public const int CARD_TYPE_TRADE_CARRIAGE = 10;
        public const int CARD_TYPE_ALLIANCE_ATTACK = 11;
        /// <summary>
        /// HeroResearch has the same value as CARD_TYPE_TROOP_UPGRADE.
        /// </summary>
        public enum ProgressElementType { HeroResearch = CARD_TYPE_TROOP_UPGRADE }

        private City _resourcePointCity;
        public CityBuildingQueueProduction _troopHire;
        public ResourcePoints _resourcePoint;
        public CityQueueBuilding _building;
        public CityBuilding _buildingRestore;
        public CityQueueBuildingDestroy _buildingDestroy;
        public CityQueueRoom _room;
        public CityQueueScience _science;
        public CityBuilding _troopUpgradeBuilding;
        public HeroUserCraftQueue _craftItem;
        public Army _army;
        public City _stationedCity;
        public TradeCarriage _tradeCarriage;
        public ClanAttack _allianceAttack;

        /// <summary>
        /// The three values are in the units of the source timestamps. Only _timeLeft, which is
        /// _timeFull minus _timePassed, is exposed.
        /// </summary>
        private float _timeFull;
        private float _timePassed;
        private float _timeLeft;
        private int _cardType;

        public ProgressElement(CityBuildingQueueProduction troopHire)
        {
            _cardType = CARD_TYPE_TROOP_HIRE;
            _troopHire = troopHire;
            // For StartTime 1000, BuildTime 1600 and server time 1200, full is 600, passed 200 and
            // left 400. Left goes negative once the end time has passed.
            _timeFull = _troopHire.BuildTime - _troopHire.StartTime;
            _timePassed = (int)(GameState.currentServerTime - _troopHire.StartTime);
            _timeLeft = _timeFull - _timePassed;
        }

        public ProgressElement(CityQueueRoom room)
        {
            _cardType = CARD_TYPE_ROOM;
            _room = room;
            _timeFull = _room.BuildTime - _room.StartTime;
            _timePassed = (int)(GameState.currentServerTime - _room.StartTime);
            _timeLeft = _timeFull - _timePassed;
        }

        public ProgressElement(CityQueueBuilding building)
        {
            _cardType = CARD_TYPE_BUILDING;
            _building = building;
            _timeFull = _building.BuildTime - _building.StartTime;
            _timePassed = (int)(GameState.currentServerTime - _building.StartTime);
            _timeLeft = _timeFull - _timePassed;
        }

        public ProgressElement(CityQueueBuildingDestroy buildingDestroy)
        {
            _cardType = CARD_TYPE_BUILDING_DESTROY;
            _buildingDestroy = buildingDestroy;
            _timeFull = _buildingDestroy.DestroyTime - _buildingDestroy.StartTime;
            _timePassed = (int)(GameState.currentServerTime - _buildingDestroy.StartTime);
            _timeLeft = _timeFull - _timePassed;
        }

        public ProgressElement(CityBuilding building)
        {
            _cardType = CARD_TYPE_BUILDING_RESTORE;
            _buildingRestore = building;
            // The restore countdown runs from DestroyTime to RestoreTime.
            _timeFull = _buildingRestore.RestoreTime - _buildingRestore.DestroyTime;
            _timePassed = (int)(GameState.currentServerTime - _buildingRestore.DestroyTime);
            _timeLeft = _timeFull - _timePassed;
        }

        public ProgressElement(CityQueueScience science)
        {
            _cardType = CARD_TYPE_SCIENCE;
            _science = science;
            _timeFull = _science.FinishTime - _science.StartTime;
            _timePassed = (int)(GameState.currentServerTime - _science.StartTime);
            _timeLeft = _timeFull - _timePassed;
        }

        /// <summary>
        /// The type argument is not read. It separates this overload from the restore constructor,
        /// which also takes a CityBuilding.
        /// </summary>
        public ProgressElement(CityBuilding building, int type)
        {
            _cardType = CARD_TYPE_TROOP_UPGRADE;
            _troopUpgradeBuilding = building;
            _timeFull = _troopUpgradeBuilding.ResearchFinish - _troopUpgradeBuilding.ResearchStart;
            _timePassed = (int)(GameState.currentServerTime - _troopUpgradeBuilding.ResearchStart);
            _timeLeft = _timeFull - _timePassed;
        }

        public ProgressElement(HeroUserCraftQueue craftItem)
        {
            _cardType = CARD_TYPE_CRAFT_ITEM;
            _craftItem = craftItem;
            _timeFull = _craftItem.FinishTime - _craftItem.StartTime;
            _timePassed = (int)(GameState.currentServerTime - _craftItem.StartTime);
            _timeLeft = _timeFull - _timePassed;
        }

        public ProgressElement(Army army)
        {
            _cardType = CARD_TYPE_ARMY;
            _army = army;
            _timeFull = _army.MoveFinish - _army.MoveStart;
            _timePassed = (int)(GameState.currentServerTime - _army.MoveStart);

            // An army with no mission type that was sent on defence gets a total of 9999999 with
            // nothing elapsed, so its remaining time stays at that value.
            if (_army.MissionType < 1)
            {
                if (_army.SendMissionType == ArmyHelper.MISSION_TYPE_DEFENCE)
                {
                    _timeFull = 9999999f;
                    _timePassed = 0f;
                }
            }
            else
            {
                switch (_army.MissionType)
                {
                    case ArmyHelper.MISSION_TYPE_ATTACK:
                    case ArmyHelper.MISSION_TYPE_PLUNDER:
                    case ArmyHelper.MISSION_TYPE_DEFENCE:
                    case ArmyHelper.MISSION_TYPE_SCOUTING:
                    case ArmyHelper.MISSION_TYPE_REFOUND_CAMP:
                    case ArmyHelper.MISSION_TYPE_FOUND_CAMP:
                    case ArmyHelper.MISSION_TYPE_ATTACK_HYBRIDE:
                        // With MoveStart set and MoveFinish unset, timing uses a fixed 1800 window
                        // ending at MoveStart. If MoveStart is 600 ahead of server time, passed is
                        // 1200 and left is 600.
                        if (_army.MoveStart > 0 && _army.MoveFinish < 1)
                        {
                            _timeFull = 1800f;
                            _timePassed = (int)(1800d - (_army.MoveStart - GameState.currentServerTime));
                        }
                        else if (_army.MoveStart < 1 && _army.MoveFinish < 1)
                        {
                            _timeFull = 9999999f;
                            _timePassed = 0f;
                        }
                        break;
                    case ArmyHelper.MISSION_TYPE_ATTACK_FIELD:
                        // Applies only to the player's own field attacks that have a MoveFinish
                        // but lack a MoveStart or a destination. For these, the window runs from
                        // MoveFinish to Aim1.
                        if (_army.HomeCityId == GameState.selfCityId && _army.MoveFinish > 0)
                        {
                            if (_army.MoveStart == 0 || _army.DestCityId == 0)
                            {
                                _timeFull = _army.Aim1 - _army.MoveFinish;
                                _timePassed = (int)GameState.currentServerTime - _army.MoveFinish;
                            }
                        }
                        break;
                }
            }

            // For armies from another city, full becomes the negated remaining time and passed
            // becomes 0. So 300 remaining gives full -300 and left -300.
            if (_army.HomeCityId != GameState.selfCityId)
            {
                _timeFull = -(_timeFull - _timePassed);
                _timePassed = 0f;
            }
            _timeLeft = _timeFull - _timePassed;
        }

        public ProgressElement(TradeCarriage tradeCarriage)
        {
            _cardType = CARD_TYPE_TRADE_CARRIAGE;
            _tradeCarriage = tradeCarriage;
            _timeFull = _tradeCarriage.MoveFinish - _tradeCarriage.MoveStart;
            _timePassed = (int)(GameState.currentServerTime - _tradeCarriage.MoveStart);
            _timeLeft = _timeFull - _timePassed;
        }

        public ProgressElement(ClanAttack attack)
        {
            _cardType = CARD_TYPE_ALLIANCE_ATTACK;
            _allianceAttack = attack;
            // The countdown runs from CreateTime to StartTime.
            _timeFull = _allianceAttack.StartTime - _allianceAttack.CreateTime;
            _timePassed = (int)(GameState.currentServerTime - _allianceAttack.CreateTime);
            _timeLeft = _timeFull - _timePassed;
        }

        public float getRemainingTime()
        {
            return _timeLeft;
        }

        public int getCardType()
        {
            return _cardType;
        }
    }
}
