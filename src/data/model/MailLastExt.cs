/*
 * Counts and orders the player's mail conversations from GameState.mailLastsList. Each MailLast
 * has two participants, each with its own unread counter and deletion flag, and the helpers pick
 * the side that matches GameState.selfUserId. The administration mailbox is recognised by a
 * participant id of -2 and is counted apart from player conversations.
 */
using System.Collections.Generic;
using System.Linq;

namespace dalbelix.data.model {
    public static class MailLastExt {
        #region Расширения

        /// <summary>
        /// Returns 0 when the player has deleted the conversation on their side. Otherwise it
        /// returns side 1's counter when UserId1 is the player, and side 2's counter in every other
        /// case.
        /// </summary>
        private static int getNotReadByUser(this MailLast self) {
            if (self.UserId1 == GameState.selfUserId && self.UserDel1 == 1 ||
                self.UserId2 == GameState.selfUserId && self.UserDel2 == 1) {
                return 0;
            }
            return self.UserId1 == GameState.selfUserId ? self.UserNotRead1 : self.UserNotRead2;
        }

        #endregion

        #region Вспомогательные методы

        /// <summary>
        //  * Формула подсчёта непрочитанных сообщений от игроков 
        //  * 
        //  * @return int количество непрочитанных сообщений 
        //  */
        /// </summary>
        /// <returns></returns>
        public static int getNotReadMessagesFromUsers() {
            int notReadMessagesCounter = 0;
            foreach (MailLast mailLast in GameState.mailLastsList) {
                // исключаем почтовый ящик администрации
                if (mailLast.UserId1 == -2 ||
                    mailLast.UserId2 == -2) continue;

                // This counts conversations, not messages: two threads with 3 and 1 unread give 2.
                if (mailLast.getNotReadByUser() > 0) notReadMessagesCounter++;
            }
            return notReadMessagesCounter;
        }

        /// <summary>
        /// Получаем количество и список сообщений от юзеров
        /// </summary>
        /// <returns></returns>
        public static List<MailLast> LastMessageCountWithoutAdmin() {
            List<MailLast> arrayAll = new List<MailLast>();

            foreach (MailLast mailLast in GameState.mailLastsList) {
                // исключаем почтовый ящик администрации
                if (mailLast.UserId1 == -2 ||
                    mailLast.UserId2 == -2) continue;

                // Keeps only conversations the player takes part in and has not deleted on their
                // side.
                if (mailLast.UserId1 == GameState.selfUserId && mailLast.UserDel1 == 0 ||
                    mailLast.UserId2 == GameState.selfUserId && mailLast.UserDel2 == 0) {
                    arrayAll.Add(mailLast);
                }
            }
            // Threads with more unread messages come first, and ties are ordered by newest Time.
            return arrayAll.OrderByDescending(getNotReadByUser).ThenByDescending(x => x.Time).ToList();
        }

        /// <summary>
        //  * Получить количество непрочитанных сообщений от администрации  
        //  * 
        //  * @return int Количество непрочитанных сообщений 
        //  */
        /// </summary>
        /// <returns></returns>
        public static int NotReadAdminMessageCount() {
            foreach (MailLast mailLast in GameState.mailLastsList) {
                // учитываем только почтовый ящик администрации
                if (mailLast.UserId1 != -2 &&
                    mailLast.UserId2 != -2) continue;

                if (mailLast.UserId1 == GameState.selfUserId && mailLast.UserDel1 == 0 ||
                    mailLast.UserId2 == GameState.selfUserId && mailLast.UserDel2 == 0) {
                    // Only the first matching admin conversation is counted. The player's deletion
                    // flag was already checked above, so the raw counter is returned.
                    return NotReadMessagesCount(mailLast);
                }
            }
            return 0;
        }
        /// <summary>
        //  * Идентификатор видимого собеседника 
        //  * 
        //  * @return int Идентификатор собеседника 
        //  */
        /// </summary>
        /// <returns></returns>
        public static int OpponentUserId(this MailLast self) {
            // If the player is not UserId1, UserId1 is returned, even when the player is not
            // UserId2 either.
            return (self.UserId1 == GameState.selfUserId) ? self.UserId2 : self.UserId1;
        }

        public static int NotReadMessagesCount(this MailLast self) {
            // Deletion flags are not checked here, unlike in getNotReadByUser.
            return (self.UserId1 == GameState.selfUserId) ? self.UserNotRead1 : self.UserNotRead2;
        }

        #endregion

    }
}
