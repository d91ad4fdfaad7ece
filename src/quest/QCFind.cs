/*
 * Describes a city building to look up, either by name or by numeric id. Object resolves it
 * through the CityMapController singleton each time it is read, so the result follows the current
 * map rather than being cached.
 */
using System;
using dalbelix.animation;
using dalbelix.controllers;
using UnityEngine;

namespace dalbelix.quest
{
	public class QCFind
	{
		private string objectName;
		private int objectId;
		private int type;

		private QCFind(int type)
		{
			this.type = type;
		}

		public static QCFind String(string objectName)
		{
			// Type 0 marks a lookup by name.
			QCFind find = new QCFind(0);
			find.objectName = objectName;

			return find;
		}

		public static QCFind Int(int objectId)
		{
			QCFind find;
			// An id of 0 is given type 2 and any other id type 1; Object looks both up by id.
			if (objectId == 0)
			{
				find = new QCFind(2);
				find.objectId = objectId;
			}
			else
			{
				find = new QCFind(1);
				find.objectId = objectId;
			}

			return find;
		}

		public virtual ObjectPosition Object
		{
		    get
		    {
		        if (type == 0)
		        {
		            return CityMapController.getInstance().getCityBuildingByName(objectName);
		        }

		        return CityMapController.getInstance().getCityBuildingById(objectId);
		    }
		}

	    public virtual int ObjectType
	    {
	        get { return type; }
	    }

	    public virtual string ObjectName
	    {
	        get { return objectName; }
	    }
	}

}
