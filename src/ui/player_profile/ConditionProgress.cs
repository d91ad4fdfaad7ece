/*
 * Pairs a condition's description with its current and required points and writes them into two
 * labels; UpgradeItemConditionCard calls ShowValues once, when its card is set up.
 */
using dalbelix.components;
using dalbelix.data;

namespace dalbelix.ui.player_profile
{
    public class ConditionProgress
    {
        private readonly string _description;
        private readonly long _pointsProgress;
        private readonly long _pointsNeeded;

        public ConditionProgress(string description, long pointsProgress, long pointsNeeded)
        {
            _description = description;
            _pointsProgress = pointsProgress;
            _pointsNeeded = pointsNeeded;
        }

        public void ShowValues(ManagedLabel description, ManagedLabel progress)
        {
            // The progress label reads the current points, the localized "FROM" word, then the
            // required points, with both numbers formatted by AsQuantityString.
            string str = Localization.Get("FROM");
            progress.lbl.text = string.Format("{0} {1} {2}", _pointsProgress.AsQuantityString(), str, _pointsNeeded.AsQuantityString());
            description.lbl.text = _description;
        }
    }
}
