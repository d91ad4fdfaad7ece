using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using dalbelix.data;
using dalbelix.data.model;

namespace dalbelix.components {
    /// <summary>
    /// A label whose text is set for it, by its managedType:
    /// Localized is Localization.Get(key), and an empty key takes the label's own text as the key;
    /// ServerLocalized is the server string given by setServerString with its substitutions;
    /// CodeManaged is what the owning Control returns from its getXxxText(ManagedLabel) method,
    /// where Xxx comes from this GameObject's name as ButtonClick derives xxxButtonClick ("Title"
    /// maps to getTitleText, "Time_Label" to getTimeLabelText), and null gives an empty label;
    /// Ignored leaves the text to whoever writes lbl.text.
    /// The text is then shaped by managedFormat. It is refreshed in the frame after the label is
    /// enabled, on OnControlChanged (the root control's broadcast, or a data change the label
    /// subscribed to), on SetLabelChanged, and every second while UpdateByTimer is set.
    /// </summary>
    [RequireComponent(typeof(UILabel))]
    public class ManagedLabel : MonoBehaviour {
        public const string TextMethodPrefix = "get";
        public const string TextMethodSuffix = "Text";

        public ManagedType managedType;
        public ManagedFormat managedFormat;

        /// <summary>
        /// Localization key of a Localized label.
        /// </summary>
        public string key;

        public bool UpdateByTimer;

        /// <summary>
        /// The Control that owns the label; when not linked, the nearest Control above it.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        public Control ctrl;

        private UILabel _lbl;
        private ServerLocalizedString? _serverString;
        private Type _textMethodOwner;
        private MethodInfo _textMethod;
        private bool _changed;
        private float _nextTimerUpdate;

        public UILabel lbl {
            get {
                if (_lbl == null) _lbl = GetComponent<UILabel>();
                return _lbl;
            }
        }

        public void SetLabelChanged() {
            UpdateText();
        }

        public void setServerString(ServerLocalizedString? serverString) {
            _serverString = serverString;
            managedType = ManagedType.ServerLocalized;
            UpdateText();
        }

        public void setResourcesLocalizedKey(string localizationKey) {
            key = localizationKey;
            managedType = ManagedType.Localized;
            UpdateText();
        }

        void OnEnable() {
            _changed = true;
        }

        void OnDisable() {
            // The subscriptions are made again by the getters when the label shows next.
            if (ctrl != null) ctrl.getPublisher().Free(this);
        }

        void LateUpdate() {
            if (_changed || (UpdateByTimer && Time.time >= _nextTimerUpdate)) {
                _changed = false;
                _nextTimerUpdate = Time.time + 1f;
                UpdateText();
            }
        }

        void OnControlChanged() {
            UpdateText();
        }

        /// <summary>
        /// Sent by Localization when the language changes.
        /// </summary>
        void OnLocalize() {
            if (managedType == ManagedType.Localized) UpdateText();
        }

        private void UpdateText() {
            string text;
            switch (managedType) {
                case ManagedType.Localized:
                    if (string.IsNullOrEmpty(key)) key = lbl.text;
                    text = Localization.Get(key);
                    break;
                case ManagedType.ServerLocalized:
                    text = _serverString.HasValue ? LocalizationExt.Get(_serverString.Value) : null;
                    break;
                case ManagedType.CodeManaged:
                    if (!getManagedText(out text)) return;
                    break;
                default:
                    return;
            }
            lbl.text = Format(text, managedFormat) ?? string.Empty;
        }

        /// <summary>
        /// False when there is no owner or getter, or the getter throws; the text then stays.
        /// </summary>
        private bool getManagedText(out string text) {
            text = null;
            if (ctrl == null) ctrl = GetComponentInParent<Control>();
            if (ctrl == null) return false;
            var type = ctrl.GetType();
            if (_textMethodOwner != type) {
                _textMethodOwner = type;
                _textMethod = type.GetMethod(TextMethodName(gameObject.name),
                    BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
                    new Type[] { typeof(ManagedLabel) }, null);
            }
            if (_textMethod == null) return false;
            try {
                text = (string)_textMethod.Invoke(ctrl, new object[] { this });
                return true;
            } catch (TargetInvocationException e) {
                Debug.LogError(String.Format("Label {0} : {1} {2}", ctrl.getName(), gameObject.name, e.InnerException), gameObject);
                return false;
            }
        }

        /// <summary>
        /// "Title" gives getTitleText; words split at ' ', '-', '.' and '_' are capitalised and
        /// joined, so "Time_Label" gives getTimeLabelText.
        /// </summary>
        public static string TextMethodName(string objectName) {
            var sb = new StringBuilder(TextMethodPrefix);
            foreach (var word in objectName.Split(new char[] { ' ', '-', '.', '_' })) {
                if (word.Length == 0) continue;
                sb.Append(Char.ToUpperInvariant(word[0])).Append(word, 1, word.Length - 1);
            }
            return sb.Append(TextMethodSuffix).ToString();
        }

        /// <summary>
        /// Shapes a text by the format. Numbers and times are read from the text; a text that is
        /// not one is returned as it is. Times are Unix seconds, shown in UTC but for
        /// DateTimeLocal; a period is seconds.
        /// </summary>
        public static string Format(string text, ManagedFormat format) {
            if (string.IsNullOrEmpty(text)) return text;
            if (format == ManagedFormat.LocationName) return DALBELIXHelper.translitString(text);
            double value;
            if (format == ManagedFormat.None || !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return text;
            switch (format) {
                case ManagedFormat.ResourceCounter:
                    return ((long)value).AsQuantityString();
                case ManagedFormat.NumberWithSpaces:
                    return ((long)value).getFormattedNumber();
                case ManagedFormat.TimePeriod:
                    return FormatPeriod(value);
                case ManagedFormat.Date:
                    return FromUnixTime(value).ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                case ManagedFormat.DateTime:
                    return FromUnixTime(value).ToString("dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture);
                case ManagedFormat.DateTimeReport:
                    return FromUnixTime(value).ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                case ManagedFormat.DateTimeLocal:
                    return FromUnixTime(value).ToLocalTime().ToString("dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture);
            }
            return text;
        }

        /// <summary>
        /// As KHAWUICountDown shows time: mm:ss under an hour, hh:mm:ss under a day, and with days
        /// the count, DAYS_REDUCTION and hh:mm. A negative period shows as 00:00.
        /// </summary>
        private static string FormatPeriod(double seconds) {
            var ts = TimeSpan.FromSeconds(Math.Max(0, Math.Floor(seconds)));
            if (ts.Days == 0 && ts.Hours < 1) return string.Format("{0:D2}:{1:D2}", ts.Minutes, ts.Seconds);
            if (ts.Days == 0) return string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
            return ts.Days + Localization.Get("DAYS_REDUCTION") + " " + string.Format("{0:D2}:{1:D2}", ts.Hours, ts.Minutes);
        }

        private static DateTime FromUnixTime(double seconds) {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds);
        }
    }
}
