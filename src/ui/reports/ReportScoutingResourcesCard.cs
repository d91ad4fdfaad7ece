/*
 * Holds one resource record set by SetResources and supplies five resource amounts through label
 * getters, each returning null until a record is set. The getter names differ from the fields they
 * read: fuel shows Stone, energy Food, plastic Wood, metal Iron and money Silver.
 */
using UnityEngine;
using System;

using dalbelix.data.model;
using dalbelix.components;

using com.synelix.proto;

namespace dalbelix.ui.reports
{
	public class ReportScoutingResourcesCard : Control
	{
		[System.NonSerialized]
		private ResourceRecord 		_resource;


		public ReportScoutingResourcesCard()
		{

		}


		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

		/// <summary>
		/// Returns this so the call can be chained after the card is created.
		/// </summary>
		public ReportScoutingResourcesCard SetResources(ResourceRecord resource)
		{
			_resource = resource;

			return this;
		}

		private string getFuelCountLabelText(ManagedLabel mLabel)
		{
			if(_resource == null)
				return null;

			return _resource.Stone.ToString();
		}
		
		private string getEnergyCountLabelText(ManagedLabel mLabel)
		{
			if(_resource == null)
				return null;
			
			return _resource.Food.ToString();
		}

		private string getPlasticCountLabelText(ManagedLabel mLabel)
		{
			if(_resource == null)
				return null;
			
			return _resource.Wood.ToString();
		}

		private string getMetalCountLabelText(ManagedLabel mLabel)
		{
			if(_resource == null)
				return null;
			
			return _resource.Iron.ToString();
		}

		private string getMoneyCountLabelText(ManagedLabel mLabel)
		{
			if(_resource == null)
				return null;
			
			return _resource.Silver.ToString();
		}
	}
}
