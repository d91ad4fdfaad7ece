/*
 * Plain holder of a state id and two int values; the constructor takes the two ints before the id.
 */
using synelix;

namespace dalbelix.quest
{
    public class NeededGameState
    {
        public string stateId;
        public int isWindowOpen;
        public int isMapState;

        public NeededGameState(int isWindowOpen, int isMapState, string stateId)
        {
            this.stateId = stateId;
            this.isWindowOpen = isWindowOpen;
            this.isMapState = isMapState;
        }
    }
}
