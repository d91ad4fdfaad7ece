/*
 * Resolves which static building record a city building stands for: a positive DestroyBuildingId
 * takes precedence over BuildingId. The chosen id is then used in GameStateStatic.buildingsDict.
 * GetBuildingLevel returns 0 for an unknown id, while BuildingType indexes the dictionary
 * directly, so the id must be present there.
 */
namespace dalbelix.data.model
{
	public static class CityBuildingExt
	{
		public static int GetBuildingLevel(this CityBuilding self)
		{
			if (self.DestroyBuildingId > 0)
			{
				return GameStateStatic.buildingsDict.ContainsKey(self.DestroyBuildingId) 
					? GameStateStatic.buildingsDict[self.DestroyBuildingId].Level 
					: 0;
			}
			
			return GameStateStatic.buildingsDict.ContainsKey(self.BuildingId) 
				? GameStateStatic.buildingsDict[self.BuildingId].Level 
				: 0;
		}
		
		public static int BuildingId(this CityBuilding self)
		{
			return self.DestroyBuildingId > 0 ? self.DestroyBuildingId : self.BuildingId;
		}
		
		public static int BuildingType(this CityBuilding self)
		{
			return GameStateStatic.buildingsDict[BuildingId(self)].FType;
		}
	}
}
