/*
 * A slider-type card whose only label shows the troopType string set on it from outside.
 */
namespace dalbelix.ui.army
{
  
using System;

using UnityEngine;
using dalbelix.components;

public class ArmySendTroopTypeCard : Control
{
    [SerializeField] private ManagedLabel lblCardArmySendTroopTypeTroopType;
        

    public String troopType;

    public override ControlType getType()
    {
        return ControlType.SliderCard;
    }

    private String getTroopTypeText (ManagedLabel mLabel)
    {
        return troopType;
    }
}
}
