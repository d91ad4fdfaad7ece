/*
 * One quest condition, parsed from text and evaluated to 1 (true), 0 (false) or -1 (not applicable
 * to the current event). Type 0 is always true. Type 1 is an event form
 * [event;subevent;comparisons], checked against the first queued quest event through QCCompare
 * terms joined by & and |. Types 2 ({name}) and 3 ((name)) check a stored accomplishment flag,
 * optionally negated, and type 4 ((*name*)) delegates to QCVarCompare. parseCondition tries the
 * event, brace, variable and parenthesis forms in that order and falls back to always true.
 * Evaluation reads QuestEventHandler's shared state each time and caches nothing.
 */
using dalbelix.animation.bin;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace dalbelix.quest
{
    public class QCCondition
    {
        /// <summary>
        /// Groups 2 and 3 are the event and sub-event abbreviations; group 4 is everything after
        /// the second semicolon up to the closing bracket.
        /// </summary>
        private static Regex eventConditionPattern = new Regex("\\s*\\[\\s*((\\S*)\\s*;\\s*(\\S*)\\s*;\\s*(.*))\\s*\\]\\s*");
        private static Regex conditionConditionPattern = new Regex("\\s*[{]\\s*(([!]*)\\s*(\\S*))\\s*[}]\\s*");
        private static Regex variableConditionPattern = new Regex("\\s*[(][*]\\s*((\\S*))\\s*[*][)]\\s*");
        private static Regex questConditionPattern = new Regex("\\s*[(]\\s*(([!]*)\\s*(\\S*))\\s*[)]\\s*");
        /// <summary>
        /// Splits off the first comparison (group 1, containing no &amp; or |), the operator run
        /// after it (group 2), and the rest (group 3, trimmed at both ends).
        /// </summary>
        private static Regex stringLogicalOperatorsPattern = new Regex("([^|&]+)([&|]+)\\s*([\\S\\s]*\\S)\\s*");

        private int type;
        /// <summary>
        /// Hash from QuestEventHandler.getQuestConditionHash, used for types 2 and 3 to look up
        /// whether the named item has been accomplished.
        /// </summary>
        private int questOrConditionNameHash;
        private bool questOrConditionNegation;
        private List<QCCompare> eventComparers;
        /// <summary>
        /// 0 for AND, 1 for OR. Evaluation reads comparer i+1 for each operator i, so the list
        /// needs at least one more comparer than operators.
        /// </summary>
        private List<int> eventLogicOperators;
        private QCVarCompare varComp;
        private QCQuestBlock baseQuest;

        /// <summary>
        /// Event type in x and sub-type in y; the default (0,0) stands for no event and hashes to
        /// 0.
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

        /// <summary>
        /// Type 2 hashes the name together with the owning quest's name, which scopes it to that
        /// quest and requires a non-null baseQuest. Any other type hashes the name with a fixed
        /// suffix instead.
        /// </summary>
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
        /// Both add methods assume the lists already exist, which holds only for conditions built
        /// by CONDITION_TYPE_BY_EVENT.
        /// </summary>
        public virtual void addEventComparer(QCCompare eventComparer)
        {
            this.eventComparers.Add(eventComparer);
        }

        public virtual void addLogicOperator(int logicOperator)
        {
            this.eventLogicOperators.Add(logicOperator);
        }

        public static QCCondition parseCondition(QCConditionBlock condBlock, string str)
        {
            Match match = QCCondition.eventConditionPattern.Match(str);
            if (match.Success)
            {
                Point eventSubEventPoint = new Point(0, 0);
                eventSubEventPoint.x = QuestEventType.getEventIdByAbbr(match.Groups[2].Value);
                eventSubEventPoint.y = QuestEventType.getSubEventIdByAbbr(match.Groups[3].Value);
                // Combined id type*1000 + subtype; for example, event 5 and sub-event 3 give 5003.
                // Each QCCompare receives it so it can match events.
                int eventSubEvent = eventSubEventPoint.x * 1000 + eventSubEventPoint.y;
                string comparisons = match.Groups[4].Value;
                List<QCCompare> comparers = new List<QCCompare>();
                List<int> logicOperators = new List<int>();
                int logicOperator = 0;
                // Each pass peels one comparison and the operator after it off the front. The loop
                // stops once no & or | remains, leaving the last comparison in comparisons.
                // Example: "P2>1 & P3<5 | P4=0" yields comparers P2>1 and P3<5 with operators 0
                // and 1, and leaves "P4=0".
                while (comparisons != null && !(comparisons == string.Empty))
                {
                    match = QCCondition.stringLogicalOperatorsPattern.Match(comparisons);
                    if (!match.Success)
                    {
                        break;
                    }
                    string comparison = match.Groups[1].Value;
                    comparers.Add(QCCompare.parseCompare(eventSubEvent, comparison));
                    // Only a single | gives 1; every other operator run gives 0.
                    if (match.Groups[2].Value == "|")
                    {
                        logicOperator = 1;
                    }
                    else
                    {
                        logicOperator = 0;
                    }
                    logicOperators.Add(logicOperator);
                    comparisons = match.Groups[3].Value;
                }
                comparisons.Trim();
                // The remaining final comparison is added after the loop; when the text had no &
                // or |, it is the only comparer.
                if (comparisons != null && !(comparisons == string.Empty))
                {
                    comparers.Add(QCCompare.parseCompare(eventSubEventPoint.x * 1000 + eventSubEventPoint.y, comparisons));
                }
                return QCCondition.CONDITION_TYPE_BY_EVENT(condBlock.questBlock, eventSubEventPoint, comparers, logicOperators);
            }
            match = QCCondition.conditionConditionPattern.Match(str);
            if (match.Success)
            {
                // A group 2 of exactly one ! negates the check; no ! or more than one leaves it
                // un-negated.
                return QCCondition.CONDITION_TYPE_BY_CONDITION(condBlock.questBlock, 2, match.Groups[2].Value != null && match.Groups[2].Value == "!", match.Groups[3].Value);
            }
            // The (*name*) form is tried before (name), because the looser parenthesis pattern
            // would also match it and capture the asterisks as part of the name.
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
            // Text matching none of the forms, including empty text, becomes an always-true
            // condition.
            return QCCondition.CONDITION_TYPE_TRUE(condBlock.questBlock);
        }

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
                    // A variable condition whose comparer could not be built counts as false
                    // rather than not applicable.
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
                int index = 0;
                // With no comparers, only the event itself is checked: the type must match, and
                // the sub-type must match or be 0 in the condition, so (5,0) accepts any type 5
                // event. A missing event gives -1.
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
                if (this.eventComparers[index] == null)
                {
                    Debug.Log("Error here");
                }
                // Example: comparer results 1, 1, 0 with operators | and & give 1 | 1 = 1, then 1
                // & 0 = 0.
                int result = this.eventComparers[index].isTrueOrFalse();
                // Terms fold left to right with no precedence, so with A false, A & B | C gives C.
                // Any -1 stops the fold and is returned.
                while (result >= 0 && index < this.eventLogicOperators.Count)
                {
                    int nextResult = this.eventComparers[index + 1].isTrueOrFalse();
                    if (nextResult < 0)
                    {
                        result = nextResult;
                    }
                    else if (this.eventLogicOperators[index] == 0)
                    {
                        if (result == 1 && nextResult == 1)
                        {
                            result = 1;
                        }
                        else
                        {
                            result = 0;
                        }
                    }
                    else
                    {
                        if (result == 1 || nextResult == 1)
                        {
                            result = 1;
                        }
                        else
                        {
                            result = 0;
                        }
                    }
                    index++;
                }
                return result;
            }
        }

        /// <summary>
        /// Matches isTrueOrFalse for types 0, 2, 3 and 4, but an event condition (type 1) always
        /// answers -1 here without looking at the event queue.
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
                return -1;
            }
        }

        /// <summary>
        /// Returns the combined type*1000 + subtype of an event condition, so (5,3) gives 5003.
        /// Conditions that keep (0,0) give 0, the same value a sub-type-only (0,0) check would
        /// produce.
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
