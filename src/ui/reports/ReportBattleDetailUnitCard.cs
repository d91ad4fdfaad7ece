/*
 * Fills one card of a battle report with a single entry: an attacker or defender user, an attacker
 * or defender hero, a troop unit on either side, or a damaged defender building. Each public Set
 * method first calls HideDetails, which nulls all five data fields and hides every content panel,
 * then shows one panel, stores its data and returns the card for chaining. For troop units,
 * SetUnitStats sums percentage bonuses from research levels, army bonuses and smith bonuses into
 * float fields. The private label getters then read the stored data or those sums, returning null
 * when the data they need is absent or a bonus is zero. The click handlers open a profile chosen
 * by comparing the stored user's id with the current player's id.
 */
namespace dalbelix.ui.reports
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using com.synelix.proto;
    using dalbelix.components;
    using dalbelix.data;
    using dalbelix.data.model;
    using dalbelix.ui.player_profile;
    using UnityEngine;

    /// <summary>
    /// A report card control; getType reports it as a SliderCard, and a single instance is reused
    /// by calling whichever Set method matches the entry to show.
    /// </summary>
    public class ReportBattleDetailUnitCard : dalbelix.components.Control
    {
        /// <summary>
        /// Unity serializes private fields that carry SerializeField, so these widget references
        /// are assigned in the scene or prefab and are not set anywhere in this class.
        /// </summary>
        [SerializeField]
        private dalbelix.components.ManagedLabel lblDefenderBuildingNameLabel;
        [SerializeField]
        private UISprite spriteUserBG;
        [SerializeField]
        private UISprite spriteAttackerUserImage;
        [SerializeField]
        private UISprite spriteAttackerUserVipImage;
        [SerializeField]
        private UISprite spriteAttackerHeroImage;
        [SerializeField]
        private UISprite spriteColliderAttackerUnitImage;
        [SerializeField]
        private UISprite spriteDefenderUserImage;
        [SerializeField]
        private UISprite spriteDefenderUserVipImage;
        [SerializeField]
        private UISprite spriteDefenderHeroImage;
        [SerializeField]
        private UISprite spriteColliderDefenderUnitImage;
        [SerializeField]
        private UISprite spriteDefenderBuildingImage;
        [SerializeField]
        private GameObject goAttackerUser;
        [SerializeField]
        private GameObject goAttackerUserBorderVipImage;
        [SerializeField]
        private GameObject goAttackerHero;
        [SerializeField]
        private GameObject goAttackerUnit;
        [SerializeField]
        private GameObject goAttackerLvlPanel;
        [SerializeField]
        private GameObject goDefenderUser;
        [SerializeField]
        private GameObject goDefenderUserBorderVipImage;
        [SerializeField]
        private GameObject goDefenderHero;
        /// <summary>
        /// Shown only for a captured defender hero; HideDetails does not touch it, so
        /// SetDefenderHero sets it explicitly on every call.
        /// </summary>
        [SerializeField]
        private GameObject goHeroCaptureFrame;
        [SerializeField]
        private GameObject goDefenderUnit;
        [SerializeField]
        private GameObject goDefenderLvlPanel;
        [SerializeField]
        private GameObject goDefenderBuilding;

        /// <summary>
        /// One object per VIP level in level order: the object at index Level - 1 is the one shown,
        /// so a level-3 VIP shows element 2.
        /// </summary>
        public List<GameObject> AttackerVipNums = new List<GameObject>();
        public List<GameObject> DefenderVipNums = new List<GameObject>();

        /// <summary>
        /// HideDetails nulls all of these, so after any Set call only the data for the current
        /// entry is non-null; a unit entry sets both _member and _memberTroop. The label getters
        /// use these nulls to decide which labels return text.
        /// </summary>
        [NonSerialized]
        private UserReportDetail _user = null;
        [NonSerialized]
        private BattleHeroDetails _hero = null;
        [NonSerialized]
        private BattleRecordMember _member = null;
        [NonSerialized]
        private BattleRecordMemberTroop _memberTroop = null;
        [NonSerialized]
        private BattleRecordMemberDestruction _destruction = null;

        /// <summary>
        /// Bonus sums rebuilt by SetUnitStats on each unit call. HideDetails does not reset them,
        /// so after a later user, hero or building call they still hold the last unit's values, and
        /// their getters still return text.
        /// </summary>
        private float attackBonus = 0;
        private float defenceBonus = 0;
        private float defenceInfBonus = 0;
        private float defenceCavBonus = 0;
        private float defenceArchBonus = 0;
        private float defenceMageBonus = 0;
        private float upkeepBonus = 0;
        private float speedBonus = 0;
        private float capacityBonus = 0;
        /// <summary>
        /// When false, the total and remaining troop count labels show "???"; killed and wounded
        /// counts are still shown.
        /// </summary>
        private bool _showTroops = false;

        public ReportBattleDetailUnitCard()
        {
        }

        public override dalbelix.components.ControlType getType()
        {
            return dalbelix.components.ControlType.SliderCard;
        }

        /// <summary>
        /// Avatar comes from the user's avatar id when UserId is positive; a zero or negative id
        /// shows the "rebel_1" image instead. The shared background is unflipped for the attacker
        /// side.
        /// </summary>
        public ReportBattleDetailUnitCard SetAttackerUser(UserReportDetail user, bool isWinner)
        {
            HideDetails();
            this.goAttackerUser.SetActive(true);
            this.spriteUserBG.gameObject.SetActive(true);
            this.spriteUserBG.flip = UIBasicSprite.Flip.Nothing;
            this._user = user;
            if (user.UserId > 0)
            {
                dalbelix.components.KHAWUIHelper.setControlImage(this.spriteAttackerUserImage, dalbelix.components.KHAWUIHelper.getUserAvatar(this._user.UserAvatar));
            }
            else
            {
                dalbelix.components.KHAWUIHelper.setControlImage(this.spriteAttackerUserImage, "rebel_1");
            }
            // The VIP border is shown for any positive VIP value. If that value has no entry in
            // vipsDict, the border stays visible but the icon and level objects keep whatever
            // state an earlier call left.
            if (this._user.UserVip > 0)
            {
                this.goAttackerUserBorderVipImage.SetActive(true);
                if (GameStateStatic.vipsDict.ContainsKey(this._user.UserVip))
                {
                    Vip vip = GameStateStatic.vipsDict[this._user.UserVip];
                    // FType 1 and 2 pick the VIP or prestige icon; any other FType leaves the icon
                    // sprite unchanged.
                    if (vip.FType == 1)
                    {
                        dalbelix.components.KHAWUIHelper.setControlImage(this.spriteAttackerUserVipImage, "gui_icon_vip_mob");
                    }
                    else if (vip.FType == 2)
                    {
                        dalbelix.components.KHAWUIHelper.setControlImage(this.spriteAttackerUserVipImage, "gui_icon_prestige_mob");
                    }
                    // Hide every level object first so only one is active. If vip.Level is greater
                    // than the number of objects, none is shown; with five objects and Level 7 the
                    // card shows the border and icon with no level number.
                    foreach (GameObject item in this.AttackerVipNums)
                    {
                        item.SetActive(false);
                    }
                    if (this.AttackerVipNums.Count >= vip.Level)
                    {
                        this.AttackerVipNums[vip.Level - 1].SetActive(true);
                    }
                }
            }
            else
            {
                this.goAttackerUserBorderVipImage.SetActive(false);
            }
            // Winner or loser is shown only by the background glow colour: green for the winner,
            // red otherwise.
            if (isWinner)
            {
                dalbelix.components.KHAWUIHelper.setControlImage(this.spriteUserBG, "report_green_glow_left");
            }
            else
            {
                dalbelix.components.KHAWUIHelper.setControlImage(this.spriteUserBG, "report_red_glow_left");
            }
            return this;
        }

        /// <summary>
        /// Same steps as SetAttackerUser but with the defender widgets and DefenderVipNums.
        /// </summary>
        public ReportBattleDetailUnitCard SetDefenderUser(UserReportDetail user, bool isWinner)
        {
            HideDetails();
            this.goDefenderUser.SetActive(true);
            this.spriteUserBG.gameObject.SetActive(true);
            // The background is flipped horizontally, so the same left-facing glow sprites chosen
            // below face the defender's side.
            this.spriteUserBG.flip = UIBasicSprite.Flip.Horizontally;
            this._user = user;
            if (this._user.UserId > 0)
            {
                dalbelix.components.KHAWUIHelper.setControlImage(this.spriteDefenderUserImage, dalbelix.components.KHAWUIHelper.getUserAvatar(this._user.UserAvatar));
            }
            else
            {
                dalbelix.components.KHAWUIHelper.setControlImage(this.spriteDefenderUserImage, "rebel_1");
            }
            if (this._user.UserVip > 0)
            {
                this.goDefenderUserBorderVipImage.SetActive(true);
                if (GameStateStatic.vipsDict.ContainsKey(this._user.UserVip))
                {
                    Vip vip = GameStateStatic.vipsDict[this._user.UserVip];
                    if (vip.FType == 1)
                    {
                        dalbelix.components.KHAWUIHelper.setControlImage(this.spriteDefenderUserVipImage, "gui_icon_vip_mob");
                    }
                    else if (vip.FType == 2)
                    {
                        dalbelix.components.KHAWUIHelper.setControlImage(this.spriteDefenderUserVipImage, "gui_icon_prestige_mob");
                    }
                    foreach (GameObject item in this.DefenderVipNums)
                    {
                        item.SetActive(false);
                    }
                    if (this.DefenderVipNums.Count >= vip.Level)
                    {
                        this.DefenderVipNums[vip.Level - 1].SetActive(true);
                    }
                }
            }
            else
            {
                this.goDefenderUserBorderVipImage.SetActive(false);
            }

            if (isWinner)
            {
                dalbelix.components.KHAWUIHelper.setControlImage(this.spriteUserBG, "report_green_glow_left");
            }
            else
            {
                dalbelix.components.KHAWUIHelper.setControlImage(this.spriteUserBG, "report_red_glow_left");
            }
            return this;
        }

        /// <summary>
        /// Gender 0 picks the female hero avatar and any other value the male one. The hero is
        /// stored for the level and experience labels.
        /// </summary>
        public ReportBattleDetailUnitCard SetAttackerHero(BattleHeroDetails hero, int gender)
        {
            HideDetails();
            dalbelix.components.KHAWUIHelper.setControlImage(this.spriteAttackerHeroImage, gender == 0 ? CommonConstants.AvatarHero.AVATAR_FEMALE : CommonConstants.AvatarHero.AVATAR_MALE);
            this.goAttackerHero.SetActive(true);
            this._hero = hero;
            return this;
        }

        /// <summary>
        /// Like SetAttackerHero, plus the capture frame, which is set in both branches because
        /// HideDetails leaves it as it was.
        /// </summary>
        public ReportBattleDetailUnitCard SetDefenderHero(BattleHeroDetails hero, int gender, bool captured = false)
        {
            HideDetails();
            dalbelix.components.KHAWUIHelper.setControlImage(this.spriteDefenderHeroImage, gender == 0 ? CommonConstants.AvatarHero.AVATAR_FEMALE : CommonConstants.AvatarHero.AVATAR_MALE);
            if (captured)
            {
                this.goHeroCaptureFrame.SetActive(true);

            }
            else
            {
                this.goHeroCaptureFrame.SetActive(false);

            }
            this.goDefenderHero.SetActive(true);
            this._hero = hero;
            return this;
        }

        /// <summary>
        /// Both data objects must be stored before SetUnitStats runs, because it reads _member and
        /// _memberTroop.
        /// </summary>
        public ReportBattleDetailUnitCard SetAttackerUnit(BattleRecordMember member, BattleRecordMemberTroop memberTroop, bool showTroops = true)
        {
            HideDetails();
            this.goAttackerUnit.SetActive(true);
            this._member = member;
            this._memberTroop = memberTroop;
            this._showTroops = showTroops;
            SetUnitStats();
            // The troop must exist in troopsDict under getTroopId(); a missing key makes the
            // dictionary indexer throw.
            dalbelix.components.KHAWUIHelper.setControlImage(this.spriteColliderAttackerUnitImage, TroopExt.GetImageIcon(GameStateStatic.troopsDict[_memberTroop.getTroopId()]));
            // The level panel is shown only for levels above zero; HideDetails does not hide it,
            // so both branches set it.
            if (_memberTroop.TroopLevel > 0)
            {
                this.goAttackerLvlPanel.SetActive(true);
            }
            else
            {
                this.goAttackerLvlPanel.SetActive(false);
            }
            return this;
        }

        /// <summary>
        /// Mirror of SetAttackerUnit for the defender's unit widgets and level panel.
        /// </summary>
        public ReportBattleDetailUnitCard SetDefenderUnit(BattleRecordMember member, BattleRecordMemberTroop memberTroop, bool showTroops = true)
        {
            HideDetails();
            this.goDefenderUnit.SetActive(true);
            this._member = member;
            this._memberTroop = memberTroop;
            this._showTroops = showTroops;
            SetUnitStats();
            dalbelix.components.KHAWUIHelper.setControlImage(this.spriteColliderDefenderUnitImage, TroopExt.GetImageIcon(GameStateStatic.troopsDict[_memberTroop.getTroopId()]));
            if (_memberTroop.TroopLevel > 0)
            {
                this.goDefenderLvlPanel.SetActive(true);
            }
            else
            {
                this.goDefenderLvlPanel.SetActive(false);
            }
            return this;
        }

        public ReportBattleDetailUnitCard SetDefenderBuilding(BattleRecordMemberDestruction destruction)
        {
            HideDetails();
            this.goDefenderBuilding.SetActive(true);
            this._destruction = destruction;
            // Takes the first building whose FType equals the destruction's BuildingType; LINQ
            // First throws InvalidOperationException when none matches.
            Building building = GameStateStatic.buildingsDict.Values.First(x => x.FType == _destruction.BuildingType);
            dalbelix.components.KHAWUIHelper.setControlImage(this.spriteDefenderBuildingImage, BuildingExt.GetImageIcon(building));
            // The label is given the building's server-side name string rather than a literal.
            this.lblDefenderBuildingNameLabel.setServerString(building.Name);
            return this;
        }

        public override void ShowControl()
        {
            base.ShowControl();
        }

        /// <summary>
        /// Resets the card to its empty state before a new entry. It does not touch the VIP borders
        /// and level objects, the capture frame, the unit level panels or the bonus sums; the Set
        /// methods that use those set them themselves.
        /// </summary>
        private void HideDetails()
        {
            this._user = null;
            this._hero = null;
            this._member = null;
            this._memberTroop = null;
            this._destruction = null;
            this.goAttackerUser.SetActive(false);
            this.goAttackerHero.SetActive(false);
            this.goAttackerUnit.SetActive(false);
            this.goDefenderUser.SetActive(false);
            this.goDefenderHero.SetActive(false);
            this.goDefenderUnit.SetActive(false);
            this.goDefenderBuilding.SetActive(false);
            this.spriteUserBG.gameObject.SetActive(false);
        }

        /// <summary>
        /// Sums all bonuses for the stored unit. The nine sums are zeroed first, so values from an
        /// earlier unit never carry over into this one. Research adds attack upgrade type 1 at
        /// AttackLevel and defence type 2 at DefenceLevel, then army bonus types 2 and 3 apply to
        /// every troop.
        /// </summary>
        private void SetUnitStats()
        {
            attackBonus = 0;
            defenceBonus = 0;
            defenceInfBonus = 0;
            defenceCavBonus = 0;
            defenceArchBonus = 0;
            defenceMageBonus = 0;
            upkeepBonus = 0;
            speedBonus = 0;
            capacityBonus = 0;

            attackBonus += dalbelix.data.model.ResearchHelper.GetUnitUpgradeBonusAmountByTypeAndLevel(_memberTroop.TroopId, 1, _memberTroop.AttackLevel);
            defenceBonus += dalbelix.data.model.ResearchHelper.GetUnitUpgradeBonusAmountByTypeAndLevel(_memberTroop.TroopId, 2, _memberTroop.DefenceLevel);
            attackBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 2);
            defenceBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 3);
            // The tier-keyed tables add a further bonus type only for tiers they list; a tier
            // missing from a table adds nothing.
            if (Bonus.ATTACK_TROOPS_BONUS_TYPES.ContainsKey(TroopHelper.getTroopTierById(_memberTroop.TroopId)))
            {
                attackBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, Bonus.ATTACK_TROOPS_BONUS_TYPES[TroopHelper.getTroopTierById(_memberTroop.TroopId)]);
            }
            if (Bonus.DEFENCE_TROOPS_BONUS_TYPES.ContainsKey(TroopHelper.getTroopTierById(_memberTroop.TroopId)))
            {
                defenceBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, Bonus.DEFENCE_TROOPS_BONUS_TYPES[TroopHelper.getTroopTierById(_memberTroop.TroopId)]);
            }

            // For types 1, 2, 3 and 11 this adds a type-specific attack bonus and the smith bonus
            // at index 0, 1, 2 and 2. Each smith index is guarded by a count check, so a shorter
            // BonusesSmith list skips it. It then adds a type-specific defence bonus and copies
            // the total into all four per-target defence sums.
            switch (_memberTroop.Type)
            {
                case 1:
                    // INFANTRY
                    attackBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 27);
                    if (_member.BonusesSmith.Count > 0)
                    {
                        attackBonus += _member.BonusesSmith[0].Amount;
                    }
                    defenceBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 30);
                    // The per-target sums start at zero, so each ends equal to defenceBonus: a
                    // total of 0.15 gives 0.15 for infantry, cavalry, archer and mage alike.
                    defenceInfBonus += defenceBonus;
                    defenceCavBonus += defenceBonus;
                    defenceArchBonus += defenceBonus;
                    defenceMageBonus += defenceBonus;
                    break;
                case 2:
                    // CAVALRY
                    attackBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 28);
                    if (_member.BonusesSmith.Count > 1)
                    {
                        attackBonus += _member.BonusesSmith[1].Amount;
                    }
                    defenceBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 31);
                    defenceInfBonus += defenceBonus;
                    defenceCavBonus += defenceBonus;
                    defenceArchBonus += defenceBonus;
                    defenceMageBonus += defenceBonus;
                    break;
                case 3:
                    // ARCHER
                    attackBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 29);
                    if (_member.BonusesSmith.Count > 2)
                    {
                        attackBonus += _member.BonusesSmith[2].Amount;
                    }
                    defenceBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 32);
                    defenceInfBonus += defenceBonus;
                    defenceCavBonus += defenceBonus;
                    defenceArchBonus += defenceBonus;
                    defenceMageBonus += defenceBonus;
                    break;
                case 11:
                    // MAGIC
                    attackBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 365);
                    // Magic units read the same smith slot as archers, index 2.
                    if (_member.BonusesSmith.Count > 2)
                    {
                        attackBonus += _member.BonusesSmith[2].Amount;
                    }
                    defenceBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 366);
                    defenceInfBonus += defenceBonus;
                    defenceCavBonus += defenceBonus;
                    defenceArchBonus += defenceBonus;
                    defenceMageBonus += defenceBonus;
                    break;
                // Type 10 receives only a defence bonus, type 103, and no type-specific attack
                // bonus or smith bonus.
                case 10:
                    defenceBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 103);
                    defenceInfBonus += defenceBonus;
                    defenceCavBonus += defenceBonus;
                    defenceArchBonus += defenceBonus;
                    defenceMageBonus += defenceBonus;
                    break;
                // Types 4 and 5 get only attack bonus type 154. Their four per-target defence sums
                // stay zero, so those bonus labels return null.
                case 4:
                case 5:
                    attackBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 154);
                    break;
                default:
                    break;
            }


            // Speed bonus type 165 and capacity bonus type 14 apply to every troop type, before
            // the type-specific additions below.
            speedBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 165);
            if (Bonus.SPEED_TROOPS_BONUS_TYPES.ContainsKey(TroopHelper.getTroopTierById(_memberTroop.TroopId)))
            {
                speedBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, Bonus.SPEED_TROOPS_BONUS_TYPES[TroopHelper.getTroopTierById(_memberTroop.TroopId)]);
            }
            capacityBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 14);

            // Upkeep reductions and the extra speed and capacity bonuses exist only for types 1,
            // 2, 3 and 11; every other type keeps only the general speed, tier speed and capacity
            // sums.
            switch (_memberTroop.Type)
            {
                case 1:
                    // INFANTRY
                    upkeepBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 131);
                    if (Bonus.REDUCTION_INFANTRY_UPKEEP_TIER_BONUS_TYPES.ContainsKey(TroopHelper.getTroopTierById(_memberTroop.TroopId)))
                    {
                        upkeepBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, Bonus.REDUCTION_INFANTRY_UPKEEP_TIER_BONUS_TYPES[TroopHelper.getTroopTierById(_memberTroop.TroopId)]);
                    }
                    speedBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 140);
                    capacityBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 151);
                    break;
                case 2:
                    // CAVALRY
                    upkeepBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 132);
                    if (Bonus.REDUCTION_CAVALRY_UPKEEP_TIER_BONUS_TYPES.ContainsKey(TroopHelper.getTroopTierById(_memberTroop.TroopId)))
                    {
                        upkeepBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, Bonus.REDUCTION_CAVALRY_UPKEEP_TIER_BONUS_TYPES[TroopHelper.getTroopTierById(_memberTroop.TroopId)]);
                    }
                    speedBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 156);
                    capacityBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 164);
                    break;
                case 3:
                    // ARCHER
                    upkeepBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 133);
                    if (Bonus.REDUCTION_RANGE_UPKEEP_TIER_BONUS_TYPES.ContainsKey(TroopHelper.getTroopTierById(_memberTroop.TroopId)))
                    {
                        upkeepBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, Bonus.REDUCTION_RANGE_UPKEEP_TIER_BONUS_TYPES[TroopHelper.getTroopTierById(_memberTroop.TroopId)]);
                    }
                    speedBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 141);
                    capacityBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 160);
                    break;
                case 11:
                    // MAGIC
                    upkeepBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 459);
                    if (Bonus.REDUCTION_MAGIC_UPKEEP_TIER_BONUS_TYPES.ContainsKey(TroopHelper.getTroopTierById(_memberTroop.TroopId)))
                    {
                        upkeepBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, Bonus.REDUCTION_MAGIC_UPKEEP_TIER_BONUS_TYPES[TroopHelper.getTroopTierById(_memberTroop.TroopId)]);
                    }
                    speedBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 465);
                    capacityBonus += Bonus.getBonusAmountByTypeFromBattleArmy(_member, 368);
                    break;
                default:
                    break;
            }

            // Upkeep bonuses are reductions, so the sum is negated: a 0.10 total becomes -0.10,
            // and its label then gets no "+" prefix.
            upkeepBonus *= -1;
        }

        /// <summary>
        /// The hero label getters return null unless a hero entry is stored.
        /// </summary>
        private string getLevelCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._hero == null)
            {
                return null;
            }
            return this._hero.getLevel().ToString();
        }

        private string getUserNameLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._user == null)
            {
                return null;
            }
            return this._user.getUserName();
        }

        private string getGainExpLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._hero == null)
            {
                return null;
            }
            // Fills the localized GAIN_EXPERIENCE format with the hero's experience value.
            return string.Format(Localization.Get("GAIN_EXPERIENCE"), this._hero.getExp());
        }

        private string getUnitNameLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._memberTroop == null)
            {
                return null;
            }
            // The level suffix is added only for positive levels: level 3 gives the troop name,
            // then " 3 " and the localized LVL text.
            string lv = string.Empty;
            if (this._memberTroop.TroopLevel > 0)
            {
                lv = " " + this._memberTroop.TroopLevel + " " + Localization.Get("LVL");
            }
            return dalbelix.data.model.TroopExt.GetName(GameStateStatic.troopsDict[_memberTroop.getTroopId()]) + lv;
        }

        private string getLvlLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._memberTroop == null)
            {
                return null;
            }
            // Unlike the unit name, this has no positive-level check, so level 0 still gives "0 "
            // and the LVL text.
            return this._memberTroop.TroopLevel + " " + Localization.Get("LVL");
        }

        private string getTotalTroopsCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._memberTroop == null)
            {
                return null;
            }
            if (!this._showTroops)
            {
                return "???";
            }
            return this._memberTroop.TroopCount.ToString();
        }

        private string getKilledTroopsCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._memberTroop == null)
            {
                return null;
            }
            return this._memberTroop.TroopLost.ToString();
        }

        private string getWoundedTroopsCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._memberTroop == null)
            {
                return null;
            }
            return this._memberTroop.TroopWounded.ToString();
        }

        private string getRemainTroopsCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._memberTroop == null)
            {
                return null;
            }
            if (!this._showTroops)
            {
                return "???";
            }
            // Remaining equals total minus killed minus wounded: 100 sent, 20 lost and 30 wounded
            // gives 50. The result is not clamped at zero.
            return (this._memberTroop.TroopCount - this._memberTroop.TroopLost - this._memberTroop.TroopWounded).ToString();
        }

        private string getWasLevelLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._destruction == null)
            {
                return null;
            }
            // Unlike the troop level labels, no space is placed between the number and the LVL
            // text.
            return this._destruction.PreviousLevel + Localization.Get("LVL");
        }

        private string getBecomesLevelLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._destruction == null)
            {
                return null;
            }
            return this._destruction.NewLevel + Localization.Get("LVL");
        }

        private string getAttackCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._memberTroop == null)
            {
                return null;
            }
            // Types 4 and 5 show the troop's Destruction value instead of Attack, the same types
            // whose attack bonus comes from type 154.
            if (_memberTroop.Type == 5 || _memberTroop.Type == 4)
            {
                return GameStateStatic.troopsDict[_memberTroop.TroopId].Destruction.ToString();
            }
            else
            {
                return GameStateStatic.troopsDict[_memberTroop.TroopId].Attack.ToString();
            }
        }

        /// <summary>
        /// Every bonus label uses this format: null when the sum is zero, otherwise "(" then "+"
        /// for positive sums, then the helper's percent text, then ")". These getters read only the
        /// sums, not _memberTroop.
        /// </summary>
        private string getBonusAttackCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this.attackBonus == 0)
            {
                return null;
            }
            string result = "(";
            if (this.attackBonus > 0)
            {
                result += "+";
            }
            result += DALBELIXHelper.PercentsAsString(this.attackBonus) + ")";
            return result;
        }

        private string getDefenceInfantryCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._memberTroop == null)
            {
                return null;
            }
            return GameStateStatic.troopsDict[_memberTroop.TroopId].DefenceInf.ToString();
        }

        private string getBonusDefenceInfantryCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this.defenceInfBonus == 0)
            {
                return null;
            }
            string result = "(";
            if (this.defenceInfBonus > 0)
            {
                result += "+";
            }
            result += DALBELIXHelper.PercentsAsString(this.defenceInfBonus) + ")";
            return result;
        }

        /// <summary>
        /// This label shows the troop's DefenceCav value, and its bonus label reads
        /// defenceCavBonus.
        /// </summary>
        private string getDefenceArtilleryCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._memberTroop == null)
            {
                return null;
            }
            return GameStateStatic.troopsDict[_memberTroop.TroopId].DefenceCav.ToString();
        }

        private string getBonusDefenceArtilleryCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this.defenceCavBonus == 0)
            {
                return null;
            }
            string result = "(";
            if (this.defenceCavBonus > 0)
            {
                result += "+";
            }
            result += DALBELIXHelper.PercentsAsString(this.defenceCavBonus) + ")";
            return result;
        }

        /// <summary>
        /// This label shows the troop's DefenceRan value, and its bonus label reads
        /// defenceArchBonus.
        /// </summary>
        private string getDefenceMachineryCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._memberTroop == null)
            {
                return null;
            }
            return GameStateStatic.troopsDict[_memberTroop.TroopId].DefenceRan.ToString();
        }

        private string getBonusDefenceMachineryCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this.defenceArchBonus == 0)
            {
                return null;
            }
            string result = "(";
            if (this.defenceArchBonus > 0)
            {
                result += "+";
            }
            result += DALBELIXHelper.PercentsAsString(this.defenceArchBonus) + ")";
            return result;
        }

        /// <summary>
        /// This label shows the troop's DefenceMag value, and its bonus label reads
        /// defenceMageBonus.
        /// </summary>
        private string getDefenceAviationCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._memberTroop == null)
            {
                return null;
            }
            return GameStateStatic.troopsDict[_memberTroop.TroopId].DefenceMag.ToString();
        }

        private string getBonusDefenceAviationCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this.defenceMageBonus == 0)
            {
                return null;
            }
            string result = "(";
            if (this.defenceMageBonus > 0)
            {
                result += "+";
            }
            result += DALBELIXHelper.PercentsAsString(this.defenceMageBonus) + ")";
            return result;
        }

        private string getSpeedCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._memberTroop == null)
            {
                return null;
            }
            return GameStateStatic.troopsDict[_memberTroop.TroopId].Speed.ToString();
        }

        private string getBonusSpeedCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this.speedBonus == 0)
            {
                return null;
            }
            string result = "(";
            if (this.speedBonus > 0)
            {
                result += "+";
            }
            result += DALBELIXHelper.PercentsAsString(this.speedBonus) + ")";
            return result;
        }

        private string getCapacityCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._memberTroop == null)
            {
                return null;
            }
            return GameStateStatic.troopsDict[_memberTroop.TroopId].Capacity.ToString();
        }

        private string getBonusCapacityCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this.capacityBonus == 0)
            {
                return null;
            }
            string result = "(";
            if (this.capacityBonus > 0)
            {
                result += "+";
            }
            result += DALBELIXHelper.PercentsAsString(this.capacityBonus) + ")";
            return result;
        }

        private string getUpkeepCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this._memberTroop == null)
            {
                return null;
            }
            return GameStateStatic.troopsDict[_memberTroop.TroopId].Upkeep.ToString();
        }

        private string getBonusUpkeepCountLabelText(dalbelix.components.ManagedLabel mLabel)
        {
            if (this.upkeepBonus == 0)
            {
                return null;
            }
            string result = "(";
            if (this.upkeepBonus > 0)
            {
                result += "+";
            }
            result += DALBELIXHelper.PercentsAsString(this.upkeepBonus) + ")";
            return result;
        }

        /// <summary>
        /// Clicking the current player's own image opens their own profile. Any other positive id
        /// opens the enemy profile for that id, and a zero or negative id, shown with the rebel
        /// image, opens nothing. It returns true in every case.
        /// </summary>
        private bool attackerUserImageClick(GameObject go)
        {
            if (GameState.selfUserId == this._user.UserId)
            {
                Controls.get<UserProfileControl>().SetParentControl(this).ShowControl();
            }
            else
            {
                if (this._user.UserId > 0)
                {
                    Controls.get<UserProfileEnemyControl>().SetParentControl(this).SetUser(this._user.UserId).ShowControl();
                }
            }
            return true;
        }

        /// <summary>
        /// Same choice of profile as attackerUserImageClick, using the same stored user.
        /// </summary>
        private bool defenderUserImageClick(GameObject go)
        {
            if (GameState.selfUserId == this._user.UserId)
            {
                Controls.get<UserProfileControl>().SetParentControl(this).ShowControl();
            }
            else
            {
                if (this._user.UserId > 0)
                {
                    Controls.get<UserProfileEnemyControl>().SetParentControl(this).SetUser(this._user.UserId).ShowControl();
                }
            }
            return true;
        }
    }
}
