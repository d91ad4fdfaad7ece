/*
 * Reads quest definition text line by line and builds QCQuestBlock objects with their
 * QCConditionBlock children. Lines between QUEST and ENDQUEST set quest fields, and lines between
 * CONDITION and ENDCOND inside a quest set condition fields. Keywords match in any letter case,
 * and lines that match nothing are skipped. Each ENDQUEST finishes the quest with the next id in
 * sequence, 1, 2, 3 within one call; each ENDCOND finishes the condition and attaches it to the
 * current quest. The string overload loads a Unity TextAsset resource and passes its bytes to the
 * stream overload.
 */
using System;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;




namespace dalbelix.quest
{
    public class QCQuestsParser
    {
        /// <summary>
        /// Captures everything between the first and last double quote, so a value written as "key"
        /// in quotes yields key. It is used to tell text find targets from numbers.
        /// </summary>
        private static Regex stringValuePattern = new Regex("\"([\\S\\s]*)\"");
        private static Regex startQuestPattern = new Regex("^(?i)\\s*QUEST\\s*$");
        private static Regex endQuestPattern = new Regex("^(?i)\\s*ENDQUEST\\s*$");
        private static Regex startConditionPattern = new Regex("^(?i)\\s*CONDITION\\s*$");
        private static Regex endConditionPattern = new Regex("^(?i)\\s*ENDCOND\\s*$");
        /// <summary>
        /// Like the other key=value patterns, the spaces before the value are consumed and the
        /// greedy group backs off to end on a non-space character. The captured value therefore has
        /// no surrounding whitespace: for "  NAME =  SQ_3  " group 1 is "SQ_3".
        /// </summary>
        private static Regex namePattern = new Regex("^(?i)\\s*NAME\\s*=\\s*([\\S\\s]*\\S+)\\s*$");
        private static Regex maxtimePattern = new Regex("^(?i)\\s*MAXTIME\\s*=\\s*(\\d+)\\s*$");
        private static Regex titlePattern = new Regex("^(?i)\\s*TITLE\\s*=\\s*([\\S\\s]*\\S+)\\s*$");
        private static Regex descriptionPattern = new Regex("^(?i)\\s*DESCRIPTION\\s*=\\s*([\\S\\s]*\\S+)\\s*$");
        private static Regex finalDescriptionPattern = new Regex("^(?i)\\s*FINALDESCRIPTION\\s*=\\s*([\\S\\s]*\\S+)\\s*$");
        private static Regex questgiverPattern = new Regex("^(?i)\\s*QUESTGIVER\\s*=\\s*([\\S\\s]*\\S+)\\s*$");
        private static Regex questIconPattern = new Regex("^(?i)\\s*QUESTICON\\s*=\\s*([\\S\\s]*\\S+)\\s*$");
        /// <summary>
        /// Group 1 is the 1-based clause number, group 2 any suffix attached to it and group 3 the
        /// value: "CLAUSE2NEED = 5" gives 2, "NEED" and "5".
        /// </summary>
        private static Regex clausePattern = new Regex("^(?i)\\s*CLAUSE(\\d+)(\\S*)\\s*=\\s*([\\S\\s]*\\S+)\\s*$");
        /// <summary>
        /// Same layout for awards: "AWARD1TEXT = Gold" gives 1, "TEXT" and "Gold".
        /// </summary>
        private static Regex awardPattern = new Regex("^(?i)\\s*AWARD(\\d+)(\\S*)\\s*=\\s*([\\S\\s]*\\S+)\\s*$");
        private static Regex needPattern = new Regex("^(?i)\\s*NEED\\s*=\\s*([\\S\\s]*\\S+)\\s*$");
        private static Regex subNeedPattern = new Regex("^(?i)\\s*SUBNEED\\s*=\\s*([\\S\\s]*\\S+)\\s*$");
        private static Regex doPattern = new Regex("^(?i)\\s*DO\\s*=\\s*([\\S\\s]*\\S+)\\s*$");
        private static Regex subDoPattern = new Regex("^(?i)\\s*SUBDO\\s*=\\s*([\\S\\s]*\\S+)\\s*$");
        private static Regex endflagPattern = new Regex("^(?i)\\s*ENDFLAG\\s*=\\s*([\\S\\s]*\\S+)\\s*$");
        /// <summary>
        /// Matches "CLAUSE = n" with no digits right after the word, which clausePattern cannot
        /// match because it needs digits directly after CLAUSE. It is only tried inside a
        /// condition.
        /// </summary>
        private static Regex addClausePattern = new Regex("^(?i)\\s*CLAUSE\\s*=\\s*(\\d+)\\s*$");
        /// <summary>
        /// Accepts values such as 3, 1.5 or .5, but not "2." or a sign; the text is passed on
        /// unparsed.
        /// </summary>
        private static Regex timeoutPattern = new Regex("^(?i)\\s*TIMEOUT\\s*=\\s*(\\d*\\.?\\d+)\\s*$");

