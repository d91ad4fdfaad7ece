using System;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using dalbelix.components;
using UnityEngine;
using dalbelix.data;

namespace dalbelix.components {
    /// <summary>
    /// Calls a non-public instance method on ctrl named after this GameObject. For example,
    /// "Close_Button" maps to closeButtonClick and "controlBackButton" maps to
    /// controlBackButtonClick. The handler takes the GameObject and returns bool.
    /// </summary>
    [RequireComponent(typeof(BoxCollider))]
    public class ButtonClick : MonoBehaviour
    {
        /// <summary>
        /// When set and returning true, the click is dropped before any sound, log or manager call.
        /// </summary>
        public static System.Func<GameObject, bool> IsBlocked; // limitting ButtonClick from registered

        public const string ClickMethodSuffix = "Click";

        public static readonly System.Text.RegularExpressions.Regex NoClickFunctionRegExp = new System.Text.RegularExpressions.Regex("^Tab_|^Collider_|^Card_");

        /// <summary>
        /// whether for performance, ButtonClick is used as hotspot to access detail control data, or it is used as interactive control
        /// </summary>
        public bool IsInteractive = false;

        string clickMethodName;
        MethodInfo clickMethod;

        [SerializeField]
        [HideInInspector]
        /// <summary>
        /// control could be
        /// parent. If button' parent is a Control then this button is delegated by this Control. Delegation is handled by base routine
        /// a reference. This might be not the direct parent but we just have such configure.
        /// </summary>
        public Control ctrl;

        /// <summary>
        /// Without a ctrl the button disables itself. The handler is looked up here once and then
        /// cached.
        /// </summary>
        void OnEnable() {
            if (null == ctrl) {
                enabled = false;
                return;
            }
            getClickMethod(ctrl, this);
        }

        /// <summary>
        /// IsInteractive chooses between press-down and click, so only one of these paths fires per
        /// tap.
        /// </summary>
        public void OnPress(bool isPressed) {
            if (!IsInteractive) return;
            if (!isPressed) return;
            executeClick();
        }
        public void OnClick() {
            if (IsInteractive) return;
            executeClick();
        }

        Exception lastException;
        void executeClick() {
            var buttonName = transform.name;
            var controlName = KHAWUIHelper.getMainControlNameByChildObject(transform.gameObject);

            // With no matching handler a click does nothing at all, not even play a sound.
            if (null == clickMethod) return;
            if (null != ButtonClick.IsBlocked && ButtonClick.IsBlocked(gameObject)) return;
            SoundPlayerFunctions.PlaySoundOnClick(buttonName);

            var fi = false; var isSuccess = false;
            try {
                isSuccess = executeClickMethod(ctrl, this);
                fi = true;
            } catch (Exception e) {
                lastException = e;
            }
            // A false result is logged as a warning and a throw as an error. Reflection wraps the
            // handler's exception, so the inner one carries the handler's own stack trace.
            if (fi && isSuccess) Debug.Log(String.Format("Click {0} : {1}", controlName, buttonName), gameObject);
            else if (fi && !isSuccess) Debug.LogWarning(String.Format("Click {0} : {1}", controlName, buttonName), gameObject);
            else if (null != lastException.InnerException)
                //show info of innerException is merely show info of the inner level
                Debug.LogError(String.Format("Click {0} : {1} {2}", controlName, buttonName, lastException.InnerException.StackTrace), gameObject);
            else
                Debug.LogError(String.Format("Click {0} : {1} {2}", controlName, buttonName, lastException.StackTrace), gameObject);
            // Runs even when the handler returned false or threw.
            ControlManager.OnExecuteClick(ctrl, controlName, buttonName);
        }

        private static bool executeClickMethod(Control ctrl, ButtonClick btn) {
            var mi = getClickMethod(ctrl, btn);
            // A handler with any other return type fails this cast, and the failure is logged as
            // an error.
            return (bool)mi.Invoke(ctrl, new object[] { btn.gameObject });
        }

        private static MethodInfo getClickMethod(Control ctrl, ButtonClick btn, bool force = false)
        {
            // The name is cached, so renaming the GameObject later has no effect unless force is
            // set. These flags skip public handlers, as well as private ones declared on base
            // classes.
            if (force || null == btn.clickMethodName)
            {
                btn.clickMethodName = ConvertToLowerCamelCase(btn.gameObject.name, ButtonClick.ClickMethodSuffix);
                var type = ctrl.GetType();
                btn.clickMethod = type.GetMethod(btn.clickMethodName, BindingFlags.Instance | BindingFlags.NonPublic);
            }
            return btn.clickMethod;
        }
        #region utility function
        /// <summary>
        /// Convert a phrase in a normal starndard utf8 to lowercamelCase form.
        /// Sometime we want to add suffix, adding suffix could handled as parameter
        /// </summary>
        /// <param name="phrase">the string where splitters are removed</param>
        private static string ConvertToLowerCamelCase(string phrase, string suffix = null, string prefix = null)
        {
            var cc = new StringBuilder();
            var words = phrase.Split(new char[] { ' ', '-', '.', '_' });

            if (null != prefix)
                cc.Append(prefix);
            else
            {
                // A multi-word name lowercases its whole first word, but a single word lowers only
                // its first letter. For example, "OK_Btn" gives "okBtn" and "OKBtn" gives "oKBtn".
                // An empty phrase throws on words[0][0].
                if (words.Length > 1)
                    cc.Append(words[0].ToLower());
                else
                    cc.Append(Char.ToLowerInvariant(words[0][0]) + words[0].Substring(1));
                words[0] = string.Empty;
            }

            // When a prefix is given, the first word is not cleared, so it gets capitalised like
            // the rest.
            foreach (var word in words)
            {
                var chars = word.ToCharArray();
                if (chars.Length > 0) chars[0] = new String(chars[0], 1).ToUpper()[0];
                cc.Append(new String(chars));
            }

            if (null != suffix)
                cc.Append(suffix);
            return cc.ToString();
        }
        #endregion
    }
}
