/*
 * Fixed set of four integer event parameters. Create fills the first three and sets the fourth to
 * 0, and getParam returns 0 for any index outside 0 to 3 instead of throwing.
 */
namespace dalbelix.quest
{
    public class EventParams
    {
        private int[] fields;
        private const int maxFields = 4;

        public EventParams(int param0, int param1, int param2, int param3)
        {
            this.fields = new int[4];
            this.fields[0] = param0;
            this.fields[1] = param1;
            this.fields[2] = param2;
            this.fields[3] = param3;
        }

        public static EventParams Create(int param0, int param1, int param2)
        {
            return new EventParams(param0, param1, param2, 0);
        }

        public int getParam(int index)
        {
            if (index >= 0 && index < 4)
            {
                return this.fields[index];
            }
            return 0;
        }
    }
}
