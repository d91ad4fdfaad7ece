/*
 * Declares enums for the player profile UI: a direction, which record group to use, and how a
 * record value is formatted.
 */
using UnityEngine;
using com.synelix.json;

namespace dalbelix.ui.player_profile
{
    internal enum Direction
    {
        Right=0,
        Left=1
    }

    public enum RecordTypeValue
    {
        /// <summary>
        /// No values are set, so they count up from zero and All is 2.
        /// </summary>
        Equip,

        Skills,

        All
    }

    public enum RecordValueFormat
    {
        /// <summary>
        /// 1 => 1%
        /// </summary>
        Procent,
        /// <summary>
        /// 1 => 1
        /// </summary>
        Count
    }
}
