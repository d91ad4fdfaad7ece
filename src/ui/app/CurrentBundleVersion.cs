namespace dalbelix.ui.app
{
    /// <summary>
    /// The version of the running build, as the payment registration reports it to the server: the
    /// version of the game's assembly.
    /// </summary>
    public static class CurrentBundleVersion
    {
        public static readonly string version = typeof(CurrentBundleVersion).Assembly.GetName().Version.ToString();
    }
}
