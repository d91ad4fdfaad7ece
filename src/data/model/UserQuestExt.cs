using System.Collections.Generic;

using ModelDict = System.Collections.Generic.Dictionary<int, dalbelix.data.model.UserQuest>;
using dalbelix.data.model;
using Modeler = dalbelix.data.model.UserQuest;
using dalbelix.communication;
using dalbelix.data.dictionary;
using Assets.Scripts.View_2;

namespace dalbelix.data.model {
    /// <summary>
    /// Extension helpers over the server-side user quest record and the static quest table.
    /// </summary>
    public static class UserQuestExt {

        /// <summary>Check quest has completed</summary>
        public static bool isQuestFinished(this Modeler self) {
            // The server flag counts as true only when it is exactly 1; any other value, such as
            // 0, 2 or -1, reads as false.
            return self.IsFinished == 1 ? true : false;
        }

        /// <summary>Check quest has  award</summary>
        public static bool isAwardTaken(this Modeler self) {
            return self.GetAward == 1 ? true : false;
        }

        /// <summary>Check quest has started</summary>
        public static bool isQuestStarted(this Modeler self) {
            return self.Started == 1 ? true : false;
        }

        /// <summary>
        /// Check current quest was shown on logon.
        /// </summary>
        /// <returns><c>true</c>, if quest was shown already, <c>false</c> otherwise.</returns>
        /// <param name="self">Self.</param>
        public static bool isQuestWasShown(this Modeler self) {
            return self.WasShown == 1 ? true : false;
        }

        /// <summary> Проверяет, что квест находиться в цепочке title-квестов</summary>
        public static bool isInTitleQuestChapter(this Modeler self) {
            // A quest id missing from the static table is treated as outside any chapter rather
            // than failing the lookup.
            if (!GameStateStatic.questsDict.ContainsKey(self.QuestId)) {
                return false;
            }
            Quest quest = GameStateStatic.questsDict[self.QuestId];
            // Title chapters are ids 900 through 1000 inclusive.
            return (quest.ChapterId > 899 &&
                    quest.ChapterId <= 1000);
        }

        /// <summary> Проверяет, что квест находится в цепочке tutorial-квестов</summary>
        public static bool isInTutorialQuestChapter(this Modeler self) {
            if (!GameStateStatic.questsDict.ContainsKey(self.QuestId)) {
                return false;
            }
            Quest quest = GameStateStatic.questsDict[self.QuestId];
            // Tutorial chapters are those with id 0 or below.
            return quest.ChapterId <= 0;
        }

        public static void setQuestWasShown(this Modeler self) {
            // Sends a request to the server with the quest id; the local WasShown field is not
            // changed here.
            WrapperHelper.wrapperRequest(232, self.QuestId.ToString());
        }

        //Считает награду за квест
        public static PremiumItems getAwardPremiumItem(this Modeler self) {
            // An unknown quest id falls back to the awards of Defaults.Quest.
            return PremiumItemHelper.getPremiumItemById(
                        (GameStateStatic.questsDict.ContainsKey(self.QuestId) ? 
                            GameStateStatic.questsDict[self.QuestId] : Defaults.Quest).Awards);
        }
    }
}
