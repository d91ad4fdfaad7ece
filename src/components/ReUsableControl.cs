namespace dalbelix.components {
    /// <summary>
    /// A control the pool hands out again: RemoveControl returns it to the pool, ResetControl
    /// clears it for its next use, and isReusedControl tells whether it has been used before.
    /// </summary>
    public interface ReUsableControl {
        bool isReusedControl();
        void ResetControl();
        void RemoveControl();
    }
}
