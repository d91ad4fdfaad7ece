/*
 * Holds the link sprites of a three-column talent tree row, assigned in the inspector, which
 * TalentLevelCard switches on and restyles as it draws links between columns 1, 2 and 3 and
 * between rows.
 */
using UnityEngine;

namespace dalbelix.ui.player_profile
{
    [System.Serializable]
    public class LinkedGameObjects
    {
        public GameObject LinkVerticalFrom1;
        public GameObject LinkVerticalFrom2;
        public GameObject LinkVerticalFrom3;
        public GameObject IconNodeBetween1And2;
        public GameObject IconNodeBetween2And3;
        public GameObject LinkNodeVerticalBetween1And2;
        public GameObject LinkNodeVerticalBetween2And3;
        public GameObject LinkNodeHorizontalTo1;
        public GameObject LinkNodeHorizontalTo2Left;
        public GameObject LinkNodeHorizontalTo2Right;
        public GameObject LinkNodeHorizontalTo3;
    }
}
