/*
 * Runs one slider card for a single troop type of a city while an army is being sent. createCard
 * must run before ShowControl: it binds the card to the parent ArmySendControl and a CityTroop,
 * looks up the Troop definition and caches its bonuses. Moving the slider runs
 * OnSliderValueChange, which turns the slider position into a troop count and caps it against the
 * parent's shared maxTroops and checkedTroopsCount. It then recomputes the card's totals and
 * reports the count back through onTroopsValueChanged. The private get...Text methods return the
 * text for each label, or null when there is nothing to show.
 */
namespace dalbelix.ui.army
{
using System;

using UnityEngine;
using dalbelix.components;
using synelix.activityPanel;
using dalbelix.quest;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.events;
using dalbelix.components.animation;
using Newtonsoft.Json;
using dalbelix.services.network;
using dalbelix.services.character;
using dalbelix.services.widget;
using dalbelix.ui.screen.model;
using dalbelix.ui.screen;
using UnityEngine.UI;
using dalbelix.ui.common;

public class ArmySendTroopCard : Control
{
    [SerializeField] private ManagedLabel lblTroopName;

    [SerializeField] private UISprite spriteTroopAvatar;
        
    [SerializeField] private GameObject goSlider;
    [SerializeField] private GameObject goAttackBlock;
    [SerializeField] private GameObject goDestructionBlock;
    [SerializeField] private GameObject goBottomBlock;
        
    [SerializeField] private GameObject goAttackPanel;
    [SerializeField] private GameObject goCapacityPanel;
    [SerializeField] private GameObject goDestructionPanel;
    [SerializeField] private GameObject goDefencePanel;
        
    /// <summary>
    /// The city's stock of this troop type, set in createCard; its TroopCount is the slider's full
    /// range.
    /// </summary>
    public CityTroop cityTroop;
    /// <summary>
    /// Definition looked up by cityTroop.TroopId; base stats and bonuses come from here.
    /// </summary>
    public Troop troop;

    private ArmySendControl armySendControl;
    /// <summary>
    /// Bonus multipliers cached in createCard; the bonus labels format them, and defenceBonus also
    /// scales the defence totals.
    /// </summary>
    private float attackBonus = 0;
    private float destructionBonus = 0;
    private float defenceBonus = 0;
    private float upkeepBonus = 0;
    private float speedBonus = 0;
    private float capacityBonus = 0;

    /// <summary>
    /// Totals for the current selection, recomputed on every accepted slider change; the labels
    /// round them up.
    /// </summary>
    public float attackPoints = 0;
    public float destructionPoints = 0;
    public float capacityPoints = 0;
    public float defenceInfantryPoints = 0;
    public float defenceArtilleryPoints = 0;
    public float defenceMachineryPoints = 0;
    public float defenceAviationPoints = 0;

    /// <summary>
    /// Count accepted on the previous change; delta checks and the parent's total both depend on
    /// it.
    /// </summary>
    private int lastSelectTroopCount;
    public int selectTroopCount;

    public override ControlType getType()
    {
        return ControlType.SliderCard;
    }

    public ArmySendTroopCard createCard(ArmySendControl armySendControl, CityTroop cityTroop)
    {
        this.armySendControl = armySendControl;
        this.cityTroop = cityTroop;
        // The dictionary indexer throws if the TroopId has no entry.
        this.troop = GameStateStatic.troopsDict[cityTroop.TroopId];

        KHAWUIHelper.setControlImage(spriteTroopAvatar, troop.GetImageIcon());

        lastSelectTroopCount = 0;
        selectTroopCount = 0;

        lblTroopName.setServerString(troop.Name);
        attackBonus = troop.getAttackBonus();
        destructionBonus = troop.getDestructionBonus();
        defenceBonus = troop.getDefenceBonus();
        upkeepBonus = troop.getUpkeepBonus();
        speedBonus = troop.getSpeedBonus();
        capacityBonus = troop.getCapacityBonus();
        // Upkeep bonus is negative, so has to be passed positive
        upkeepBonus *= -1;
        return this;
    }

