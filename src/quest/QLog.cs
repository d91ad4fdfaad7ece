/*
 * Sends quest log lines, prefixed "QC", to the Unity console only while
 * QuestEventHandler.shouldLogQuests is set.
 */
namespace dalbelix.quest
{
	public class QLog
	{

		public QLog()
		{

		}

		public static void q(string tag, string msg)
		{
			if(QuestEventHandler.shouldLogQuests)
			{
				UnityEngine.Debug.Log("QC " + "tag: " + tag + "; \nQC msg: " + msg);
			}
		}

		public static void q(string msg)
		{
			if(QuestEventHandler.shouldLogQuests)
			{
				UnityEngine.Debug.Log("QC " + msg);
			}
		}
	}
}
