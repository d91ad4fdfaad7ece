/*
 * Shows one reward in the quest detail view, either a resource amount or a premium item.
 * SetResource and SetItem each store the count and display name, switch to the matching object and
 * icon, and call SetToolTip. getCountText and getItemNameText then return the stored count and
 * name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dalbelix.components;
using dalbelix.data.model;

namespace dalbelix.ui.quests
{
	class QuestsDetailAwardCard : Control
	{
		[SerializeField]
		private UISprite spriteImageResource;
		[SerializeField]
		private UISprite spriteImage;
		[SerializeField]
		private GameObject goToolTipCenter;
		[SerializeField]
		private GameObject goResourceItem;
		[SerializeField]
		private GameObject goPremiumItemAward;
		
		/// <summary>
		/// icons and names are keyed by the same resource ids 1 to 6; any other id throws
		/// KeyNotFoundException in SetResource.
		/// </summary>
		private Dictionary<int, String> icons = new Dictionary<int,string>() {
			{ 1,"icon_quests_res_money"   },
			{ 2,"icon_quests_res_fuel"    },
			{ 3,"icon_quests_res_energy"  },
			{ 4,"icon_quests_res_metal"   },
			{ 5,"icon_quests_res_plastic" },
			{ 6,"icon_quests_res_diamonds"},
		};
		private Dictionary<int, String> names = new Dictionary<int,string>() {
			{ 1,"MONEY"   },
			{ 2,"FUEL"    },
			{ 3,"ENERGY"  },
			{ 4,"METAL"   },
			{ 5,"PLASTIC" },
			{ 6,"DIAMOND" },
		};

		private int _count;
		private int _resource;
		private string _itemName;
		private string _itemIcon;

		public QuestsDetailAwardCard SetResource(int resource, int count)
		{
			this._count = count;
			this._resource = resource;
			// Resource names are localization keys, while premium items supply their name through
			// GetName.
			this._itemName = Localization.Get(names[resource]);
			this.goResourceItem.SetActive(true);
			this.goPremiumItemAward.SetActive(false);
			KHAWUIHelper.setControlImage(spriteImageResource, icons[resource]);
			this.SetToolTip();
			return this;
		}
		
		public QuestsDetailAwardCard SetItem(dalbelix.data.model.PremiumItems item, int count)
		{
			this._count = count;
			this._itemName = item.GetName();
			this._itemIcon = item.Icon;
			this.goResourceItem.SetActive(false);
			this.goPremiumItemAward.SetActive(true);
			KHAWUIHelper.setControlImage(spriteImage, item.Icon);
			this.SetToolTip();
			return this;
		}
		
		public void SetToolTip()
		{
			UIPlayTween tPlayTween = this.GetComponent<UIPlayTween>();
			// Needs a UIPlayTween on the same object, whose tween target becomes the tooltip
			// object.
			tPlayTween.tweenTarget = this.goToolTipCenter;
		}

		public override ControlType getType ()
		{
			return ControlType.SliderCard;
		}
		
		public override void ShowControl()
		{
			base.ShowControl();
		}

		public override void HideControl ()
		{
			base.HideControl();
		}
		
		private String getCountText(ManagedLabel mLabel)
		{
			return _count.ToString();
		}
		
		private String getItemNameText(ManagedLabel mLabel)
		{
			return this._itemName;
		}
	}
}
