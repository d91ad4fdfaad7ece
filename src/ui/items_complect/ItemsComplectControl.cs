/*
 * Shows one equipment set for a hero and how much of it is collected. UpdateControl builds a
 * slot-to-item map from the static item data for the set. It then replaces each slot's entry with
 * the owned piece when the hero has one, dims the slots that are not owned and counts the owned
 * ones. The label getters, the tooltip loader and the slot lookup all read that map and the
 * counter, so they return current values only after UpdateControl has run. ShowControl subscribes
 * UpdateControl to item and slot data changes, then runs it, the base show, tooltip loading and
 * scroll reset in that order.
 */
using System.Collections.Generic;
using System.Linq;
using dalbelix;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.components;
using dalbelix.ui.player_profile;
using UnityEngine;

namespace dalbelix.ui.items_complect
{
	public class ItemsComplectControl : Control
	{
		/// <summary>
		/// Each slot has three sprites: a Bg whose alpha marks owned or missing, an Image with the
		/// item picture, and a BGColor tinted by the item's FType.
		/// </summary>
		[SerializeField] private UISprite spriteControlCloseButton;
		[SerializeField] private UISprite spriteCapBg;
		[SerializeField] private UISprite spriteCapImage;
		[SerializeField] private UISprite spriteCapBGColor;
		[SerializeField] private UISprite spriteArmorBg;
		[SerializeField] private UISprite spriteArmorImage;
		[SerializeField] private UISprite spriteArmorBGColor;
		[SerializeField] private UISprite spriteGlovesBg;
		[SerializeField] private UISprite spriteGlovesImage;
		[SerializeField] private UISprite spriteGlovesBGColor;
		[SerializeField] private UISprite spriteBootsBg;
		[SerializeField] private UISprite spriteBootsImage;
		[SerializeField] private UISprite spriteBootsBGColor;
		[SerializeField] private UISprite spriteJewelBg;
		[SerializeField] private UISprite spriteJewelImage;
		[SerializeField] private UISprite spriteJewelBGColor;
		[SerializeField] private UISprite spriteWeaponBg;
		[SerializeField] private UISprite spriteWeaponImage;
		[SerializeField] private UISprite spriteWeaponBGColor;
	    /// <summary>
	    /// Indexed by slot minus one, so it must hold at least six entries in slot order 1 to 6.
	    /// </summary>
	    [SerializeField] private GameObject[] ImprovableInfoToolTips;
		/// <summary>
		/// Passed to ResizeScrollViewOnMobiles in ShowControl.
		/// </summary>
		private const int HEADER_HEIGHT = 60;

		/// <summary>
		/// Every label getter treats an Id below 1 as no set chosen and returns null.
		/// </summary>
		private HeroComplectStatic _complect = Defaults.HeroComplectStatic;

		/// <summary>
		/// Keyed by slot 1 to 6. After UpdateControl each key holds the owned piece for that slot
		/// if one was found, otherwise the lowest-id piece of the set.
		/// </summary>
		private Dictionary<int, HeroItemsStatic> _complectItems = new Dictionary<int, HeroItemsStatic>();

		/// <summary>
		/// Number of slots with an owned piece, from 0 to 6, shown as "n/6".
		/// </summary>
		private int haveCollectedCount = 0;

		private Control parentControl;

		public ItemsComplectControl ()
		{
		}

		public override ControlType getType ()
		{
			return ControlType.Interface;
		}

		/// <summary>
		/// Returns this for chaining. It does not rebuild the map, so the previous set's items stay
		/// until UpdateControl runs.
		/// </summary>
		public ItemsComplectControl SetComplect(HeroComplectStatic complect, int userId)
		{
			_userId = userId;
			_complect = complect;
			haveCollectedCount = 0;
			return this;
		}

