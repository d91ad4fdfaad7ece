using dalbelix.data.model;

namespace TNetSdk
{
    /// <summary>
    /// The missions the camp screen opens the army send screen with, as the Missions it sends.
    /// </summary>
    public class ArmyType
    {
        public enum type
        {
            MISSION_ATTACK = Missions.MISSION_ATTACK,
            MISSION_SPY = Missions.MISSION_SCOUTS,
            MISSION_REINFORCE = Missions.MISSION_REINFORCEMENT
        }
    }
}
