namespace dalbelix.components {
    /// <summary>
    /// Objects shown or hidden with the toggle on the same object. Unlike UIToggledObjects, Toggle
    /// always follows that toggle, also when called while another toggle is changing.
    /// </summary>
    public class KHAWUIToggledObjects : UIToggledObjects {
        public new void Toggle() {
            this.ResetControl();
        }
    }
}