    public override void ShowControl()
    {
        // Showing if count of troops will change
        DALBELIXHelper.AddSubsciption(this,
                                 DALBELIXDataSources.City,
                                 cityTroop.CityId,
                                 "UpdateControl");
        // Both subscriptions are keyed by the city id and call UpdateControl.
        DALBELIXHelper.AddSubsciption(this,
                                 DALBELIXDataSources.CityTroop,
                                 cityTroop.CityId,
                                 "UpdateControl");
        // A mission value of 3 swaps the attack panel for the defence panel; any other value shows
        // attack.
        if (armySendControl.mission == 3) {
            goAttackPanel.SetActive(false);
            goDefencePanel.SetActive(true);
        } else {
            goAttackPanel.SetActive(true);
            goDefencePanel.SetActive(false);
        }
        // Destruction and capacity share one slot: a troop with any destruction shows destruction,
        // otherwise capacity.
        if (troop.Destruction > 0) {
            goDestructionPanel.SetActive(true);
            goCapacityPanel.SetActive(false);
        } else {
            goDestructionPanel.SetActive(false);
            goCapacityPanel.SetActive(true);
        }
        // Показываем карточку
        base.ShowControl();
    }

    // Вызывается из подписки или вручную
    public override void UpdateControl()
    {
        base.UpdateControl();
    }

    public override void HideControl()
    {
        base.HideControl();
    }

    private String getHasTroopsCountText (ManagedLabel mLabel)
    {
        // Shows what stays in the city, e.g. 120 owned with 45 selected gives 75.
        return String.Format("{0} {1}", Localization.Get("TOTAL_COLON"), DALBELIXHelper.getFormattedNumber(cityTroop.TroopCount - selectTroopCount));
    }
        
    private String getCheckTroopsCountText (ManagedLabel managedLabel)
    {
        return selectTroopCount.ToString();
    }
    
    private String getAttackLabelText (ManagedLabel managedLabel)
    {
        return Mathf.CeilToInt(attackPoints).ToString();
    }
    
    private String getCapacityLabelText (ManagedLabel managedLabel)
    {
        return Mathf.CeilToInt(capacityPoints).ToString();
    }
    
    private String getDestructionLabelText (ManagedLabel managedLabel)
    {
        return Mathf.CeilToInt(destructionPoints).ToString();
    }
    
    public float sliderValue
    {
        get { return goSlider.GetComponent<UISlider>().value; }
        // After writing the slider it calls OnSliderValueChange itself, so the count and totals
        // follow the new position.
        set { goSlider.GetComponent<UISlider>().value = value; OnSliderValueChange(); }
    }


    public void OnSliderValueChange()
    {
        // Slider value is a fraction of the city's stock, e.g. 0.375 of 120 gives 45; Math.Round
        // rounds exact halves to the even integer.
        selectTroopCount = (int)Math.Round(cityTroop.TroopCount * goSlider.GetComponent<UISlider>().value);

        var delta = selectTroopCount - lastSelectTroopCount;
        if (delta > 0) {
            // The cap only applies when the selection grows. Example: maxTroops 100,
            // checkedTroopsCount 90 including this card's 20, new count 40 gives delta 20 and 110
            // > 100, so the others hold 70, the count becomes 30 and the slider moves to 30/120 =
            // 0.25.
            if (armySendControl.checkedTroopsCount + delta > armySendControl.maxTroops) {
                int oldDestCityTroopsCount = armySendControl.checkedTroopsCount - (lastSelectTroopCount);
                selectTroopCount = armySendControl.maxTroops - oldDestCityTroopsCount;
                var newValue = (float)selectTroopCount / (float)cityTroop.TroopCount;
                goSlider.GetComponent<UISlider>().value = newValue;
            }
            // Quest event is raised only on increases and carries the mission, source city,
            // destination city, troop id and the possibly capped slider value.
            QuestHelper.generateQuestEvent(5, 7, armySendControl.mission.ToString(), CityId.ToString(),
                                           armySendControl._destCityId, troop.Id.ToString(),
                                           goSlider.GetComponent<UISlider>().value.ToString());
            // When the parent is already at its cap, it leaves before storing the count or
            // recomputing, so lastSelectTroopCount and the parent keep their previous values.
            if (armySendControl.checkedTroopsCount >= armySendControl.maxTroops) {
                return;
            }
        }

        lastSelectTroopCount = selectTroopCount;

        // Attack, destruction and capacity per unit come from cityTroop (hero flag, and the
        // destination city for attack). Defence is base times (1 + defenceBonus) times count, e.g.
        // DefenceInf 10, bonus 0.2, 45 troops gives 540.
        attackPoints = (float) cityTroop.getAttack(armySendControl._destCityId, armySendControl.withHero) * selectTroopCount;
        destructionPoints = (float) cityTroop.getDestruction(armySendControl.withHero) * selectTroopCount;
        capacityPoints = (float) cityTroop.getCapacity(armySendControl.withHero) * selectTroopCount;
        defenceInfantryPoints = troop.DefenceInf * (1 + defenceBonus) * selectTroopCount;
        defenceArtilleryPoints = troop.DefenceCav * (1 + defenceBonus) * selectTroopCount;
        defenceMachineryPoints = troop.DefenceRan * (1 + defenceBonus) * selectTroopCount;
        defenceAviationPoints = troop.DefenceMag * (1 + defenceBonus) * selectTroopCount;

        // Синхронизируем общее количество выбранных войск в этой миссии
        armySendControl.onTroopsValueChanged(troop.Id, selectTroopCount);
        // Marks the card changed once the parent holds the new count.
        SetControlChanged();
    }
        
