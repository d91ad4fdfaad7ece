/*
 * Base for tabbed windows whose tab toggles carry a numeric id after their first underscore and
 * whose content sits in one UIGrid per tab, at list[id - 1]. The first time a tab is selected
 * after showing, its grid is filled through FillGridWithData. Later selections only call
 * SelectCardInGrid, and a bitmask records which ids were filled. Page state for tab ids 1 to 4 is
 * created on show, moved by the arrow handlers through SetPage and FillGridPage, and cleared on
 * reset. Hiding removes every grid child and resets the tabs, so the next show starts over.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.components.controls
{
    public abstract class TabsInterfaceWithUIGridContent : Control
    {
        /// <summary>
        /// Bit n is set once tab id n has been filled; for example, filling tabs 1 and 3 gives 2 +
        /// 8 = 10.
        /// </summary>
        private int _initializedTabs;
        public UIToggle _lastSelectedTab;

        [SerializeField] private List<UIGrid> list = new List<UIGrid>();
        [SerializeField] private List<UIToggle> tabs = new List<UIToggle>();

        /// <summary>
        /// A 1-based tab id, unlike tabNum, which is a 0-based index into tabs.
        /// </summary>
        public int SelectedTab = 1;
        /// <summary>
        /// Keyed by tab id. ShowControl adds ids 1 to 4 at page 1, and DataPageList writes the page
        /// count into CurrentMaxPage.
        /// </summary>
        public Dictionary<int, int> CurrentPage = new Dictionary<int, int>();
        public Dictionary<int, int> CurrentMaxPage = new Dictionary<int, int>();
        private int tabNum;

        protected TabsInterfaceWithUIGridContent()
        {
        }

        #region public

        public override ControlType getType()
        {
            return ControlType.Interface;
        }

        public void onSelectTab(UIToggle toggle)
        {
            if (toggle.value)
            {
                _lastSelectedTab = toggle;
                var tabId = -1;
                // Takes the text after the first underscore, so a toggle named tab_3 gives id 3.
                // The name must contain an underscore, and text that does not parse leaves the id
                // at 0.
                Int32.TryParse(toggle.gameObject.name.Split(new[] {'_'}, 2)[1], out tabId);
                SelectedTab = tabId;
                // Ids beyond the grid count, and tabs already filled, fall through to selection
                // only.
                if (tabId > 0 && tabId <= list.Count && ((_initializedTabs & (1 << tabId)) == 0))
                {
                    _initializedTabs |= (1 << tabId);

                    // Each fill draws a fresh group number from the shared counter.
                    FillGridWithData(tabId, list[tabId - 1], ++Control.tabGroups);
                    SetControlChanged();
                }
                else
                {
                    // Ids past the end of the grid list are selected with a null grid.
                    if (tabId - 1 < list.Count)
                    {
                        SelectCardInGrid(tabId, list[tabId - 1]);
                    }
                    else
                    {
                        SelectCardInGrid(tabId, null);
                    }

                    SetControlChanged();
                }
            }
        }

        /// <summary>
        /// tabId is 1-based and needs a grid at list[tabId - 1].
        /// </summary>
        public void SetPage(int tabId, int page)
        {
            CurrentPage[tabId] = page;
            FillGridPage(tabId, list[tabId - 1], ++Control.tabGroups, page);
        }

        public void backToPreviousTab()
        {
            if (null == _lastSelectedTab)
            {
                return;
            }

            _lastSelectedTab.value = true;
        }

        public void SetTab(int num)
        {
            tabNum = num;
        }

        /// <summary>
        /// tabNum must be a valid index into tabs. Only that toggle starts active, and the others
        /// are reset before it is switched on.
        /// </summary>
        public override void ShowControl()
        {
            for (int i = 0; i < tabs.Count; i++)
            {
                tabs[i].startsActive = i == tabNum;
                if (!tabs[i].startsActive)
                    tabs[i].ResetControl();
            }

            tabs[tabNum].value = true;

            // A control that is not being reused gets a fresh toggle group number, so its tabs
            // behave as one exclusive set.
            if (!isReusedControl())
            {
                ++Control.tabGroups;
                foreach (var toggle in tabs)
                {
                    toggle.group = Control.tabGroups;
                }
            }

            // Dictionary.Add throws on an existing key, so both dictionaries must be empty here,
            // as ResetControl leaves them.
            for (int i = 1; i <= 4; i++)
            {
                CurrentPage.Add(i, 1);
                CurrentMaxPage.Add(i, 1);
            }

            base.ShowControl();
        }

        public override void HideControl()
        {
            foreach (var grid in list)
            {
                if (null == grid)
                {
                    Debug.LogError("Настроьте ссылку на Grid в скрипте List");
                }
                else
                {
                    // Grid children are detached and removed one by one, and the fill bitmask is
                    // cleared afterwards so every tab refills on the next show.
                    List<Transform> childs = grid.GetChildList();
                    foreach (Transform child in childs)
                    {
                        grid.RemoveChild(child);
                        child.GetComponent<Control>().RemoveControl();
                    }
                }
            }

            _initializedTabs = 0;
            base.HideControl();
            ResetControl();
        }

        /// <summary>
        /// Resets each tab toggle and its toggled objects, returns to tab id 1 and index 0, and
        /// drops all page state.
        /// </summary>
        public override void ResetControl()
        {
            foreach (var tab in tabs)
            {
                if (null == tab)
                {
                    continue;
                }

                tab.ResetControl();
                tab.GetComponent<UIToggledObjects>().ResetControl();
            }

            SelectedTab = 1;
            tabNum = 0;
            CurrentPage.Clear();
            CurrentMaxPage.Clear();
            base.ResetControl();
        }

        #endregion

        #region protected

        protected abstract void FillGridWithData(int tabId, UIGrid grid, int tabGroup);

        protected abstract void SelectCardInGrid(int tabId, UIGrid grid);

        protected abstract void FillGridPage(int tabId, UIGrid grid, int tabGroup, int page);

        /// <summary>
        /// Returns null when the selected tab has no page entry, for example before ShowControl.
        /// </summary>
        protected virtual string getPageLabelText(ManagedLabel mLabel)
        {
            if (CurrentPage.ContainsKey(SelectedTab))
            {
                return CurrentPage[SelectedTab].ToString();
            }

            return null;
        }

        /// <summary>
        /// Each arrow handler returns true only when it changed the page. On page 3 of 5, previous
        /// goes to 2, begin to 1, next to 4 and end to 5. They index the dictionaries directly, so
        /// the selected tab must have page entries.
        /// </summary>
        protected virtual bool arrowPreviousClick(GameObject go)
        {
            if (CurrentPage[SelectedTab] > 1)
            {
                SetPage(SelectedTab, CurrentPage[SelectedTab] - 1);
                return true;
            }

            return false;
        }

        protected virtual bool arrowNextClick(GameObject go)
        {
            if (CurrentPage[SelectedTab] < CurrentMaxPage[SelectedTab])
            {
                SetPage(SelectedTab, CurrentPage[SelectedTab] + 1);
                return true;
            }

            return false;
        }

        protected virtual bool arrowBeginClick(GameObject go)
        {
            if (CurrentPage[SelectedTab] > 1)
            {
                SetPage(SelectedTab, 1);
                return true;
            }

            return false;
        }

        protected virtual bool arrowEndClick(GameObject go)
        {
            if (CurrentPage[SelectedTab] < CurrentMaxPage[SelectedTab])
            {
                SetPage(SelectedTab, CurrentMaxPage[SelectedTab]);
                return true;
            }

            return false;
        }

        #endregion
    }
}
