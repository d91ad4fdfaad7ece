/*
 * Holds one clanmate help queue entry parsed from a server JSON object, with the display name
 * resolved from static building or science data according to type. queueForCard instead builds a
 * partial record with only the type, user id and queue id set.
 */
using UnityEngine;
using com.synelix.json;

namespace dalbelix.data.model
{
	public class ClanMateHelpRecord
	{
		public int userId;
		public string login;
		public int queueId;
		
		public int objectId;
		public string objectName;
		public int objectLevel;
		
		public int type;
		
		public int helpCount;
		public int maxHelpCount;
		
		//Object Types
		public const int OBJECT_TYPE_BUILDING = 1;
		public const int OBJECT_TYPE_SCIENCE = 2;
		
		public ClanMateHelpRecord()
		{
		}
		
		public static ClanMateHelpRecord afterGetClanmateHelpQueue(JSONObject queue)
		{
			ClanMateHelpRecord data = new ClanMateHelpRecord();
			data.userId = queue.getInt("user_id");
			data.login = queue.getString("login");
			data.queueId = queue.getInt("queue_id");
			data.objectId = queue.getInt("object_id");
			
			data.type = queue.getInt("type");
			
			// Any type other than OBJECT_TYPE_BUILDING is looked up as a science. objectId must
			// exist in the chosen dictionary or the indexer throws, and type has to be read before
			// this line.
			data.objectName = data.type == OBJECT_TYPE_BUILDING 
				? GameStateStatic.buildingsDict[data.objectId].GetName() 
				: GameStateStatic.sciencesDict[data.objectId].GetName();
			
			data.objectLevel = queue.getInt("level");
			
			data.helpCount = queue.getInt("help_count");
			data.maxHelpCount = queue.getInt("max_count");
			
			return data;
		}
		
		public static ClanMateHelpRecord queueForCard(int type, int userId, int queueId)
		{
			return new ClanMateHelpRecord
			{
				type = type,
				userId = userId,
				queueId = queueId
			};
		}
	}
}