    public void SetMaxTroopsCount()
    {
        // Free room is the parent's cap minus its current total, clamped to 0..TroopCount, e.g.
        // TroopCount 120, maxTroops 100, checked 30 gives 70.
        int maxAvailableTroops = Math.Max(0, Math.Min(cityTroop.TroopCount, armySendControl.maxTroops - armySendControl.checkedTroopsCount));
        // Nothing to do when every troop is already selected or the parent has no room.
        if (selectTroopCount == cityTroop.TroopCount || maxAvailableTroops <= 0) {
            return;
        }
        // Рассчитываем и устанавливаем позицию слайдера
        var newValue = (float)(maxAvailableTroops + selectTroopCount) / (float)cityTroop.TroopCount;
        if (selectTroopCount != maxAvailableTroops) {
            goSlider.GetComponent<UISlider>().value = newValue;
        }
        // INFO: Отсылка
        if (maxAvailableTroops > 0) {
            armySendControl.onTroopsValueChanged(troop.Id, selectTroopCount);
            SetControlChanged();
        }
    }
        
    /// <summary>
    /// Clears the selection by moving the slider to 0 and reporting 0 to the parent directly.
    /// </summary>
    public void SetZeroTroopsCount()
    {
        goSlider.GetComponent<UISlider>().value = 0;
        armySendControl.onTroopsValueChanged(troop.Id, 0);
        SetControlChanged();
    }
        
    /// <summary>
    /// Arrow toggles between all and nothing: a full card or a parent with no room resets to zero,
    /// otherwise it fills to the free room. It always returns true.
    /// </summary>
    private bool buttonArrowClick (GameObject gameObject)
    {
        int maxAvailableTroops = Math.Max(0, Math.Min(cityTroop.TroopCount, armySendControl.maxTroops - armySendControl.checkedTroopsCount));
        if (selectTroopCount == cityTroop.TroopCount || maxAvailableTroops <= 0) {
            SetZeroTroopsCount();
        } else {
            SetMaxTroopsCount();
        }
        return true;
    }
    
    
    // ---- Right panel with attack, defense, and other parameters
    private String getAttackCountLabelText (ManagedLabel mLabel)
    {
        // Troop ids below 1 are treated as no troop, so the label gets null.
        if (troop.Id < 1) { return null; }
        return troop.Attack.ToString();
    }

    /// <summary>
    /// Zero bonus gives null; a positive one gets a leading "+", a negative one keeps the sign from
    /// PercentsAsString, and both are wrapped in brackets.
    /// </summary>
    private String getBonusAttackCountLabelText(ManagedLabel mLabel)
    {
        if (attackBonus == 0) { return null; }
        string resText = "(";
        if (attackBonus > 0) {
            resText += "+";
        }
        resText = resText + DALBELIXHelper.PercentsAsString(attackBonus) + ")";
        return resText;
    }


    private String getDestructionCountLabelText (ManagedLabel mLabel)
    {
        if (troop.Id < 1) { return null; }
        return troop.Destruction.ToString();
    }
    
    private String getBonusDestructionCountLabelText (ManagedLabel mLabel)
    {
        if (destructionBonus == 0) { return null; }
        string resText = "(";
        if (destructionBonus > 0) {
            resText += "+";
        }
        resText = resText + DALBELIXHelper.PercentsAsString(destructionBonus) + ")";
        return resText;
    }

    /// <summary>
    /// The PopUp variants show the per-unit base stat; the others show the selection total rounded
    /// up.
    /// </summary>
    private String getPopUpDefenceInfantryCountLabelText (ManagedLabel mLabel)
    {
        if (troop.Id < 1) { return null; }
        return troop.DefenceInf.ToString();
    }
    
    private String getDefenceInfantryCountLabelText (ManagedLabel mLabel)
    {
        if (troop.Id < 1) { return null; }
        return Mathf.CeilToInt(defenceInfantryPoints).ToString();
    }
    
