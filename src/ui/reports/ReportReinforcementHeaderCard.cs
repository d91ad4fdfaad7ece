/*
 * Fills one side of a battle report header, either the attacker or the defender, from a protobuf
 * battle record, and drives its panels. A caller picks a side with SetAttacker or SetDefender. The
 * setter stores the member, flags and resources in fields and sets the avatar, VIP badge, bonuses
 * button and green or red background at once. ShowControl must follow, because it totals troop,
 * killed and wounded counts from the stored member. The label getters read these fields, the arrow
 * handlers rotate the troops, resources and materials panels, and HideControl removes the material
 * cards that SetAttacker added.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.player_profile;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.ui.reports
{
    public class ReportReinforcementHeaderCard : Control
    {
        [SerializeField]
        UISprite spriteAttackerBG;
        [SerializeField]
        UISprite spriteAttackerHeroImage;
        [SerializeField]
        UISprite spriteAttackerHeroVipImage;

        [SerializeField]
        UISprite spriteDefenderBG;
        [SerializeField]
        UISprite spriteDefenderHeroImage;
        [SerializeField]
        UISprite spriteDefenderHeroVipImage;

        [SerializeField]
        GameObject goAttacker;
        [SerializeField]
        GameObject goTroopsPanel;
        [SerializeField]
        GameObject goResourcesPanel;
        [SerializeField]
        GameObject goMaterialsPanel;
        [SerializeField]
        GameObject goMaterialsGrid;
        [SerializeField]
        GameObject goAttackerHeroBorderVipImage;

        [SerializeField]
        GameObject goDefender;
        
        [SerializeField]
        GameObject goDefenderHeroBorderVipImage;

        [SerializeField]
        GameObject goAttackerGreenBG;
        [SerializeField]
        GameObject goAttackerRedBG;
        [SerializeField]
        GameObject goDefenderGreenBG;
        [SerializeField]
        GameObject goDefenderRedBG;

        [SerializeField]
        GameObject goAttackerBonusesButton;
        [SerializeField]
        GameObject goDefenderBonusesButton;

        /// <summary>
        /// One object per VIP level; only the entry at index Level - 1 is shown, so a level-3 VIP
        /// activates the third object and all others are hidden.
        /// </summary>
        public List<GameObject> AttackerVipNums = new List<GameObject>();
        public List<GameObject> DefenderVipNums = new List<GameObject>();

        /// <summary>
        /// Set by SetAttacker or SetDefender and read by ShowControl and most handlers below, so
        /// none of them may run before one of the two setters.
        /// </summary>
        [NonSerialized]
        com.synelix.proto.BattleRecordMember _member;
        [NonSerialized]
        com.synelix.proto.ResourceRecord _resources;

        /// <summary>
        /// Recomputed from _member on each ShowControl call, not in the setters.
        /// </summary>
        int _troopsCount;
        int _killedCount;
        int _woundedCount;
        int _materialsCount;
        int _reportType;
        bool _isUserAttacker;
        bool _isWinner;

        bool _isAttackerCard; //true-is attacker,false-is defender
        bool _isScouting;
        bool _isDefenderCity;
    
        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }
        /// <summary>
        /// Prepares the attacker side and returns this so a caller can chain ShowControl; only a
        /// winner value of exactly 1 sets _isWinner.
        /// </summary>
        public ReportReinforcementHeaderCard SetAttacker(int reportType, com.synelix.proto.BattleRecord record, bool isUserAttacker, int winner, bool isDefenderCity = false)
        {
            _member = record.getAttacker();
            _reportType = reportType;
            _isDefenderCity = isDefenderCity;
            _isUserAttacker = isUserAttacker;
            _isWinner = winner == 1 ? true : false;
            _isAttackerCard = true;
            _isScouting = false;

            // Only the attacker card carries gained resources; without them every resource label
            // getter returns null.
            if(record.hasGainRes())
            {
                _resources = record.getGainRes();
            } else
            {
                _resources = null;
            }

            // The count decides whether the arrow buttons visit the materials panel; the cards
            // added below stay in the grid until HideControl removes them.
            _materialsCount = record.ReceivedMaterials.Count;

            foreach(var kv in record.ReceivedMaterials)
            {
                Controls.get<ReportHeaderMaterialCard>(goMaterialsGrid).
                    SetMaterial(GameStateStatic.heroMaterialsStaticsDict[kv.Id], kv.MaterialCount).ShowControl();
            }

            goDefender.SetActive(false);
            goAttacker.SetActive(true);

            // The attacker card always opens on the troops panel; SetDefender leaves the panel
            // states as they are.
            goResourcesPanel.SetActive(false);
            goMaterialsPanel.SetActive(false);
            goTroopsPanel.SetActive(true);

            // A UserId of 0 or less gets the fixed sprite "rebel_1" instead of a user avatar.
            if(_member.Info.UserId > 0)
            {
                KHAWUIHelper.setControlImage(spriteAttackerHeroImage, KHAWUIHelper.getUserAvatar(_member.Info.UserAvatar));
            } else
            {
                KHAWUIHelper.setControlImage(spriteAttackerHeroImage, "rebel_1");
            }
            
            // The border shows for any positive UserVip, but the badge sprite and level number
            // change only when vipsDict has that level; FType 1 and 2 pick different sprites, and
            // other types keep the sprite already set.
            if (_member.Info.UserVip > 0)
            {
                goAttackerHeroBorderVipImage.SetActive(true);
                if (GameStateStatic.vipsDict.ContainsKey(_member.Info.UserVip))
                {
                    Vip vip = GameStateStatic.vipsDict[_member.Info.UserVip];
                    if(vip.FType == 1)
                    {
                        KHAWUIHelper.setControlImage(spriteAttackerHeroVipImage, "gui_icon_vip_mob");
                    }
                    else if (vip.FType == 2)
                    {
                        KHAWUIHelper.setControlImage(spriteAttackerHeroVipImage, "gui_icon_prestige_mob");
                    }
                    foreach (var item in AttackerVipNums)
                    {
                        item.SetActive(false);
                    }
                    // Guards the index: a level larger than the list, such as level 12 with 10
                    // objects, leaves every number hidden.
                    if (AttackerVipNums.Count >= vip.Level)
                    {
                        AttackerVipNums[vip.Level - 1].SetActive(true);
                    }
                }
            } else
            {
                goAttackerHeroBorderVipImage.SetActive(false);
            }
            
            // The bonuses button appears only when the bonus lookup for this member returns at
            // least one entry.
            if(ReportBattleEffectsCard.getAttackerAndDefenderBonuses(_reportType,_member, false, false).Count > 0)
            {
                goAttackerBonusesButton.SetActive(true);
            } else
            {
                goAttackerBonusesButton.SetActive(false);
            }

            // Traced: isUserAttacker true with winner 1 gives green, isUserAttacker false with
            // winner not 1 gives green, and the two mixed cases give red; SetDefender uses the
            // opposite test, so for the same inputs the two sides get different colours.
            if ( (_isUserAttacker &&_isWinner) || (!_isUserAttacker && !_isWinner) )
            {
                goAttackerGreenBG.SetActive(true);
                goAttackerRedBG.SetActive(false);
            } else
            {
                goAttackerGreenBG.SetActive(false);
                goAttackerRedBG.SetActive(true);
            }

            return this;
        }

        /// <summary>
        /// Prepares the defender side from a member passed in directly; materials are zeroed and
        /// resources cleared, so the arrows skip the materials panel and resource labels return
        /// null.
        /// </summary>
        public ReportReinforcementHeaderCard SetDefender(int reportType, com.synelix.proto.BattleRecordMember member, bool isUserAttacker, int winner, bool isScouting = false, bool isDefenderCity = false)
        {
            _member = member;
            _reportType = reportType;
            _isDefenderCity = isDefenderCity;
            _materialsCount = 0;
            _isUserAttacker = isUserAttacker;
            _isWinner = winner == 1 ? true : false;
            _resources = null;
            _isAttackerCard = false;
            _isScouting = isScouting;

            goAttacker.SetActive(false);
            goDefender.SetActive(true);

            if (_member.Info.UserId > 0)
            {
                KHAWUIHelper.setControlImage(spriteDefenderHeroImage, KHAWUIHelper.getUserAvatar(_member.Info.UserAvatar));
            }
            else
            {
                KHAWUIHelper.setControlImage(spriteDefenderHeroImage, "rebel_1");
            }

            if (_member.Info.UserVip > 0)
            {
                goDefenderHeroBorderVipImage.SetActive(true);
                if (GameStateStatic.vipsDict.ContainsKey(_member.Info.UserVip))
                {
                    Vip vip = GameStateStatic.vipsDict[_member.Info.UserVip];
                    if (vip.FType == 1)
                    {
                        KHAWUIHelper.setControlImage(spriteDefenderHeroVipImage, "gui_icon_vip_mob");
                    }
                    else if (vip.FType == 2)
                    {
                        KHAWUIHelper.setControlImage(spriteDefenderHeroVipImage, "gui_icon_prestige_mob");
                    }
                    foreach (var item in DefenderVipNums)
                    {
                        item.SetActive(false);
                    }
                    if (DefenderVipNums.Count >= vip.Level)
                    {
                        DefenderVipNums[vip.Level - 1].SetActive(true);
                    }
                }
            }
            else
            {
                goDefenderHeroBorderVipImage.SetActive(false);
            }
            
            // A scouting report never shows the defender bonuses button; otherwise it shows when
            // the lookup, given the defender-city flag, returns any entry.
            if (!_isScouting && ReportBattleEffectsCard.getAttackerAndDefenderBonuses(_reportType, _member, true, _isDefenderCity).Count > 0)
            {
                goDefenderBonusesButton.SetActive(true);
            } else
            {
                goDefenderBonusesButton.SetActive(false);
            }
            if ((_isUserAttacker && !_isWinner) || (!_isUserAttacker && _isWinner))
            {
                goDefenderGreenBG.SetActive(true);
                goDefenderRedBG.SetActive(false);
            }
            else
            {
                goDefenderGreenBG.SetActive(false);
                goDefenderRedBG.SetActive(true);
            }

            return this;
        }

        /// <summary>
        /// Counts are reset first so repeated calls do not add to earlier totals.
        /// </summary>
        public override void ShowControl()
        {
            _troopsCount = 0;
            _killedCount = 0;
            _woundedCount = 0;

            foreach (var kv in _member.Troops)
            {
                // && binds tighter than ||: when scouting, only troops with TroopId 17 add to the
                // total, otherwise every troop does; killed and wounded always include every
                // troop.
                if(_isScouting && kv.TroopId == 17 || !_isScouting)
                {
                    _troopsCount += kv.getTroopCount();
                }
                _killedCount += kv.getTroopLost();
                _woundedCount += kv.getTroopWounded();
            }

            base.ShowControl();
            // The grid is repositioned after the base call, once the material cards added in
            // SetAttacker are shown.
            goMaterialsGrid.GetComponent<UIGrid>().Reposition();
        }

        /// <summary>
        /// Hides and removes every material card, then clears the grid, so the next SetAttacker
        /// starts from an empty grid.
        /// </summary>
        public override void HideControl()
        {
            foreach(Transform t in goMaterialsGrid.GetComponent<UIGrid>().GetChildList())
            {
                t.GetComponent<Control>().HideControl();
                t.GetComponent<Control>().RemoveControl();
            }
            goMaterialsGrid.GetComponent<UIGrid>().clear();

            base.HideControl();
        }
        string getPlayerLabelText(ManagedLabel mLabel)
        {
            return _member.Info.getUserName();
        }

        string getCityLabelText(ManagedLabel mLabel)
        {
            return _member.Info.getCityName();
        }

        /// <summary>
        /// MapCoords packs Y above X in base 10000: 1230456 gives fY 123, fX 456 and the text
        /// "(456:123)".
        /// </summary>
        string getCityCoordLabelText(ManagedLabel mLabel)
        {
            int fY = _member.Info.MapCoords / 10000;
            int fX = _member.Info.MapCoords % 10000;
            return string.Format("({0}:{1})", fX, fY);
        }

        /// <summary>
        /// A defender card shows "???" instead of its troop total when the user attacked and
        /// _isWinner is false; every other case shows the computed total.
        /// </summary>
        string getTroopsCountLabelText(ManagedLabel mLabel)
        {
            if (!_isAttackerCard && _isUserAttacker && !_isWinner)
            {
                return "???";
            }
            return _troopsCount.ToString();
        }

        string getKilledCountLabelText(ManagedLabel mLabel)
        {
            return _killedCount.ToString();
        }

        string getWoundedCountLabelText(ManagedLabel mLabel)
        {
            return _woundedCount.ToString();
        }

        /// <summary>
        /// Null when no resources are stored, which holds for every defender card and for an
        /// attacker record without gained resources.
        /// </summary>
        string getFuelCountLabelText(ManagedLabel mLabel)
        {
            if (_resources == null) return null;
            return _resources.getStone().ToString();
        }

        string getEnergyCountLabelText(ManagedLabel mLabel)
        {
            if (_resources == null) return null;
            return _resources.getFood().ToString();
        }

        string getPlasticCountLabelText(ManagedLabel mLabel)
        {
            if (_resources == null) return null;
            return _resources.getWood().ToString();
        }

        string getMetalCountLabelText(ManagedLabel mLabel)
        {
            if (_resources == null) return null;
            return _resources.getIron().ToString();
        }

        string getMoneyCountLabelText(ManagedLabel mLabel)
        {
            if (_resources == null) return null;
            return _resources.getSilver().ToString();
        }

        /// <summary>
        /// Steps backwards: troops goes to materials when there are any, else to resources;
        /// materials goes to resources; resources goes back to troops. With no panel active nothing
        /// changes.
        /// </summary>
        bool arrowLeftButtonClick(GameObject go)
        {
            if(goTroopsPanel.activeSelf)
            {
                goTroopsPanel.SetActive(false);
                if(_materialsCount > 0)
                {
                    goMaterialsPanel.SetActive(true);
                } else
                {
                    goResourcesPanel.SetActive(true);
                }
            } else
            if (goMaterialsPanel.activeSelf)
            {
                goMaterialsPanel.SetActive(false);
                goResourcesPanel.SetActive(true);
            } else
            if (goResourcesPanel.activeSelf)
            {
                goResourcesPanel.SetActive(false);
                goTroopsPanel.SetActive(true);
            }
            return true;
        }

        /// <summary>
        /// The reverse cycle: troops, then resources, then materials when any exist, then back to
        /// troops.
        /// </summary>
        bool arrowRightButtonClick(GameObject go)
        {
            if(goTroopsPanel.activeSelf)
            {
                goTroopsPanel.SetActive(false);
                goResourcesPanel.SetActive(true);
            } else
            if (goResourcesPanel.activeSelf)
            {
                goResourcesPanel.SetActive(false);
                if (_materialsCount > 0)
                {
                    goMaterialsPanel.SetActive(true);
                }
                else
                {
                    goTroopsPanel.SetActive(true);
                }
            } else
            if (goMaterialsPanel.activeSelf)
            {
                goMaterialsPanel.SetActive(false);
                goTroopsPanel.SetActive(true);
            }
            return true;
        }

        /// <summary>
        /// Opens the user's own profile when the member's UserId matches GameState.selfUserId, an
        /// enemy profile for any other positive UserId, and nothing for a UserId of 0 or less.
        /// </summary>
        bool attackerHeroImageClick(GameObject go)
        {
            if(GameState.selfUserId == _member.Info.UserId)
            {
                Controls.get<UserProfileControl>(null).SetParentControl(this).ShowControl();
            } else
            {
                if(_member.Info.UserId > 0)
                {
                    Controls.get<UserProfileEnemyControl>(null).SetParentControl(this).SetUser(_member.Info.UserId).ShowControl();
                }
            }
            return true;
        }

        bool defenderHeroImageClick(GameObject go)
        {
            if (GameState.selfUserId == _member.Info.UserId)
            {
                Controls.get<UserProfileControl>(null).SetParentControl(this).ShowControl();
            }
            else
            {
                if(_member.Info.UserId > 0)
                {
                    Controls.get<UserProfileEnemyControl>(null).SetParentControl(this).SetUser(_member.Info.UserId).ShowControl();
                }
            }
            return true;
        }

        /// <summary>
        /// Opens the bonus table for this member with the defender flag false and the stored
        /// defender-city flag.
        /// </summary>
        bool attackerBonusesButtonClick(GameObject go)
        {
            Controls.get<ReportTableControl>(null).SetReportBonuses(_reportType, _member, false, _isDefenderCity).ShowControl();
            return true;
        }

        bool defenderBonusesButtonClick(GameObject go)
        {
            Controls.get<ReportTableControl>(null).SetReportBonuses(_reportType, _member, true, _isDefenderCity).ShowControl();
            return true;
        }
    }
}
