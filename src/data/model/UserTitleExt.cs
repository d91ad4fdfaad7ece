/*
 * Adds GetName to UserTitle: it passes the title's TitleName id, as a string, to the Get string
 * extension.
 */
using System.Collections.Generic;

using ModelDict = System.Collections.Generic.Dictionary<int, dalbelix.data.model.UserTitle>;
using dalbelix.data.model;
using Modeler = dalbelix.data.model.UserTitle;
using dalbelix.data.dictionary;
using Assets.Scripts.View_2;

namespace dalbelix.data.model {
    public static class UserTitleExt {
        /// <summary>
        /// Returns localized title name 
        /// </summary>
        public static string GetName(this UserTitle self) {
            // A missing TitleName is logged as an error and gives null, so callers must handle a
            // null name.
            if (self.TitleName == null) {
                UnityEngine.Debug.LogError("Для титула ID=" + self.Id + " не назначено TitleName");
                return null;
            }
            return self.TitleName.Value.Id.ToString().Get();
        }

    }

}