        public QCQuestsParser()
        {
        }

        public static void parseFile(string filename)
        {
            try
            {
                // Resources.Load returns null when no TextAsset has this name, and the exception
                // that follows is caught below. Every failure here, including format and index
                // errors escaping the stream overload, is logged and not rethrown.
                var file = Resources.Load<TextAsset>(filename);
                byte[] fileData = file.bytes;
                MemoryStream sr = new MemoryStream(fileData);
                // The stream is read from its current position to the end.
                parseFile(sr);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log("Error read quest file " + filename);
                UnityEngine.Debug.LogException(e);
            }
        }

        public static void parseFile(Stream stream)
        {
            try
            {
                // 0 - reading everything, 1 - reading a quest, 2 - reading a condition
                int state = 0;
                // Counts the quests finished in this call, so each ENDQUEST receives the next id,
                // starting at 1.
                int lastQuestIDnumber = 0;
                // Placeholders so that currQuest and currCond are never null; a QUEST line
                // replaces currQuest and a CONDITION line replaces currCond.
                QCQuestBlock currQuest = new QCQuestBlock();
                QCConditionBlock currCond = new QCConditionBlock(currQuest);
                long available = stream.Length - stream.Position;
                int lineLength = 0;
                StreamReader br = new StreamReader(stream);
                string line = null;
                // ReadLine drops the line ending, and each line is matched only against the
                // patterns of the current state.
                while (!br.EndOfStream && (line = br.ReadLine()) != null)
                {
                    lineLength = line.Length + 2;//line lenght and \r\n

                    switch (state)
                    {
                        case 0:
                            // Outside a quest, only QUEST is recognised and every other line is
                            // skipped.
                            Match matcher = startQuestPattern.Match(line);
                            if (matcher.Success)
                            {
                                state = 1;
                                // QUEST is not checked in state 1, so a second QUEST line inside a
                                // quest is ignored.
                                currQuest = new QCQuestBlock();
                            }
                            break;
                        case 1:
                            matcher = endQuestPattern.Match(line);
                            if (matcher.Success)
                            {
                                state = 0;
                                // The pre-increment gives the first quest id 1, so this call never
                                // passes 0.
                                currQuest.finishCreating(++lastQuestIDnumber);
                            }
                            else
                            {
                                // Patterns are tried in a fixed order, and the first one that
                                // matches handles the line.
                                matcher = namePattern.Match(line);
                                if (matcher.Success)
                                {
                                    // setName also derives the server quest id and builds a new
                                    // hidden condition block, so a second NAME line replaces both.
                                    currQuest.setName(matcher.Groups[1].Value);
                                    QLog.q("PARSE QUEST. questName=" + currQuest.getName());
                                }
                                else
                                {
                                    matcher = maxtimePattern.Match(line);
                                    if (matcher.Success)
                                    {
                                        // maxtimePattern accepts only digits, so setMaxTime
                                        // receives non-negative number text; a value beyond int
                                        // range throws OverflowException.
                                        currQuest.setMaxTime(matcher.Groups[1].Value);
                                    }
                                    else
                                    {
                                        matcher = startConditionPattern.Match(line);
                                        if (matcher.Success)
                                        {
                                            // From here on, lines belong to the new condition
                                            // until ENDCOND. Quest keywords such as TITLE or
                                            // ENDQUEST are not recognised in that state, though
                                            // NAME is and goes to the condition.
                                            state = 2;
                                            currCond = new QCConditionBlock(currQuest);
                                        }
                                        else
                                        {
                                            matcher = titlePattern.Match(line);
                                            if (matcher.Success)
                                            {
                                                currQuest.setTitle(matcher.Groups[1].Value);
                                            }
                                            else
                                            {
                                                matcher = descriptionPattern.Match(line);
                                                if (matcher.Success)
                                                {
                                                    StringBuilder des = new StringBuilder(matcher.Groups[1].Value);
                                                    // Replaces each two-character backslash-n sequence
                                                    // written in the file with a real line break, so
                                                    // multi-line text fits on one line.
                                                    des.Replace("\\n", "\n");
                                                    currQuest.setDescription(des.ToString());
                                                }
                                                else
                                                {
                                                    matcher = finalDescriptionPattern.Match(line);
                                                    if (matcher.Success)
                                                    {
                                                        StringBuilder fdes = new StringBuilder(matcher.Groups[1].Value);
                                                        fdes.Replace("\\n", "\n");
                                                        currQuest.setFinalDescription(fdes.ToString());
                                                    }
                                                    else
                                                    {
                                                        matcher = questgiverPattern.Match(line);
                                                        if (matcher.Success)
                                                        {
                                                            currQuest.setQuestgiverImage(matcher.Groups[1].Value);
                                                        }
                                                        else
                                                        {
                                                            matcher = questIconPattern.Match(line);
                                                            if (matcher.Success)
                                                            {
                                                                currQuest.setQuestIconImage(matcher.Groups[1].Value);
                                                            }
                                                            else
                                                            {
                                                                matcher = clausePattern.Match(line);
                                                                if (matcher.Success)
                                                                {
                                                                    // Clause numbers are 1-based and index n-1 in arrays
                                                                    // of length maxClausesNum, so with the default of 3
                                                                    // only CLAUSE1 to CLAUSE3 are valid. A number of 0
                                                                    // or 4 throws IndexOutOfRangeException, which stops
                                                                    // parsing of the stream.
                                                                    int n = System.Convert.ToInt32(matcher.Groups[1].Value);
                                                                    string add = matcher.Groups[2].Value;
                                                                    // An empty suffix means the line gives the clause
                                                                    // text itself.
                                                                    if (add == null || add == string.Empty)
                                                                    {
                                                                        StringBuilder clau = new StringBuilder(matcher.Groups[3].Value);
                                                                        clau.Replace("\\n", "\n");
                                                                        string[] buf = currQuest.getClauses();
                                                                        // The array is edited in place through the getter,
                                                                        // and setting it back stores the same reference.
                                                                        buf[n - 1] = clau.ToString();
                                                                        currQuest.setClauses(buf);
                                                                    }
                                                                    else
                                                                    {
                                                                        // The suffix comparison is case-sensitive even
                                                                        // though the pattern ignores case, so only the exact
                                                                        // suffix NEED sets the required count. It also
                                                                        // resets that clause's finished count to 0.
                                                                        if (add == "NEED")
                                                                        {
                                                                            // For example, "CLAUSE2NEED = 5" stores 5 at index 1
                                                                            // of clausesNeed.
                                                                            int needCount = System.Convert.ToInt32(matcher.Groups[3].Value);
                                                                            int[] buf = currQuest.getClausesNeed();
                                                                            buf[n - 1] = needCount;
                                                                            currQuest.setClausesNeed(buf);
                                                                            buf = currQuest.getClausesFinished();
                                                                            buf[n - 1] = 0;
                                                                            currQuest.setClausesFinished(buf);
                                                                        }
                                                                        else
                                                                        {
                                                                            // Any other suffix sets the clause's find target. A
                                                                            // quoted value becomes a text target; anything else
                                                                            // must parse as an int, or Convert.ToInt32 throws
                                                                            // FormatException.
                                                                            string buf = matcher.Groups[3].Value;
                                                                            matcher = stringValuePattern.Match(buf);
                                                                            QCFind find;
                                                                            if (matcher.Success)
                                                                            {
                                                                                find = QCFind.String(matcher.Groups[1].Value);
                                                                            }
                                                                            else
                                                                            {
                                                                                find = QCFind.Int(System.Convert.ToInt32(buf));
                                                                            }
                                                                            var finds = currQuest.getClausesFind();
                                                                            finds[n - 1] = find;
                                                                            currQuest.setClausesFind(finds);
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Award numbers are also 1-based, indexing n-1 in
                                                                    // arrays of length maxAwardsNum.
                                                                    matcher = awardPattern.Match(line);
                                                                    if (matcher.Success)
                                                                    {
                                                                        int n = System.Convert.ToInt32(matcher.Groups[1].Value);
                                                                        string sub = matcher.Groups[2].Value;
                                                                        StringBuilder clau = new StringBuilder(matcher.Groups[3].Value);
                                                                        clau.Replace("\\n", "\n");
                                                                        // Only the exact suffix TEXT stores into the award
                                                                        // texts. Any other suffix, or none, stores into the
                                                                        // award icons, as with "AWARD2ICON = coin.png".
                                                                        if (sub == "TEXT")
                                                                        {
                                                                            string[] buf = currQuest.getAwardsText();
                                                                            buf[n - 1] = clau.ToString();
                                                                            currQuest.setAwardsText(buf);
                                                                        }
                                                                        else
                                                                        {
                                                                            string[] buf = currQuest.getAwardsIcons();
                                                                            buf[n - 1] = clau.ToString();
                                                                            currQuest.setAwardsIcons(buf);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case 2:
                            matcher = endConditionPattern.Match(line);
                            if (matcher.Success)
                            {
                                // finishCreating runs on the condition before it is attached, and
                                // the parser then returns to the quest state.
                                currCond.finishCreating();
                                currQuest.addConditionBlock(currCond);
                                state = 1;
                            }
                            else
                            {
                                // Conditions use the same NAME pattern as quests, but the value
                                // goes to the condition block.
                                matcher = namePattern.Match(line);
                                if (matcher.Success)
                                {
                                    currCond.setName(matcher.Groups[1].Value);
                                    QLog.q("PARSE CONDITION. conditionName=" + currCond.getName());
                                }
                                else
                                {
                                    matcher = needPattern.Match(line);
                                    if (matcher.Success)
                                    {
                                        // NEED, SUBNEED, DO, SUBDO, ENDFLAG and TIMEOUT values are
                                        // passed on as raw text for the condition block to
                                        // interpret.
                                        currCond.setNeedBlock(matcher.Groups[1].Value);
                                    }
                                    else
                                    {
                                        matcher = subNeedPattern.Match(line);
                                        if (matcher.Success)
                                        {
                                            currCond.setSubNeedBlock(matcher.Groups[1].Value);
                                        }
                                        else
                                        {
                                            matcher = doPattern.Match(line);
                                            if (matcher.Success)
                                            {
                                                currCond.addFunctions(matcher.Groups[1].Value);
                                            }
                                            else
                                            {
                                                matcher = subDoPattern.Match(line);
                                                if (matcher.Success)
                                                {
                                                    currCond.addSubFunctions(matcher.Groups[1].Value);
                                                }
                                                else
                                                {
                                                    matcher = endflagPattern.Match(line);
                                                    if (matcher.Success)
                                                    {
                                                        currCond.setEndFlag(matcher.Groups[1].Value);
                                                    }
                                                    else
                                                    {
                                                        matcher = timeoutPattern.Match(line);
                                                        if (matcher.Success)
                                                        {
                                                            currCond.setTimeOut(matcher.Groups[1].Value);
                                                        }
                                                        else
                                                        {
                                                            matcher = addClausePattern.Match(line);
                                                            if (matcher.Success)
                                                            {
                                                                // The digits are converted here and handed to
                                                                // setAddClauseNum as an int. A line that matches
                                                                // nothing in this state is skipped.
                                                                int n = System.Convert.ToInt32(matcher.Groups[1].Value);
                                                                currCond.setAddClauseNum(n);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            catch (IOException e)
            {
                // Only IOException is caught here. Format, overflow and index errors pass to the
                // caller, which for the string overload is its own catch.
                UnityEngine.Debug.LogError(e);
            }
        }
    }
}
