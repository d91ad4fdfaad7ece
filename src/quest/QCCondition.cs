using dalbelix.animation.bin;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace dalbelix.quest
{
    /// <summary>
    /// One quest trigger condition. Type 0 is always true, 1 is an event with comparisons, 2 is a
    /// named condition {name}, 3 is a quest (name), and 4 is a variable check (*expr*).
    /// </summary>
    public class QCCondition
    {
        /// <summary>
        /// Event syntax: [eventAbbr;subEventAbbr;comparisons], with the comparisons joined by &amp;
        /// or |.
        /// </summary>
        private static Regex eventConditionPattern = new Regex("\\s*\\[\\s*((\\S*)\\s*;\\s*(\\S*)\\s*;\\s*(.*))\\s*\\]\\s*");
        /// <summary>
        /// {!name} negates. "!!name" is captured too, but only a single ! counts as negation.
        /// </summary>
        private static Regex conditionConditionPattern = new Regex("\\s*[{]\\s*(([!]*)\\s*(\\S*))\\s*[}]\\s*");
        /// <summary>
        /// Must be tried before the quest pattern, which would also match "(*x*)" with name "*x*".
        /// </summary>
        private static Regex variableConditionPattern = new Regex("\\s*[(][*]\\s*((\\S*))\\s*[*][)]\\s*");
        private static Regex questConditionPattern = new Regex("\\s*[(]\\s*(([!]*)\\s*(\\S*))\\s*[)]\\s*");
        /// <summary>
        /// Splits off the first comparison and its operator, and group 3 is parsed on the next
        /// pass. For example, "P2&gt;1 | P3&lt;5" gives "P2&gt;1 ", "|" and "P3&lt;5". A string
        /// value containing &amp; or | is split too.
        /// </summary>
        private static Regex stringLogicalOperatorsPattern = new Regex("([^|&]+)([&|]+)\\s*([\\S\\s]*\\S)\\s*");

        private int type;
        /// <summary>
        /// Type 2 hashes the quest name with the condition name, so the lookup is tied to that
        /// quest. Type 3 pairs the name with a fixed second part.
        /// </summary>
        private int questOrConditionNameHash;
        private bool questOrConditionNegation;
        private List<QCCompare> eventComparers;
        private List<int> eventLogicOperators;
        private QCVarCompare varComp;
        private QCQuestBlock baseQuest;

        /// <summary>
        /// (0,0) means no event, and getEventSubEventHash gives 0 for it.
        /// </summary>
        private Point eventSubEvent = new Point(0, 0);

        public QCCondition()
        {
        }

        public static QCCondition CONDITION_TYPE_TRUE(QCQuestBlock baseQuest)
        {
            return new QCCondition
            {
                type = 0,
                baseQuest = baseQuest
            };
        }

        public static QCCondition CONDITION_TYPE_BY_CONDITION(QCQuestBlock baseQuest, int type, bool questOrConditionNegation, string questOrConditionName)
        {
            QCCondition qCCondition = new QCCondition();
            qCCondition.baseQuest = baseQuest;
            qCCondition.type = type;
            if (type == 2)
            {
                qCCondition.questOrConditionNameHash = QuestEventHandler.getQuestConditionHash(baseQuest.getName(), questOrConditionName);
            }
            else
            {
                qCCondition.questOrConditionNameHash = QuestEventHandler.getQuestConditionHash(questOrConditionName, "-:_:_:-");
            }
            qCCondition.questOrConditionNegation = questOrConditionNegation;
            return qCCondition;
        }

        public static QCCondition CONDITION_TYPE_BY_VARIABLE(QCQuestBlock baseQuest, string varComparer)
        {
            return new QCCondition
            {
                baseQuest = baseQuest,
                type = 4,
                varComp = QCVarCompare.parseCompare(baseQuest, varComparer)
            };
        }

        public static QCCondition CONDITION_TYPE_BY_EVENT(QCQuestBlock baseQuest, Point eventSubEvent, List<QCCompare> eventComparers, List<int> eventLogicOperators)
        {
            return new QCCondition
            {
                baseQuest = baseQuest,
                type = 1,
                eventSubEvent = eventSubEvent,
                eventComparers = eventComparers,
                eventLogicOperators = eventLogicOperators
            };
        }

        /// <summary>
        /// Only for event conditions. The other types have null lists, so these calls throw.
        /// </summary>
        public virtual void addEventComparer(QCCompare eventComparer)
        {
            this.eventComparers.Add(eventComparer);
        }

        public virtual void addLogicOperator(int logicOperator)
        {
            this.eventLogicOperators.Add(logicOperator);
        }

        /// <summary>
        /// Patterns are tried in order: event, condition, variable, quest. Text matching none
        /// becomes an always-true condition.
        /// </summary>
        public static QCCondition parseCondition(QCConditionBlock condBlock, string str)
        {
            Match match = QCCondition.eventConditionPattern.Match(str);
            if (match.Success)
            {
                Point point = new Point(0, 0);
                point.x = QuestEventType.getEventIdByAbbr(match.Groups[2].Value);
                point.y = QuestEventType.getSubEventIdByAbbr(match.Groups[3].Value);
                // Event 5 with sub-event 3 gives 5003. Sub-event 0 gives 5000, which QCCompare
                // matches against any sub-event.
                int eventSubEvent = point.x * 1000 + point.y;
                string text = match.Groups[4].Value;
                List<QCCompare> list = new List<QCCompare>();
                List<int> list2 = new List<int>();
                int value = 0;
                while (text != null && !(text == string.Empty))
                {
                    match = QCCondition.stringLogicalOperatorsPattern.Match(text);
                    if (!match.Success)
                    {
                        break;
                    }
                    string str2 = match.Groups[1].Value;
                    list.Add(QCCompare.parseCompare(eventSubEvent, str2));
                    // Only a single "|" means OR (1). "||", "&" and "&&" all mean AND (0).
                    if (match.Groups[2].Value == "|")
                    {
                        value = 1;
                    }
                    else
                    {
                        value = 0;
                    }
                    // One operator per split. A trailing comparison leaves the comparers one
                    // longer than the operators.
                    list2.Add(value);
                    text = match.Groups[3].Value;
                }
                text.Trim();
                if (text != null && !(text == string.Empty))
                {
                    list.Add(QCCompare.parseCompare(point.x * 1000 + point.y, text));
                }
                return QCCondition.CONDITION_TYPE_BY_EVENT(condBlock.questBlock, point, list, list2);
            }
            match = QCCondition.conditionConditionPattern.Match(str);
            if (match.Success)
            {
                return QCCondition.CONDITION_TYPE_BY_CONDITION(condBlock.questBlock, 2, match.Groups[2].Value != null && match.Groups[2].Value == "!", match.Groups[3].Value);
            }
            match = QCCondition.variableConditionPattern.Match(str);
            if (match.Success)
            {
                return QCCondition.CONDITION_TYPE_BY_VARIABLE(condBlock.questBlock, match.Groups[2].Value);
            }
            match = QCCondition.questConditionPattern.Match(str);
            if (match.Success)
            {
                return QCCondition.CONDITION_TYPE_BY_CONDITION(condBlock.questBlock, 3, match.Groups[2].Value != null && match.Groups[2].Value == "!", match.Groups[3].Value);
            }
            return QCCondition.CONDITION_TYPE_TRUE(condBlock.questBlock);
        }

        /// <summary>
        /// 1 is true, 0 is false, and -1 means the condition doesn't apply to the current event.
        /// </summary>
        public virtual int isTrueOrFalse()
        {
            if (this.type == 0)
            {
                return 1;
            }
            if (this.type != 1)
            {
                if (this.type == 4)
                {
                    return this.varComp != null ? this.varComp.isTrueOrFalse() : 0;
                }
                if (this.questOrConditionNegation)
                {
                    if (!QuestEventHandler.getQuestConditionAccomplishment(this.questOrConditionNameHash))
                    {
                        return 1;
                    }
                    return 0;
                }
                else
                {
                    if (QuestEventHandler.getQuestConditionAccomplishment(this.questOrConditionNameHash))
                    {
                        return 1;
                    }
                    return 0;
                }
            }
            else
            {
                int num = 0;
                // With no comparisons, only the event type and sub type are checked. A condition
                // sub type of 0 matches any sub type.
                if (this.eventComparers.Count <= 0)
                {
                    if (QuestEventHandler.getFirstQuestEvent() != null)
                    {
                        if (this.eventSubEvent.x == QuestEventHandler.getFirstQuestEvent().getEventType() && (this.eventSubEvent.y == QuestEventHandler.getFirstQuestEvent().getEventSubType() || this.eventSubEvent.y == 0))
                        {
                            return 1;
                        }
                    }
                    return -1;
                }
                if (this.eventComparers[num] == null)
                {
                    Debug.Log("Error here");
                }
                int num2 = this.eventComparers[num].isTrueOrFalse();
                // Terms fold left to right with no precedence. The loop stops when the running
                // value equals the next operator code (0 before AND, 1 before OR), and that value
                // is returned. So with A false, A & B | C gives 0. Any -1 also stops it.
                while (num2 >= 0 && num < this.eventLogicOperators.Count && this.eventLogicOperators[num] != num2)
                {
                    // Needs a comparer after every operator.
                    int num3 = this.eventComparers[num + 1].isTrueOrFalse();
                    if (num3 < 0)
                    {
                        num2 = num3;
                    }
                    else if (this.eventLogicOperators[num] == 0)
                    {
                        int num4;
                        if (num2 == 1 && num3 == 1)
                        {
                            num4 = 1;
                        }
                        else
                        {
                            num4 = 0;
                        }
                        num2 = num4;
                    }
                    else
                    {
                        int num5;
                        if (num2 == 1 || num3 == 1)
                        {
                            num5 = 1;
                        }
                        else
                        {
                            num5 = 0;
                        }
                        num2 = num5;
                    }
                    num++;
                }
                return num2;
            }
        }

        /// <summary>
        /// Same as isTrueOrFalse, except event conditions always give -1.
        /// </summary>
        public virtual int isTrueOrFalseANDWindowCloseWait()
        {

            if (this.type == 0)
            {
                return 1;
            }
            if (this.type != 1)
            {
                if (this.type == 4)
                {
                    return this.varComp != null ? this.varComp.isTrueOrFalse() : 0;
                }
                if (this.questOrConditionNegation)
                {
                    if (!QuestEventHandler.getQuestConditionAccomplishment(this.questOrConditionNameHash))
                    {
                        return 1;
                    }
                    return 0;
                }
                else
                {
                    if (QuestEventHandler.getQuestConditionAccomplishment(this.questOrConditionNameHash))
                    {
                        return 1;
                    }
                    return 0;
                }
            }
            else
            {
                int result = -1;
                return result;
            }
        }

        /// <summary>
        /// Same event * 1000 + sub encoding as QCCompare. Sub-event ids must stay below 1000 to
        /// keep the encoding unique.
        /// </summary>
        public virtual int getEventSubEventHash()
        {
            if (this.eventSubEvent.x == 0 && this.eventSubEvent.y == 0)
            {
                return 0;
            }
            return this.eventSubEvent.x * 1000 + this.eventSubEvent.y;
        }

        public virtual int getCondType()
        {
            return this.type;
        }

        public virtual int getConditionNameHash()
        {
            return this.questOrConditionNameHash;
        }

        public virtual void setBaseQuest(QCQuestBlock value)
        {
            this.baseQuest = value;
        }
    }
}
