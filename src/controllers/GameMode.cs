namespace dalbelix.controllers {
	public enum GameMode {
		/// <summary>
		/// NoMode is 0, so an unset GameMode is NoMode rather than City.
		/// </summary>
		NoMode,
		City,
		Map,
		LoadScreen,
		Maintenance,
		WrongAPK,
		Banned	
	}
}
