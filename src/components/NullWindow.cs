namespace dalbelix.components {
    /// <summary>
    /// The dimming panel ControlManager lays under the topmost small window, so that the windows
    /// below it take no clicks. active shows or hides it; depth and sortingOrder are its panel's.
    /// </summary>
    public class NullWindow : UIPanel {
        public bool active {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }
    }
}
