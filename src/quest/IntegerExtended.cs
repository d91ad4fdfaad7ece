/*
 * Mutable boxed integer. addAndGet changes the stored value in place and returns the same object,
 * so every holder of the reference sees the sum: value 5 followed by addAndGet(3) gives 8.
 */
namespace dalbelix.quest
{
    public class IntegerExtended
    {
        private int val;

        public IntegerExtended(int value)
        {
            this.val = value;
        }

        public int getValue()
        {
            return this.val;
        }

        public IntegerExtended addAndGet(int valueToAdd)
        {
            this.val += valueToAdd;
            return this;
        }
    }
}
