/*
 * Lists the player's own city trade lots as pages of 22 record cards. SetWindow subscribes to city
 * and trade-lot data, resets to page 1 and builds the grid; UpdateControl rebuilds it, and the
 * arrow handlers move currentPage and rebuild. FillGrid destroys the previous cards before
 * creating new ones, and HideControl destroys them as well, so cards exist only while the window
 * is shown.
 */
namespace dalbelix.ui.market
{
using System.Collections.Generic;
using System.Linq;
using System;
using com.synelix.json;
using synelix.subscription;
using dalbelix.communication;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.components;
using UnityEngine;

public class MarketMyLotsWindow
	:
		Control
	{
        [SerializeField] GameObject goGrid;

		const int pageSize = 22;
		int currentPage = 0;
		int maxPage = 0;

		List<Control> cards = new List<Control>();

		public MarketMyLotsWindow()
		{
		}
	
		public override ControlType getType()
		{
			return ControlType.Window;
		}
	
		public override void ShowControl()
		{
            getParentControl().GetComponent<dalbelix.ui.building_info.BuildingInfoControl>().SetBlueBG();

			base.ShowControl();

			MainScrollView.GetComponent<UIPanel>().depth = _parent.GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(MainScrollView.GetComponent<UIPanel>());
			int scrV = 160;

			MainScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(scrV);  
			MainScrollView.GetComponent<UIScrollView>().ResetPosition();
		}
	
		public override void UpdateControl()
		{
			FillGrid();

			base.UpdateControl();
		}
	
		public override void HideControl()
		{
			ClearCards();

			base.HideControl();
		}

		public void SetWindow()
		{
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.TradeLot);

			currentPage = 1;
			FillGrid();
			
			MainScrollView.GetComponent<UIPanel>().depth = _parent.GetComponent<UIPanel>().depth;
			ControlManager.AddPanel(MainScrollView.GetComponent<UIPanel>());
			int scrV = 180;
			
			MainScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(scrV);  
			MainScrollView.GetComponent<UIScrollView>().ResetPosition();
		}

		void ClearCards()
		{
			foreach (Control c in cards)
			{
				c.HideControl();
				c.RemoveControl();
			}
			cards.Clear();
		}

		void FillGrid()
		{
			ClearCards();

            List<TradeLot> data = GameState.tradeLotsList.Where(x => x.CityId == GameState.selfCityId).ToList();

            // Page count rounds up: 45 lots give 45/22 = 2.05, so 3 pages, and no lots give 0.
            maxPage = (int)Math.Ceiling((double)(data.Count / (float)pageSize));

			// Clamps the page into 1..maxPage. With no lots it becomes 1, and the loop below
			// creates nothing because endCycle is 0.
			currentPage = Math.Max(1, Math.Min(currentPage, maxPage));
			int startCycle = (currentPage - 1) * pageSize;
			int endCycle = Math.Min(currentPage * pageSize, data.Count);

			for (int i = startCycle; i < endCycle; i++)
			{			
				// Passes the absolute index rather than the position on the page, so the card's
				// odd/even striping continues across pages; on page 3 of 45 lots only index 44 is
				// drawn.
				MarketMyLotsRecordCard newCard = Controls.get<MarketMyLotsRecordCard>(goGrid).SetLot(data[i], i);
				newCard.ShowControl();
				cards.Add(newCard);
			}
			
			goGrid.GetComponent<UIGrid>().Reposition();
			
			SetControlChanged();
		}
		
		bool arrowPreviousClick(GameObject go)
		{
			if (currentPage <= 1)
				return false;
			
			currentPage -= 1;
			
			FillGrid();
			
			return true;
		}
		
		bool arrowNextClick(GameObject go)
		{
			// maxPage is 0 when there are no lots, so next and end do nothing then.
			if (currentPage >= maxPage)
				return false;
			
			currentPage += 1;
			
			FillGrid();
			
			return true;
		}
		bool arrowBeginClick(GameObject go)
		{
			if (currentPage <= 1)
				return false;
			
			currentPage = 1;
			FillGrid();
			
			return true;
		}
		
		bool arrowEndClick(GameObject go)
		{
			if (currentPage >= maxPage)
				return false;
			
			currentPage = maxPage;
			
			FillGrid();
			return true;
		}
		string getPageLabelText(ManagedLabel mLabel)
		{
			return currentPage.ToString();
		}
	}
}
