/*
 * One comparison term of a quest event condition, written as P<n> <op> <value>, parsed from text
 * and later evaluated against the first queued quest event. parseCompare maps the operator to a
 * code (-2 for <, -1 for <=, 1 for >=, 2 for >, 3 for !=, and 0 for any other operator text such
 * as =). It chooses a string comparison when the value is quoted and a float comparison otherwise.
 * isTrueOrFalse returns -1 when there is no event or the event does not match this term's event
 * id, and otherwise 1 or 0.
 */
using System.Text.RegularExpressions;

namespace dalbelix.quest
{
    public class QCCompare
    {
        /// <summary>
        /// Group 2 is the parameter number after one or more P or p letters, group 3 the run of
        /// operator characters, and group 4 the value text.
        /// </summary>
        private static Regex comparePattern = new Regex("\\s*([Pp]+(\\d+))\\s*([<>=!]+)\\s*(.*)\\s*");
        /// <summary>
        /// A quoted value is taken greedily from the first to the last double quote, so inner
        /// quotes stay in the string.
        /// </summary>
        private static Regex stringValuePattern = new Regex("\"([\\S\\s]*)\"");

        /// <summary>
        /// Event id written as type*1000 + subtype; a multiple of 1000 acts as a wildcard for every
        /// subtype of that type.
        /// </summary>
        private int eventSubEvent = 0;
        /// <summary>
        /// 0 compares numbers, 1 compares strings.
        /// </summary>
        private int type;
        private int numParam;
        private int operation;
        private float numberValue;
        private string stringValue;

        private QCCompare()
        {
        }

        /// <summary>
        /// Numeric term (type 0). String below sets type 1 and leaves numberValue at 0.
        /// </summary>
        public static QCCompare Float(int eventSubEvent, int numParam, int operation, float numberValue)
        {
            return new QCCompare
            {
                eventSubEvent = eventSubEvent,
                type = 0,
                numParam = numParam,
                operation = operation,
                numberValue = numberValue
            };
        }

        public static QCCompare String(int eventSubEvent, int numParam, int operation, string stringValue)
        {
            return new QCCompare
            {
                eventSubEvent = eventSubEvent,
                type = 1,
                numParam = numParam,
                operation = operation,
                stringValue = stringValue
            };
        }

        public static QCCompare parseCompare(int eventSubEvent, string str)
        {
            Match match = QCCompare.comparePattern.Match(str);
            if (match.Success)
            {
                // Example: "P3 >= 10" gives numParam 3, operation 1 and float value 10; p2 !=
                // "abc" gives numParam 2, operation 3 and string value abc.
                int numParam = System.Convert.ToInt32(match.Groups[2].Value);
                int operation = 0;
                if (match.Groups[3].Value == "<")
                {
                    operation = -2;
                }
                else if (match.Groups[3].Value == "<=")
                {
                    operation = -1;
                }
                else if (match.Groups[3].Value == ">=")
                {
                    operation = 1;
                }
                else if (match.Groups[3].Value == ">")
                {
                    operation = 2;
                }
                else if (match.Groups[3].Value == "!=")
                {
                    operation = 3;
                }
                Match stringValueMatch = QCCompare.stringValuePattern.Match(match.Groups[4].Value);
                if (stringValueMatch.Success)
                {
                    return QCCompare.String(eventSubEvent, numParam, operation, stringValueMatch.Groups[1].Value);
                }
                // Only a failed pattern match returns null. An unquoted value that is not numeric
                // makes Convert.ToSingle throw instead.
                return QCCompare.Float(eventSubEvent, numParam, operation, System.Convert.ToSingle(match.Groups[4].Value));
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Evaluates this term against QuestEventHandler's first event, returning 1 when the
        /// comparison holds and 0 when it does not.
        /// </summary>
        public virtual int isTrueOrFalse()
        {
            QuestEvent firstQuestEvent = QuestEventHandler.getFirstQuestEvent();

            if (firstQuestEvent == null) return -1;

            // Example: eventSubEvent 5000 matches any event of type 5, while 5003 needs the
            // event's own combined id to equal 5003.
            if (firstQuestEvent.getEventSubEvent() != this.eventSubEvent
                && (this.eventSubEvent % 1000 != 0 || this.eventSubEvent / 1000 != firstQuestEvent.getEventType()))
            {
                return -1;
            }

            string eventParam;
            // Parameter numbers 2 to 5 pick the matching field, and any other number, including 0,
            // 1 or 6, reads param6. param4 is cast to string, so it must hold a string or null.
            switch (this.numParam)
            {
                case 2: eventParam = firstQuestEvent.param2; break;
                case 3: eventParam = firstQuestEvent.param3; break;
                case 4: eventParam = (string)firstQuestEvent.param4; break;
                case 5: eventParam = firstQuestEvent.param5; break;
                default: eventParam = firstQuestEvent.param6; break;
            }

            if (this.type == 0)
            {
                switch (this.operation)
                {
                    case -2:
                        // Numeric terms parse the event parameter with Convert.ToSingle on each
                        // evaluation; a null parameter reads as 0 and non-numeric text throws.
                        if (System.Convert.ToSingle(eventParam) < this.numberValue)
                            return 1;
                        break;
                    case -1:
                        if (System.Convert.ToSingle(eventParam) <= this.numberValue)
                            return 1;
                        break;
                    case 0:
                        if (System.Convert.ToSingle(eventParam) == this.numberValue)
                            return 1;
                        break;
                    case 1:
                        if (System.Convert.ToSingle(eventParam) >= this.numberValue)
                            return 1;
                        break;
                    case 2:
                        if (System.Convert.ToSingle(eventParam) > this.numberValue)
                            return 1;
                        break;
                    case 3:
                        if (System.Convert.ToSingle(eventParam) != this.numberValue)
                            return 1;
                        break;
                }
            }
            else
            {
                // String terms use culture-sensitive CompareTo, so < and > follow the current
                // culture's ordering rather than ordinal order.
                int result = eventParam.CompareTo(this.stringValue);
                switch (this.operation)
                {
                    case -2:
                        if (result < 0)
                            return 1;
                        break;
                    case -1:
                        if (result <= 0)
                            return 1;
                        break;
                    case 0:
                        if (result == 0)
                            return 1;
                        break;
                    case 1:
                        if (result >= 0)
                            return 1;
                        break;
                    case 2:
                        if (result > 0)
                            return 1;
                        break;
                    case 3:
                        if (result != 0)
                            return 1;
                        break;
                }
            }

            // Reached when the comparison does not hold or the operation code lies outside -2 to
            // 3.
            return 0;
        }

        public virtual int getNumParam()
        {
            return this.numParam;
        }

        public virtual string getStringValue()
        {
            return this.stringValue;
        }
    }
}
