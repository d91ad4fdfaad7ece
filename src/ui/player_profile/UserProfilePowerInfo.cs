/*
 * Shows a hero's power profile: headline stats from the static per-level table plus bonus amounts,
 * and many Record rows that each split a bonus into an equipment part and a skills part with their
 * total. SetHero must run first to store the hero, user and city ids. ShowControl then uses those
 * ids to subscribe to data sources and registers UpdateControl by name as their handler. Every
 * fillTable zeroes all rows through RecordHelper, then adds bonuses by their numeric type code:
 * wear-item bonuses to the Equip part, and talent and science bonuses to the Skills part.
 * HideControl clears the ids, the bonus lists and every shown value.
 */
using System;
using System.Collections.Generic;
using mellerel.button;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.player_profile
{
    public class UserProfilePowerInfo : Control
    {
        [SerializeField]
        private GameObject goGrid;

        /// <summary>
        /// Plain labels for the headline stats, written directly as text by fillTable rather than
        /// through Record rows.
        /// </summary>
        [SerializeField] public MainParams MainParams;

        /// <summary>
        /// Each group below holds public Record fields, and fillZerroTable zeroes them by
        /// reflection, so a Record added to an existing group is reset with no extra code, but a
        /// new group needs its own line in fillZerroTable.
        /// </summary>
        [SerializeField] public Common Common;

        [SerializeField] public TroopsList AttackTroopList;
        [SerializeField] public TroopsList DeffenceTroopList;

        [SerializeField] public TroopsList CapacityTroopList;

        [SerializeField] public TroopsList SpeedTroopList; 

        [SerializeField] public TroopsList HireCostsTroopList; 

        [SerializeField] public TroopsList HiringTimeTroopList; 

        [SerializeField] public GrowthTime GrowthTime; 

        [SerializeField] public GrowthCost GrowthCost;

        [SerializeField] public Production Production;

        [SerializeField] public Vehicles Vehicles;

        [SerializeField] public GrowthCapacity GrowthCapacity;

        [SerializeField] public General General;

        /// <summary>
        /// Refreshed from getHero on every show and update; _level copies its level so the stat
        /// helpers can index heroStaticsDict by it.
        /// </summary>
        private HeroUser _currentHero;
        private int _level = 1;

        /// <summary>
        /// These lists are null until the first fillTable, which ShowControl always reaches through
        /// UpdateControl, so HideControl can only clear them after a show.
        /// </summary>
        private List<Bonus> _allWearItemBonus;
        private List<Bonus> _skillsBonuses;
        private List<Bonus> _sciencesBonuses;
        
        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        public override void ShowControl()
        {
            base.ShowControl();
            this._currentHero = getHero();
            // The subscriptions are keyed by ids that SetHero stored, so SetHero has to run before
            // ShowControl for them to target the right hero and city.
            subscribeToForeignData("hero_user", "user_id", _currentHero.UserId.ToString());

            subscribeToForeignData("hero_user_talent", "hero_user_id", _heroId.ToString());
            subscribeToForeignData("city_science", "city_id", _cityId.ToString());

            // UpdateControl is passed by name as the handler for all three sources, so renaming
            // that method would silently break the refresh.
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUser, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserTalent, 0, "UpdateControl");
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityScience, 0, "UpdateControl");

            // Asks the connection for clan member data keyed by the hero id.
            communication.MyConn.GetData(DALBELIXDataSources.ClanMember, _heroId);

            // Fills the table at once instead of waiting for the first subscription callback.
            UpdateControl();
        }

        /// <summary>
        /// Resets the ids to 0 and the hero to Defaults.HeroUser, then zeroes every row, so the
        /// next show starts from a blank view.
        /// </summary>
        public override void HideControl()
        {
            this._heroId = 0;
            this._cityId = 0;
            this._userId = 0;
            this._currentHero = Defaults.HeroUser;
            fillZerroTable();
            _allWearItemBonus.Clear();
            _skillsBonuses.Clear();
            _sciencesBonuses.Clear();
            base.HideControl();
        }

        /// <summary>
        /// Returns this so the call can be chained. _heroId must be set before getHero and getUser
        /// are called, because the user id and the main city are looked up through them.
        /// </summary>
        public UserProfilePowerInfo SetHero(int heroId)
        {
            this._heroId = heroId;
            this._userId = getHero().UserId;
            this._cityId = getUser().MainCity;
            return this;
        }

        /// <summary>
        /// Re-reads the hero, scrolls the grid back to the top and rebuilds every value from fresh
        /// bonus lists.
        /// </summary>
        public override void UpdateControl()
        {
            _currentHero = getHero();
            goGrid.GetComponent<UIScrollView>().ResetPosition();
            fillTable();
        }

        /// <summary>
        /// Calls AllRecordsSetValue with 0 and All on each Record group; the MainParams labels are
        /// left as they are.
        /// </summary>
        public void fillZerroTable()
        {
            RecordHelper.AllRecordsSetValue(Common, 0, RecordTypeValue.All);
            RecordHelper.AllRecordsSetValue(AttackTroopList, 0, RecordTypeValue.All);
            RecordHelper.AllRecordsSetValue(DeffenceTroopList, 0, RecordTypeValue.All);

            RecordHelper.AllRecordsSetValue(CapacityTroopList, 0, RecordTypeValue.All);
            RecordHelper.AllRecordsSetValue(SpeedTroopList, 0, RecordTypeValue.All);
            RecordHelper.AllRecordsSetValue(HireCostsTroopList, 0, RecordTypeValue.All);

            RecordHelper.AllRecordsSetValue(HiringTimeTroopList, 0, RecordTypeValue.All);

            RecordHelper.AllRecordsSetValue(GrowthTime, 0, RecordTypeValue.All);

            RecordHelper.AllRecordsSetValue(GrowthCapacity, 0, RecordTypeValue.All);
            RecordHelper.AllRecordsSetValue(GrowthCost, 0, RecordTypeValue.All);

            RecordHelper.AllRecordsSetValue(General, 0, RecordTypeValue.All);
            RecordHelper.AllRecordsSetValue(Production, 0, RecordTypeValue.All);

            RecordHelper.AllRecordsSetValue(Vehicles, 0, RecordTypeValue.All);
        }

        private void fillTable()
        {
            // _level must be set before the stat getters below, since they all index
            // heroStaticsDict by it.
            this._level = this._currentHero.Level;
            
            this._allWearItemBonus = Bonus.getAllWearItemBonus(_heroId);
            this._skillsBonuses = Bonus.getTalentHeroBonus(this._heroId, true);
            this._sciencesBonuses = Bonus.getScienseBonuses(this._cityId);

            MainParams.Lblevel.text = _currentHero.Level.ToString();
            MainParams.lbExp.text = getExpString();
            MainParams.lbSpeed.text = getHeroSpeed();
            // Max energy comes from HeroExt by level alone, while speed, energy rate, attack and
            // crit also add bonus amounts.
            MainParams.lbEnergy.text = HeroExt.getMaxHeroEnergy(_level).ToString();
            MainParams.lbEnergySpeed.text = getEnergySpeed();
            MainParams.lbAttk.text = getAttk();
            MainParams.lbDoubleAttkMonsterChance.text = getDoubleAttkMonsterChance();

            Common.ChanceHospital.SetValue(0,RecordTypeValue.All);

            // Record.IncValue only adds to what is stored, so every row must be zeroed here first;
            // without this, each update would pile its bonuses on top of the previous ones.
            fillZerroTable();
            // Wear-item bonuses fill the Equip part and talent bonuses fill the Skills part of the
            // same rows, so lbValueTotal shows their sum.
            fillBonuses(_allWearItemBonus, RecordTypeValue.Equip);
            fillBonuses(_skillsBonuses, RecordTypeValue.Skills);

            // The General rows take science bonuses as Skills and wear-item bonuses as Equip.
            // Talent bonuses never reach General, and science bonuses reach no other group.
            fillGeneralScinesBonuses(_sciencesBonuses, RecordTypeValue.Skills);
            fillGeneralScinesBonuses(_allWearItemBonus, RecordTypeValue.Equip);
        }


        /// <summary>
        /// Routes each bonus to one General row by its type code and ignores codes that aren't
        /// listed. Entries with the same code add up: two code-219 entries of 0.05 and 0.1 leave
        /// General.Attack at 0.15 in the chosen part.
        /// </summary>
        private void fillGeneralScinesBonuses(List<Bonus> bonuses, RecordTypeValue typeValue)
        {
            foreach (var item in bonuses)
            {
                switch (item.type)
                {
                   case 218: //Бонус на ускорение перемещения ГГ
                       General.Speed.IncValue(item.amount,typeValue);
                        break;
                   case 219://Бонус на урон ГГ
                        General.Attack.IncValue(item.amount, typeValue);
                        break;
                   case 226://Бонус на максимальную энергию
                       General.MaxEnergy.IncValue(item.amount, typeValue);
                        break;
                   case 227://Бонус на скорость восстановления энергии ГГ
                       General.EnergyRestoreSpeed.IncValue(item.amount, typeValue);
                        break;
                   case 222://Шанс нанести двукратный урон при атаке ГГ
                        General.TweenDamageChance.IncValue(item.amount, typeValue);
                        break;
                   case 237://Бонус на снижение затрат энергии при атаке
                        General.EnergyCosts.IncValue(item.amount, typeValue);
                        break;
                   case 228://Шанс не быть взятым в плен
                        General.ChanceNotCaptivity.IncValue(item.amount, typeValue);
                        break;
                   case 223://Шанс взять противника в плен
                        General.ChanceCaptivity.IncValue(item.amount, typeValue);
                        break;
                   case 250://Бонус максимального количества объектов в плену
                        General.MaxCountOnCaptivity.IncValue(item.amount, typeValue);
                        break;
                   case 258://Бонус на максимальное время плена у игрока
                        General.TimeOnCaptivity.IncValue(item.amount, typeValue);
                        break;
                   case 224://Бонус на уменьшение времени плена противника
                        General.TimeEnimyOnCaptivity.IncValue(item.amount, typeValue);
                        break;
                   case 229://Бонус на восстановление энергии ГГ
                        General.RestoreTime.IncValue(item.amount, typeValue);
                        break;
                   case 185://Бонус опыта ГГ за захват строений
                        General.ExpForPvP.IncValue(item.amount, typeValue);
                        break;
                   case 184://Бонус опыта ГГ за диверсии
                        General.ExpForSabotage.IncValue(item.amount, typeValue);
                        break;
                }
            }
        }

        /// <summary>
        /// Maps type codes to rows in Common, the troop lists, Production, the growth groups and
        /// Vehicles, and skips unlisted codes. A row receives every matching entry, so duplicates
        /// accumulate.
        /// </summary>
        private void fillBonuses(List<Bonus> bonuses,RecordTypeValue typeValue)
        {
            foreach (var item in bonuses)
            {
                switch(item.type)
                {
                    case 2: //attack bonus
                        Common.SquadAttack.IncValue(item.amount, typeValue);
                        break;
                    case 3: //defence bonus
                        Common.SquadDefence.IncValue(item.amount, typeValue);
                        break;
                    case 14: //capacity bonus
                        Common.TroopsCapacity.IncValue(item.amount, typeValue);
                        break;
                    case 165: //speed bonus
                       Common.SquadSpeed.IncValue(item.amount, typeValue);
                        break;
                    case 114: //size bonus
                        Common.MaxSquadSize.IncValue(item.amount, typeValue);
                        break;
                    case 146: //limit defence bonus
                        Common.MaxDefBuildings.IncValue(item.amount, typeValue); 
                        break;
                    case 175: //company slots bonus 
                        Common.CompanyAttackSlots.IncValue(item.amount, typeValue); 
                        break;
                    case 38: //march slots bonus 
                        Common.ExtraMarches.IncValue(item.amount, typeValue); 
                        break;
                    case 130: //storage refill speed bonus 
                        Common.FillStorageSpeed.IncValue(item.amount, typeValue); 
                        break;
                    case 253: //restoration storage refill speed bonus 
                        Common.FillStorageDiamondsSpeed.IncValue(item.amount, typeValue); 
                        break;
                    case 161: //hospital acceleration bonus
                        Common.ChanceHospital.IncValue(item.amount, typeValue);
                        break;
                    // The codes from here to 92 each feed a single AttackTroopList row.
                    case 27:
                        AttackTroopList.Infantry.IncValue(item.amount, typeValue);
                        break;
                    case 28:
                        AttackTroopList.LightTech.IncValue(item.amount, typeValue);
                        break;
                    case 29:
                        AttackTroopList.HeavyTech.IncValue(item.amount, typeValue);
                        break;
                    case 365:
                        AttackTroopList.Aviation.IncValue(item.amount, typeValue);
                        break;
                    case 90:
                        AttackTroopList.Sabotour.IncValue(item.amount, typeValue);
                        break;
                    case 92:
                        AttackTroopList.RocketLauncher.IncValue(item.amount, typeValue);
                        break;
                    // One code-154 entry adds its amount to two attack rows at once.
                    case 154:
                        AttackTroopList.Sabotour.IncValue(item.amount, typeValue);
                        AttackTroopList.RocketLauncher.IncValue(item.amount, typeValue);
                        break;
                    case 30:
                        DeffenceTroopList.Infantry.IncValue(item.amount, typeValue);
                        break;
                    case 31:
                        DeffenceTroopList.LightTech.IncValue(item.amount, typeValue);
                        break;
                    case 32:
                        DeffenceTroopList.HeavyTech.IncValue(item.amount, typeValue);
                        break;
                    case 366:
                        DeffenceTroopList.Aviation.IncValue(item.amount, typeValue);
                        break;
                    case 103:
                        DeffenceTroopList.DefenceBuilding.IncValue(item.amount, typeValue);
                        break;
                    case 151:
                        CapacityTroopList.Infantry.IncValue(item.amount, typeValue);
                        break;
                    case 164:
                        CapacityTroopList.LightTech.IncValue(item.amount, typeValue);
                        break;
                    case 160:
                        CapacityTroopList.HeavyTech.IncValue(item.amount, typeValue);
                        break;
                    case 368:
                        CapacityTroopList.Aviation.IncValue(item.amount, typeValue);
                        break;
                    case 140:
                        SpeedTroopList.Infantry.IncValue(item.amount, typeValue);
                        break;
                    case 156:
                        SpeedTroopList.LightTech.IncValue(item.amount, typeValue);
                        break;
                    case 141:
                        SpeedTroopList.HeavyTech.IncValue(item.amount, typeValue);
                        break;
                    case 465:
                        SpeedTroopList.Aviation.IncValue(item.amount, typeValue);
                        break;
                    case 91:
                        SpeedTroopList.Sabotour.IncValue(item.amount, typeValue);
                        break;
                    case 93:
                        SpeedTroopList.RocketLauncher.IncValue(item.amount, typeValue);
                        break;
                    case 7:
                        Production.Metal.IncValue(item.amount, typeValue);
                        break;
                    case 5:
                        Production.Plastic.IncValue(item.amount, typeValue);
                        break;
                    case 8:
                        Production.Energy.IncValue(item.amount, typeValue);
                        break;
                    case 33:
                        Production.Money.IncValue(item.amount, typeValue);
                        break;
                    case 6:
                        Production.Fuel.IncValue(item.amount, typeValue);
                        break;
                    case 173:
                        HireCostsTroopList.Infantry.IncValue(item.amount, typeValue);
                        break;
                    case 171:
                        HireCostsTroopList.LightTech.IncValue(item.amount, typeValue);
                        break;
                    case 172:
                        HireCostsTroopList.HeavyTech.IncValue(item.amount, typeValue);
                        break;
                    case 105:
                        HireCostsTroopList.DefenceBuilding.IncValue(item.amount, typeValue);
                        break;
                    case 152:
                        HireCostsTroopList.Sabotour.IncValue(item.amount, typeValue);
                        break;
                    case 159:
                        HireCostsTroopList.RocketLauncher.IncValue(item.amount, typeValue);
                        break;
                    case 99:
                        HiringTimeTroopList.Infantry.IncValue(item.amount, typeValue);
                        break;
                    case 100:
                        HiringTimeTroopList.LightTech.IncValue(item.amount, typeValue);
                        break;
                    case 101:
                        HiringTimeTroopList.HeavyTech.IncValue(item.amount, typeValue);
                        break;
                    case 471:
                        HiringTimeTroopList.Aviation.IncValue(item.amount, typeValue);
                        break;
                    case 102:
                        HiringTimeTroopList.Sabotour.IncValue(item.amount, typeValue);
                        break;
                    case 104:
                        HiringTimeTroopList.DefenceBuilding.IncValue(item.amount, typeValue);
                        break;
                    // Code 11 raises both building rows, while 127 and 122 each raise only one of
                    // them.
                    case 11:
                        GrowthTime.BuildingInside.IncValue(item.amount, typeValue);
                        GrowthTime.BuildingResource.IncValue(item.amount, typeValue);
                        break;
                    case 127:
                        GrowthTime.BuildingInside.IncValue(item.amount, typeValue);
                        break;
                    case 122:
                        GrowthTime.BuildingResource.IncValue(item.amount, typeValue);
                        break;
                    // Two codes share this row, so their amounts add together.
                    case 16:
                    case 121:
                        GrowthTime.BuildBaseDepartment.IncValue(item.amount, typeValue);
                        break;
                    case 18:
                        GrowthTime.Research.IncValue(item.amount, typeValue);
                        break;
                    case 53:
                        GrowthTime.TroopsUpgrade.IncValue(item.amount, typeValue);
                        break;
                    case 123:
                        GrowthCost.BuildingInside.IncValue(item.amount, typeValue);
                        break;
                    case 119:
                        GrowthCost.BuildingResource.IncValue(item.amount, typeValue);
                        break;
                    case 22:
                        GrowthCost.BuildBaseDepartment.IncValue(item.amount, typeValue);
                        break;
                    case 51:
                        GrowthCost.Research.IncValue(item.amount, typeValue);
                        break;
                    case 52:
                        GrowthCost.TroopsUpgrade.IncValue(item.amount, typeValue);
                        break;
                    case 169:
                        GrowthCost.TroopsRecovery.IncValue(item.amount, typeValue);
                        break;
                    case 163:
                        GrowthCapacity.Stories.IncValue(item.amount, typeValue);
                        break;
                    case 115:
                        GrowthCapacity.StrategyStore.IncValue(item.amount, typeValue);
                        break;
                    case 117:
                        GrowthCapacity.RecoveryCenter.IncValue(item.amount, typeValue);
                        break;
                    case 21:
                        Vehicles.VehiclesSpeed.IncValue(item.amount, typeValue);
                        break;
                    case 20:
                        Vehicles.VehiclesCapacity.IncValue(item.amount, typeValue);
                        break;
                }
            }
        }

        /// <summary>
        /// Adds the level's Crit to the type-222 bonus sum and shows it as a percent rounded to two
        /// places: Crit 0.25 plus a 0.5 bonus gives 0.75, shown as 75%. The indexer needs an entry
        /// for _level, unlike getExpString, which checks first.
        /// </summary>
        private string getDoubleAttkMonsterChance()
        {
            var doubleAttkMonsterHeroUserChance = (GameStateStatic.heroStaticsDict[_level].Crit+Bonus.getBonusAmountByType(222,true));
            return (Math.Round(doubleAttkMonsterHeroUserChance*100, 2))+"%";
        }

        /// <summary>
        /// Scales base damage by one plus the type-219 bonus and truncates to an integer: damage
        /// 120 with a 0.25 bonus gives 150.
        /// </summary>
        private string getAttk()
        {
            var attk = (GameStateStatic.heroStaticsDict[_level].Damage* (1 + Bonus.getBonusAmountByType(219, true)));
            return (int)attk+"";
        }

        /// <summary>
        /// Scales the level's energy rate by one plus the type-227 bonus, truncates it and appends
        /// the localized MINUTS text: a rate of 10 with a 0.15 bonus gives 11.5, shown as 11
        /// followed by a slash and that text.
        /// </summary>
        private string getEnergySpeed()
        {
            var energySpeed = (GameStateStatic.heroStaticsDict[_level].RateEnergyStorage*(1 + Bonus.getBonusAmountByType(227, true)));
            return (int)energySpeed + "/" + Localization.Get("MINUTS");
        }

        /// <summary>
        /// Scales hero speed by one plus the type-218 bonus and truncates: 40 with a 0.5 bonus
        /// gives 60.
        /// </summary>
        private string getHeroSpeed()
        {
            var speed = (GameStateStatic.heroStaticsDict[_level].HeroSpeed * (1 + Bonus.getBonusAmountByType(218, true)));
            return (int)speed + "";
        }

        /// <summary>
        /// Shows current exp over the next level's exp. At the top level, where _level + 1 has no
        /// entry, it falls back to the current level's exp, and to 0 if that entry is missing too.
        /// A hero at level 3 with 340 exp reads 340/ followed by level 4's Exp.
        /// </summary>
        private string getExpString()
        {
            var expNext = GameStateStatic.heroStaticsDict.ContainsKey(_level + 1) ? GameStateStatic.heroStaticsDict[_level + 1].Exp : GameStateStatic.heroStaticsDict.ContainsKey(_level) ? GameStateStatic.heroStaticsDict[_level].Exp : 0;
            return _currentHero.Exp +"/"+expNext;
        }
    }

    /// <summary>
    /// The label set for the headline values that fillTable writes as plain text.
    /// </summary>
    [Serializable]
    public class MainParams
    {
        public UILabel Lblevel;
        public UILabel lbExp;
        public UILabel lbSpeed;
        public UILabel lbEnergy;
        public UILabel lbEnergySpeed;
        public UILabel lbAttk;
        public UILabel lbDoubleAttkMonsterChance;
    }

    /// <summary>
    /// One bonus row holding separate equipment and skills amounts; each change rewrites all three
    /// labels, and the total label shows their sum.
    /// </summary>
    [Serializable]
    public class Record
    {
        public UILabel LbValueEqip;
        public UILabel lbValueSkils;
        public UILabel lbValueTotal;
        public RecordValueFormat Format = new RecordValueFormat();
        /// <summary>
        /// Label color for values of zero or less; any value above zero turns the label green.
        /// </summary>
        public Color32 COLOR_LABEL_DEFAULT = new Color32(172, 172, 172, 172);

        private EquipValue Values = new EquipValue();

        /// <summary>
        /// Overwrites the stored amounts. Equip or Skills sets that part and zeroes the other,
        /// while All sets both parts to amount, so SetValue(0, All) clears the row.
        /// </summary>
        public void SetValue(float amount, RecordTypeValue type)
        {
            switch (type)
            {
                case RecordTypeValue.Equip:
                    Values.Skils = 0;
                    Values.Equip = amount;
                    break;
                case RecordTypeValue.Skills:
                    Values.Skils = amount;
                    Values.Equip = 0;
                    break;
                case RecordTypeValue.All:
                    Values.Skils = amount;
                    Values.Equip = amount;
                    break;
            }
            ShowRecord(type);
        }

        /// <summary>
        /// Adds to the stored amounts without resetting them; All adds amount to both parts, so the
        /// total grows by twice the amount.
        /// </summary>
        public void IncValue(float amount, RecordTypeValue type)
        {
            switch (type)
            {
                case RecordTypeValue.Equip:
                    Values.Equip += amount;
                    break;
                case RecordTypeValue.Skills:
                    Values.Skils += amount;
                    break;
                case RecordTypeValue.All:
                    Values.Skils += amount;
                    Values.Equip += amount;
                    break;
            }
            ShowRecord(type);
        }
        
        private void ShowRecord(RecordTypeValue type)
        {
            SetLabel(LbValueEqip, Values.Equip, type);
            SetLabel(lbValueSkils, Values.Skils, type);
            SetLabel(lbValueTotal, Values.Total, type);
        }

        /// <summary>
        /// A null label is skipped, so a row can show only some of its columns. Procent rounds to
        /// four places before multiplying by 100, so 0.12504 shows as 12.5%; Count prints the raw
        /// value; any other format leaves the text as 0.
        /// </summary>
        private void SetLabel(UILabel label, float value, RecordTypeValue type)
        {
            if (label == null) return;
            string valueText = "0" ;
            switch (Format)
            {
                case RecordValueFormat.Procent:
                    valueText = Math.Round(value, 4) *100+"%" ;
                    break;
                case RecordValueFormat.Count:
                    valueText = value+"" ;
                    break;
            }
            label.text = valueText;
            label.color = value > 0 ? Color.green : (Color)COLOR_LABEL_DEFAULT;
        }

        /// <summary>
        /// Total is computed on every read, so it always equals Equip plus Skils.
        /// </summary>
        private class EquipValue
        {
            public float Equip;
            public float Skils;
            public float Total { get { return Equip + Skils; } }
        }
    }

    /// <summary>
    /// An extension on any object: it finds the public fields whose declared type is exactly Record
    /// by reflection and calls SetValue(0, All) on each. Each of those fields must hold an
    /// instance, because a null one fails at the SetValue call.
    /// </summary>
    public static class RecordHelper
    {
        public static void AllRecordsSetValue(this object Some, float amount, RecordTypeValue type)
        {
            var fields = Some.GetType().GetFields();
            foreach (var item in fields)
            {
                if (item.FieldType == typeof(Record))
                {
                    var record = (Record)item.GetValue(Some);
                    record.SetValue(0,RecordTypeValue.All);
                }
            }
        }
    }

    /// <summary>
    /// Rows fed by fillBonuses from wear-item and talent bonuses.
    /// </summary>
    [Serializable]
    public class Common
    {
        public Record SquadAttack;
        public Record SquadDefence;
        public Record TroopsCapacity;
        public Record SquadSpeed;
        public Record MaxSquadSize;// Максимальный размер отряда
        public Record MaxDefBuildings;// Увеличение количества стационарной техники
        public Record CompanyAttackSlots;// Увеличение максимального количества атак
        public Record ExtraMarches;// Бонус на увеличение маршей
        public Record FillStorageSpeed;
        public Record FillStorageDiamondsSpeed;
        public Record ChanceHospital;
    }

    /// <summary>
    /// One shape is reused for six lists, and not every row is fed in every list; AttackTroopList,
    /// for example, has no code for DefenceBuilding, so rows without a code stay at zero after
    /// fillZerroTable.
    /// </summary>
    [Serializable]
    public class TroopsList
    {
        public Record Infantry;
        public Record LightTech;
        public Record HeavyTech;
        public Record Aviation;
        public Record Sabotour;
        public Record RocketLauncher;
        public Record DefenceBuilding;
    }

    [Serializable]
    public class GrowthTime
    {
        public Record BuildingInside;
        public Record BuildingResource;
        public Record BuildBaseDepartment;
        public Record Research;
        public Record TroopsUpgrade;
        
    }

    [Serializable]
    public class GrowthCost
    {
        public Record BuildingInside;
        public Record BuildingResource;
        public Record BuildBaseDepartment;
        public Record Research;
        public Record TroopsUpgrade;
        public Record TroopsRecovery;
    }

    [Serializable]
    public class Production
    {
        public Record Fuel;
        public Record Metal;
        public Record Money;
        public Record Energy;
        public Record Plastic;
    }

    [Serializable]
    public class GrowthCapacity
    {
        public Record Stories;
        public Record StrategyStore;
        public Record RecoveryCenter;
    }

    [Serializable]
    public class Vehicles
    {
        public Record VehiclesSpeed;
        public Record VehiclesCapacity;
    }

    /// <summary>
    /// Hero-wide rows; this is the only group fed by fillGeneralScinesBonuses, and so the only one
    /// that shows science bonuses.
    /// </summary>
    [Serializable]
    public class General
    {
        public Record Speed;
        public Record Attack;
        public Record MaxEnergy;
        public Record EnergyRestoreSpeed;
        public Record TweenDamageChance;
        public Record EnergyCosts;
        public Record ChanceNotCaptivity;
        public Record ChanceCaptivity;
        public Record MaxCountOnCaptivity;
        public Record TimeOnCaptivity;
        public Record TimeEnimyOnCaptivity;
        public Record RestoreTime;
        public Record ExpForPvP;
        public Record ExpForSabotage;
        
        
    }
}