		public override void UpdateControl()
		{
			// Clearing and resetting here keeps repeated subscription-driven updates from adding
			// stale entries or double counting.
			_complectItems.Clear();
			haveCollectedCount = 0;
			// Sorting by Id and keeping only the first piece per slot makes the lowest id win. If
			// pieces 12 and 10 both sit in slot 3, piece 10 is kept.
			var setPieces = GameStateStatic.heroItemsStaticsDict.Values.Where (x => x.ComplectId == _complect.Id).OrderBy (x => x.Id).ToList();
			foreach (var item in setPieces) {
				if(!_complectItems.ContainsKey(item.Slot))
				{
					_complectItems.Add(item.Slot, item);
				}
			}
			// The indexer needs the set to have a piece for every slot from 1 to 6.
			for (int slot = 1; slot <= 6; slot++) {
				bool havedItem = false;
				var tmpItem = _complectItems[slot];
				// Passing by ref lets checkMyComplectItem swap in a higher-id owned piece, which
				// is then written back to the map.
				if(checkMyComplectItem(ref tmpItem))
				{
					havedItem = true;
					_complectItems[slot] = tmpItem;
					haveCollectedCount++;
				}
				// Slot numbers map to cap 1, armor 2, jewel 3, boots 4, weapon 5 and gloves 6, the
				// same mapping getIdByParent uses.
				switch (slot) {
					case 1:
					KHAWUIHelper.setItemBGColor(this.spriteCapBGColor, _complectItems[slot].FType, 1f);
					KHAWUIHelper.setControlImage(this.spriteCapImage, _complectItems[slot].Image);
					// Owned slots get a fully opaque background and missing slots a
					// half-transparent one.
					spriteCapBg.color = havedItem ? new Color(1,1,1,1): new Color(1,1,1,.5f);
					break;
					case 2:
					KHAWUIHelper.setItemBGColor(this.spriteArmorBGColor, _complectItems[slot].FType, 1f);
					KHAWUIHelper.setControlImage(this.spriteArmorImage, _complectItems[slot].Image);
					spriteArmorBg.color = havedItem ? new Color(1,1,1,1): new Color(1,1,1,.5f);
					break;
					case 3:
					KHAWUIHelper.setItemBGColor(this.spriteJewelBGColor, _complectItems[slot].FType, 1f);
					KHAWUIHelper.setControlImage(this.spriteJewelImage, _complectItems[slot].Image);
					spriteJewelBg.color = havedItem ? new Color(1,1,1,1): new Color(1,1,1,.5f);
					break;
					case 4:
					KHAWUIHelper.setItemBGColor(this.spriteBootsBGColor, _complectItems[slot].FType, 1f);
					KHAWUIHelper.setControlImage(this.spriteBootsImage, _complectItems[slot].Image);
					spriteBootsBg.color = havedItem ? new Color(1,1,1,1): new Color(1,1,1,.5f);
					break;
					case 5:
					KHAWUIHelper.setItemBGColor(this.spriteWeaponBGColor, _complectItems[slot].FType, 1f);
					KHAWUIHelper.setControlImage(this.spriteWeaponImage, _complectItems[slot].Image);
					spriteWeaponBg.color = havedItem ? new Color(1,1,1,1): new Color(1,1,1,.5f);
					break;
					case 6:
					KHAWUIHelper.setItemBGColor(this.spriteGlovesBGColor, _complectItems[slot].FType, 1f);
					KHAWUIHelper.setControlImage(this.spriteGlovesImage, _complectItems[slot].Image);
					spriteGlovesBg.color = havedItem ? new Color(1,1,1,1): new Color(1,1,1,.5f);
					break;
				}
			}
		}

	    /// <summary>
	    /// For every slot whose current piece is improvable, finds an UpgradeItemConditionsCard
	    /// under the matching tooltip object. If none is found it falls back to Controls.get for
	    /// that object, then fills the card and shows it.
	    /// </summary>
	    public void LoadToolTipsConditions()
	    {
            for (int slot = 1; slot <= 6; slot++)
            {
                if (_complectItems[slot].IsImprovable())
                {
                    var tooltipCard = ImprovableInfoToolTips[slot-1].GetComponentInChildren<UpgradeItemConditionsCard>()
                        ?? Controls.get<UpgradeItemConditionsCard>(ImprovableInfoToolTips[slot-1]);
                    tooltipCard.SetCard(_complectItems[slot]);
                    tooltipCard.ShowControl();
                }
            }
	    }

