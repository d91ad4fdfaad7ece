/*
 * Data holder that pairs a building id and type with a location number and a ForMoney flag, all
 * set by its constructor.
 */
using Newtonsoft.Json;

namespace dalbelix.data.model
{
	public class BuildBuilding
	{
		public int BuildingId;
		public int BuildingType;
		public int LocationNum;
		public bool ForMoney;
		public BuildBuilding(int buildingId, int buildingType, int locationNum, bool forMoney)
		{
			BuildingId = buildingId;
			BuildingType = buildingType;
			LocationNum = locationNum;
			ForMoney = forMoney;
		}
	}
}
