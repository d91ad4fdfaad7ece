/*
 * Loosely typed conversions for values taken from quest data. Each helper accepts null, string,
 * float or int (and bool or MapObject where relevant) and maps any other type to a default instead
 * of throwing. String inputs go through System.Convert, so malformed text can still throw a
 * FormatException.
 */
using dalbelix.animation;
using dalbelix.animation.bin;

namespace dalbelix.quest
{
    public class Convertions
    {
        private const string ONE_STRING = "1";

        /// <summary>
        /// The string "1" is turned into true before Convert.ToBoolean sees it, because that call
        /// accepts only true/false text. Numbers are true when non-zero, a boxed bool is unboxed,
        /// and any other type is false.
        /// </summary>
        public static bool objectToBoolean(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj is string)
            {
                if (Convertions.ONE_STRING == (string)obj)
                {
                    return true;
                }
                return System.Convert.ToBoolean((string)obj);
            }
            else
            {
                if (obj is float)
                {
                    return (float)obj != 0f;
                }
                if (obj is int)
                {
                    return (int)obj != 0;
                }
                return obj is bool && (bool)obj;
            }
        }

        public static float objectToFloat(object obj)
        {
            if (obj == null)
            {
                return 0f;
            }
            if (obj is string)
            {
                // Parsed with the current culture, so whether "1.5" or "1,5" is accepted depends
                // on locale.
                return System.Convert.ToSingle((string)obj);
            }
            if (obj is float)
            {
                return (float)obj;
            }
            if (obj is int)
            {
                // A boxed int must be unboxed as int first, then widened to float.
                return (int)obj;
            }
            return 0f;
        }

        public static int objectToInt(object obj)
        {
            if (obj == null)
            {
                return 0;
            }
            if (obj is string)
            {
                // Text is parsed as a float and truncated toward zero, so "3.9" gives 3 and "-2.5"
                // gives -2.
                return (int)System.Convert.ToSingle((string)obj);
            }
            if (obj is float)
            {
                return (int)((float)obj);
            }
            if (obj is int)
            {
                return (int)obj;
            }
            return 0;
        }

        /// <summary>
        /// Null input and a ToString that returns null both give an empty string. Floats use
        /// current-culture formatting.
        /// </summary>
        public static string objectToString(object obj)
        {
            string text;
            if (obj == null)
            {
                text = string.Empty;
            }
            else if (obj is string)
            {
                text = (string)obj;
            }
            else if (obj is float)
            {
                text = ((float)obj).ToString();
            }
            else if (obj is int)
            {
                text = ((int)obj).ToString();
            }
            else
            {
                text = obj.ToString();
            }
            if (text == null)
            {
                text = string.Empty;
            }
            return text;
        }

        /// <summary>
        /// Returns the object only when it is a MapObject; every other value gives null.
        /// </summary>
        public static MapObject objectToMapObject(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            if (obj is MapObject)
            {
                return (MapObject)obj;
            }
            return null;
        }
    }
}