	    /// <summary>
	    /// Derives the slot from the name of the parent GameObject. An unrecognised name gives 0,
	    /// which is never a key in the map.
	    /// </summary>
	    int getIdByParent(GameObject go)
	    {
            int id = 0; // 1-6
            switch (go.transform.parent.gameObject.name)
		    {
				case "ItemCap":
					id = 1;
					break;
				case "ItemArmor":
					id = 2;
					break;
				case "ItemGloves":
					id = 6;
					break;
				case "ItemBoots":
					id = 4;
					break;
				case "ItemJewel":
					id = 3;
					break;
				case "ItemWeapon":
					id = 5;
					break;
            }
	        return id;
	    }

        string getUpgraidableLabelText(ManagedLabel mLabel)
        {
            int id = this.getIdByParent(mLabel.gameObject);
            // Guards against slot 0 from an unrecognised parent name.
            if (!_complectItems.ContainsKey(id))
            {
                return string.Empty;
            }
            return _complectItems[id].IsImprovable() ? string.Format("({0})", Localization.Get("IMPROVABLE")) : string.Empty;
        }

		/// <summary>
		/// Scans the items whose HeroId equals UserId for one in the same set and slot. Any match
		/// counts for the own user, but for others only a dressed item (IsDressed == 1) counts. It
		/// returns true on the first match and swaps staticItem only when the owned id is higher.
		/// With static 10 and owned 14 the slot becomes 14. With owned 8 it stays 10, yet still
		/// returns true.
		/// </summary>
		private bool checkMyComplectItem(ref HeroItemsStatic staticItem)
		{
			var userHeroItems = GameState.heroUserItemsList.Where (x => x.HeroId == UserId).ToList ();

			foreach (var userItem in userHeroItems) {
				// Every owned ItemId must exist in heroItemsStaticsDict, or the indexer throws.
				if(GameStateStatic.heroItemsStaticsDict[userItem.ItemId].ComplectId == staticItem.ComplectId)
				{
					if(GameStateStatic.heroItemsStaticsDict[userItem.ItemId].Slot == staticItem.Slot)
					{
						if(UserId == GameState.selfUserId || userItem.IsDressed == 1)
						{
							if(staticItem.Id < userItem.ItemId)
							{
								staticItem = GameStateStatic.heroItemsStaticsDict[userItem.ItemId];
							}
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Stores the given control and returns this for chaining.
		/// </summary>
		public ItemsComplectControl SetParentControl(Control control)
		{
			this.parentControl = control;
			return this;
		}

		public override void ShowControl()
		{
			// These subscriptions are registered before the first update, so later changes to hero
			// items or slots re-run UpdateControl.
			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.HeroUserItems, 0, "UpdateControl");
			DALBELIXHelper.AddSubsciption (this, DALBELIXDataSources.HeroUserSlots, 0, "UpdateControl");
			// The map must be filled before LoadToolTipsConditions indexes it.
			UpdateControl ();
			base.ShowControl ();
            LoadToolTipsConditions();
			// The scroll view is resized for the header height before its position is reset.
			MainScrollView.GetComponent<UIScrollView> ().ResizeScrollViewOnMobiles (HEADER_HEIGHT);
			MainScrollView.GetComponent<UIScrollView> ().ResetPosition ();
		}

		public override void HideControl()
		{
			base.HideControl ();
		}

		string getTitleText(ManagedLabel mLabel)
		{
			if(_complect.Id < 1) return null;
			return _complect.GetName();
		}

		string getComplectBonusLabelText(ManagedLabel mLabel)
		{
			if(_complect.Id < 1) return null;
			// Set-wide bonuses are listed whatever the collected count.
			var bonuses = GameStateStatic.heroComplectBonusStaticsDict.Values.Where(x => x.ComplectId == _complect.Id).Select(x => new Bonus( x.BonusType, x.Amount, x.FStatic)).ToList();
			
			if(bonuses.Count > 0)
			{
				return Bonus.getBonusesDescription(bonuses);
			}
			else
			{
				return string.Empty;
			}
		}


		string getCollectedCountLabelText(ManagedLabel mLabel)
		{
			if (_complect.Id < 1) return null;
			// With four owned pieces this yields "4/6".
			return "" + haveCollectedCount + "/6";
		}

		string getCapNameLabelText(ManagedLabel mLabel)
		{
			if (_complect.Id < 1) return null;
			// Shows the owned piece's name if one was swapped in, otherwise the lowest-id piece of
			// the set.
			return _complectItems[1].GetName();
		}
		string getCapBonusLabelText(ManagedLabel mLabel)
		{
			if (_complect.Id < 1) return null;
			// The bonuses belong to whichever piece the slot currently holds, so an owned
			// higher-id piece shows its own bonuses.
			var bonuses = GameStateStatic.heroItemsBonusDict.Values.Where(x => x.ItemId == 
			                                                          _complectItems[1].Id).Select(x => new Bonus(x.BonusType, x.Amount, x.FStatic)).ToList();
			if(bonuses.Count>0)
			{
				return Bonus.getBonusesDescription(bonuses);
			}
			else
			{
				return string.Empty;
			}
		}

		string getArmorNameLabelText(ManagedLabel mLabel)
		{
			if (_complect.Id < 1) return null;
			return _complectItems[2].GetName();
		}
		string getArmorBonusLabelText(ManagedLabel mLabel)
		{
			if (_complect.Id < 1) return null;
			var bonuses = GameStateStatic.heroItemsBonusDict.Values.Where(x => x.ItemId == 
			                                                          _complectItems[2].Id).Select(x => new Bonus(x.BonusType, x.Amount, x.FStatic)).ToList();
			if(bonuses.Count>0)
			{
				return Bonus.getBonusesDescription(bonuses);
			}
			else
			{
				return string.Empty;
			}
		}

		string getJewelNameLabelText(ManagedLabel mLabel)
		{
			if (_complect.Id < 1) return null;
			return _complectItems[3].GetName();
		}
		string getJewelBonusLabelText(ManagedLabel mLabel)
		{
			if (_complect.Id < 1) return null;
			var bonuses = GameStateStatic.heroItemsBonusDict.Values.Where(x => x.ItemId == 
			                                                          _complectItems[3].Id).Select(x => new Bonus(x.BonusType, x.Amount, x.FStatic)).ToList();
			if(bonuses.Count>0)
			{
				return Bonus.getBonusesDescription(bonuses);
			}
			else
			{
				return string.Empty;
			}
		}

		string getBootsNameLabelText(ManagedLabel mLabel)
		{
			if (_complect.Id < 1) return null;
			return _complectItems[4].GetName();
		}
		string getBootsBonusLabelText(ManagedLabel mLabel)
		{
			if (_complect.Id < 1) return null;
			var bonuses = GameStateStatic.heroItemsBonusDict.Values.Where(x => x.ItemId == 
			                                                          _complectItems[4].Id).Select(x => new Bonus(x.BonusType, x.Amount, x.FStatic)).ToList();
			if(bonuses.Count>0)
			{
				return Bonus.getBonusesDescription(bonuses);
			}
			else
			{
				return string.Empty;
			}
		}

		string getWeaponNameLabelText(ManagedLabel mLabel)
		{
			if (_complect.Id < 1) return null;
			return _complectItems[5].GetName();
		}

		string getWeaponBonusLabelText(ManagedLabel mLabel)
		{
			if (_complect.Id < 1) return null;
			var bonuses = GameStateStatic.heroItemsBonusDict.Values.Where(x => x.ItemId == 
			                                                          _complectItems[5].Id).Select(x => new Bonus(x.BonusType, x.Amount, x.FStatic)).ToList();
			if(bonuses.Count>0)
			{
				return Bonus.getBonusesDescription(bonuses);
			}
			else
			{
				return string.Empty;
			}
		}


		string getGlovesNameLabelText(ManagedLabel mLabel)
		{
			if (_complect.Id < 1) return null;
			return _complectItems[6].GetName();
		}
		
		string getGlovesBonusLabelText(ManagedLabel mLabel)
		{
			if (_complect.Id < 1) return null;
			var bonuses = GameStateStatic.heroItemsBonusDict.Values.Where(x => x.ItemId == 
			                                                          _complectItems[6].Id).Select(x => new Bonus(x.BonusType, x.Amount, x.FStatic)).ToList();
			if(bonuses.Count>0)
			{
				return Bonus.getBonusesDescription(bonuses);
			}
			else
			{
				return string.Empty;
			}
		}
	}
}