    /// <summary>
    /// All four defence bonus labels show the single defenceBonus value.
    /// </summary>
    private String getBonusDefenceInfantryCountLabelText (ManagedLabel mLabel)
    {
        if (defenceBonus == 0) { return null; }
        string resText = "(";
        if (defenceBonus > 0) {
            resText += "+";
        }
        resText = resText + DALBELIXHelper.PercentsAsString(defenceBonus) + ")";
        return resText;
    }
    
    private String getPopUpDefenceArtilleryCountLabelText (ManagedLabel mLabel)
    {
        if (troop.Id < 1) { return null; }
        return troop.DefenceCav.ToString();
    }
    
    private String getDefenceArtilleryCountLabelText (ManagedLabel mLabel)
    {
        if (troop.Id < 1) { return null; }
        return Mathf.CeilToInt(defenceArtilleryPoints).ToString();
    }
    
    private String getBonusDefenceArtilleryCountLabelText (ManagedLabel mLabel)
    {
        if (defenceBonus == 0) { return null; }
        string resText = "(";
        if (defenceBonus > 0) {
            resText += "+";
        }
        resText = resText + DALBELIXHelper.PercentsAsString(defenceBonus) + ")";
        return resText;
    }
    
    private String getPopUpDefenceMachineryCountLabelText (ManagedLabel mLabel)
    {
        if (troop.Id < 1) { return null; }
        return troop.DefenceRan.ToString();
    }
    
    private String getDefenceMachineryCountLabelText (ManagedLabel mLabel)
    {
        if (troop.Id < 1) { return null; }
        return Mathf.CeilToInt(defenceMachineryPoints).ToString();
    }
    
    private String getBonusDefenceMachineryCountLabelText (ManagedLabel mLabel)
    {
        if (defenceBonus == 0) { return null; }
        string resText = "(";
        if (defenceBonus > 0) {
            resText += "+";
        }
        resText = resText + DALBELIXHelper.PercentsAsString(defenceBonus) + ")";
        return resText;
    }

    private String getPopUpDefenceAviationCountLabelText (ManagedLabel mLabel)
    {
        if (troop.Id < 1) { return null; }
        return (troop.DefenceMag).ToString();
    }
    
    private String getDefenceAviationCountLabelText (ManagedLabel mLabel)
    {
        if (troop.Id < 1) { return null; }
        return Mathf.CeilToInt(defenceAviationPoints).ToString();
    }
    
    private String getBonusDefenceAviationCountLabelText (ManagedLabel mLabel)
    {
        if (defenceBonus == 0) { return null; }
        string resText = "(";
        if (defenceBonus > 0) {
            resText += "+";
        }
        resText = resText + DALBELIXHelper.PercentsAsString(defenceBonus) + ")";
        return resText;
    }
    
    /// <summary>
    /// Speed has only base and bonus labels; no total is computed for it.
    /// </summary>
    private String getSpeedCountLabelText (ManagedLabel mLabel)
    {
        if (troop.Id < 1) { return null; }
        return troop.Speed.ToString();
    }
    
    private String getBonusSpeedCountLabelText (ManagedLabel mLabel)
    {
        if (speedBonus == 0) { return null; }
        string resText = "(";
        if (speedBonus > 0) {
            resText += "+";
        }
        resText = resText + DALBELIXHelper.PercentsAsString(speedBonus) + ")";
        return resText;
    }
    
    private String getCapacityCountLabelText (ManagedLabel mLabel)
    {
        if (troop.Id < 1) { return null; }
        return troop.Capacity.ToString();
    }

    private String getBonusCapacityCountLabelText (ManagedLabel mLabel)
    {
        if (capacityBonus == 0) { return null; }
        string resText = "(";
        if (capacityBonus > 0) {
            resText += "+";
        }
        resText = resText + DALBELIXHelper.PercentsAsString(capacityBonus) + ")";
        return resText;
    }
    
    private String getUpkeepCountLabelText (ManagedLabel mLabel)
    {
        if (troop.Id < 1) { return null; }
        return troop.Upkeep.ToString();
    }
    /// <summary>
    /// upkeepBonus was negated in createCard, so a negative troop upkeep bonus is shown with "+".
    /// </summary>
    private String getBonusUpkeepCountLabelText (ManagedLabel mLabel)
    {
        if (upkeepBonus == 0) { return null; }
        string resText = "(";
        if (upkeepBonus > 0) {
            resText += "+";
        }
        resText = resText + DALBELIXHelper.PercentsAsString(upkeepBonus) + ")";
        return resText;
    }
}
}
