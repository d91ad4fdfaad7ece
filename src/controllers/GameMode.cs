namespace dalbelix.controllers {
	public enum GameMode {
		/// <summary>
		/// None is 0, so an unset GameMode is None rather than City.
		/// </summary>
		None,
		City,
		Map,
		LoadScreen,
		Maintenance,
		WrongAPK,
		Banned	
	}
}
