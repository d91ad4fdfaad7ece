/*
 * Shows a grid of building cards for the player's own city and lets the player pick one to build,
 * upgrade, speed up or buy with crystals. FillGrid builds the cards from createAvalibleRoomList,
 * which maps each room type either to its level-1 entry (value 0, not built) or to the city's
 * current room of that type (value 1). Picking a card runs the OnToggleControl handler, which sets
 * _selectedCard and _nextRoom and turns on exactly one state panel. The label getters and button
 * handlers then read those two fields and _rooms to pick costs and send the start or bonus
 * actions. SetParentControl must be called before ShowControl, because ShowControl and the toggle
 * handler use parentControl directly.
 */
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.acceleration;
using dalbelix.ui.bank;
using dalbelix.ui.building_info;
using dalbelix.ui.popups;
using dalbelix.ui.treasury;
using dalbelix.ui.troop_shop;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Информационное окно выбора и покупки здания.
/// </summary>
namespace dalbelix.ui.departments
{
    /// <summary>
    /// Window control that owns the building cards, the restriction cards and the detail window
    /// link, and keeps the current selection in _selectedCard and _nextRoom.
    /// </summary>
    public class DepartmentsWindow : Control
    {
        /// <summary>
        /// Надпись для панели с прогрессом. Отображает название нового уровня здания.
        /// </summary>
        [SerializeField]
        private ManagedLabel lblProgressBuildingNameLabel;
        /// <summary>
        /// GameObject - панель шапки окна.
        /// </summary>
        [SerializeField]
        private GameObject goHeader;
        /// <summary>
        /// GameObject - панель, содержащая полоску загрузки для бонусного таймера.
        /// </summary>
        [SerializeField]
        private GameObject goBonusProgressBar;
        /// <summary>
        /// GameObject - панель, содержащая метку с оставшимся временем бонусного таймера.
        /// </summary>
        [SerializeField]
        private GameObject goBonusTimeLabel;
        /// <summary>
        /// GameObject - панель, содержащая текст-приглашение для активации бонусного таймера.
        /// </summary>
        [SerializeField]
        private GameObject goActivateLabel;
        /// <summary>
        /// GameObject - панель, содержащая кнопку для активации бонусного таймера.
        /// </summary>
        [SerializeField]
        private GameObject goActivateBonusButton;
        /// <summary>
        /// GameObject - панель, содержащая информацию о выбранном здании.
        /// </summary>
        [SerializeField]
        private GameObject goDescriptionPanel;
        /// <summary>
        /// GameObject - грид, в котором расположются все дочерние GameObjects с изображением здания для покупки.
        /// </summary>
        [SerializeField]
        private GameObject goGrid;
        /// <summary>
        /// GameObject - полоска, разделяющая блок заголовка и блок с информацией о здании.
        /// </summary>
        [SerializeField]
        private GameObject goDivider;
        /// <summary>
        /// GameObject - панель, содержащая заголовок с информацией о выбранном здании.
        /// </summary>
        [SerializeField]
        private GameObject goTitleDivider;
        /// <summary>
        /// Panel turned on when the production queue is not empty and holds no entry for the
        /// selected card's FType, so another building is already under construction.
        /// </summary>
        [SerializeField]
        private GameObject goProcessNotEmptyPanel;
        /// <summary>
        /// GameObject - панель, которая отображается, когда выбранное здание невозможно построить из-за требований (есть ограничения).
        /// </summary>
        [SerializeField]
        private GameObject goBlockedPanel;
        /// <summary>
        /// GameObject - грид, в котором расположятся все ограничения.
        /// </summary>
        [SerializeField]
        private GameObject goGridRestrictions;
        /// <summary>
        /// GameObject - панель, которая отображается, когда можно купить здание.
        /// </summary>
        [SerializeField]
        private GameObject goBuyPanel;
        /// <summary>
        /// GameObject - панель, которая отображается, когда будет идти прогресс постройки.
        /// </summary>
        [SerializeField]
        private GameObject goProcessPanel;
        /// <summary>
        /// GameObject - панель в goProcessPanel, которая отображает прогресс постройки.
        /// </summary>
        [SerializeField]
        private GameObject goProgressBarPanel;
        /// <summary>
        /// GameObject - панель в goProcessPanel, которая отображает время конца постройки.
        /// </summary>
        [SerializeField]
        private GameObject goProgressTimeLabel;
        /// <summary>
        /// GameObject - панель в goProcessPanel, которая отображает кнопку ускорения.
        /// </summary>
        [SerializeField]
        private GameObject goAccelerationButton;
        /// <summary>
        /// GameObject - панель, которая отображается, когда выбранное здание достигло максимального уровня.
        /// </summary>
        [SerializeField]
        private GameObject goMaxLevelPanel;
        /// <summary>
        /// GameObject - панель с кнопками перелистывания страниц
        /// </summary>
        [SerializeField]
        private GameObject goArrowsBlock;
        /// <summary>
        /// Centre hex background of the blocked panel; the toggle handler grows its height with the
        /// number of restriction cards.
        /// </summary>
        [SerializeField]
        private UISprite spriteBlockedPanelCenterHex;
        /// <summary>
        /// Text colour for a need-count or crystal label whose cost is higher than what the player
        /// has; otherwise the label is set back to white.
        /// </summary>
        private readonly Color32 COLOR_RED = new Color32(255, 0, 10, 255);
        /// <summary>
        /// Условные значения элементов движения UI
        /// </summary>
        private const int HEADER_HEIGHT = 110;
        /// <summary>
        /// Hex height used while there are at most two restriction cards; each extra card adds one
        /// grid cellHeight, so with four cards and a cellHeight of 80 the height is 430 + 80 * 2 =
        /// 590.
        /// </summary>
        private const int BLOCKED_PANEL_HEX_BG_HEIGHT = 430;
        /// <summary>
        /// Local Y position of the restriction grid once it holds more than one card; with a single
        /// card it is placed at 0.
        /// </summary>
        private const int RESTRICTIONS_POS = 67;
        /// <summary>
        /// Тип комнаты, информацию о которой нужно открыть при заполнении грида.
        /// </summary>
        private int _roomType = 0;
        /// <summary>
        /// Информационное окно о здании. Отображается, когда игрок наживает на любой DepartmentBuyCard.
        /// </summary>
        private DepartmentDetailsWindow DepartmentDetail;
        /// <summary>
        /// Карточка-заголовок грида
        /// </summary>
        private DepartmentHeaderCard headerCard;
        /// <summary>
        /// True while the detail window is shown in place of the grid; OpenDetailInfo sets it,
        /// CloseDetailInfo and HideControl clear it, and backButtonClick reads it to decide whether
        /// to close the details or the whole window.
        /// </summary>
        public bool detailInfoOpened = false;
        /// <summary>
        /// Контрол, который вызвал это окно
        /// </summary>
        private Control parentControl;
        /// <summary>
        /// Выбранная для покупки комната
        /// </summary>
        private Room _selectedCard = Defaults.Room;
        /// <summary>
        /// Следующая комната для покупки улучшения
        /// </summary>
        private Room _nextRoom = Defaults.Room;
        /// <summary>
        /// Словарь доступных зданий (Room - здание; int - 1, если здание уже построено, иначе 0)
        /// </summary>
        private Dictionary<Room, int> _rooms = new Dictionary<Room, int>();
        /// <summary>
        /// Необходимые игроку условия для постройки выбранного здания
        /// </summary>
        private List<RoomRestriction> _restrictions = new List<RoomRestriction>();
        /// <summary>
        /// С какой страницы начнется заполнение карточек.
        /// </summary>
        private int _currentPage = 1;
        /// <summary>
        /// Последняя допустимая страница.
        /// </summary>
        private int _maxPages = 1;
        /// <summary>
        /// Созданные карточки ограничений
        /// </summary>
        private List<Control> restrictionCards = new List<Control>();
        /// <summary>
        /// Buy cards created by FillGrid; they are hidden and removed before each refill and in
        /// HideControl, so no card from an earlier fill stays behind.
        /// </summary>
        private List<DepartmentBuyCard> departmentCards = new List<DepartmentBuyCard>();
        /// <summary>
        /// The constructor only installs the toggle handler; all panel switching for a chosen card
        /// happens inside it.
        /// </summary>
        public DepartmentsWindow()
        {
            // Runs when any child control is toggled, but acts only on DepartmentBuyCard
            // instances, and only when their room Id differs from the current selection. Clicking
            // the selected card again therefore does nothing until UpdateControl or ShowControl
            // resets _selectedCard.
            OnToggleControl = (Control control) =>
            {
                if (control is DepartmentBuyCard)
                {
                    DepartmentBuyCard departmentBuyCard = control as DepartmentBuyCard;
                    if (null != departmentBuyCard)
                    {
                        if (_selectedCard.Id != departmentBuyCard.getRoom().Id)
                        {
                            // Restrictions and all five state panels are reset first, so that each
                            // branch below only has to switch on its own panel.
                            _restrictions.Clear();

                            _selectedCard = departmentBuyCard.getRoom();
                            // Starts from the next level of the selected room; the checks below
                            // replace it with the selected room itself when that room is not built
                            // yet or has no next level (Id not above 0).
                            _nextRoom = _selectedCard.NextLevel();

                            Dictionary<int, CityQueueRoom> productionRooms = getCity().productionRooms();

                            /// Панели
                            goBuyPanel.SetActive(false);
                            goProcessPanel.SetActive(false);
                            goBlockedPanel.SetActive(false);
                            goMaxLevelPanel.SetActive(false);
                            goProcessNotEmptyPanel.SetActive(false);

                            goTitleDivider.SetActive(true);

                            // A value above 0 in _rooms means the city already has this building.
                            // For example, a built level 2 room whose NextLevel has Id 0 makes
                            // _nextRoom the level 2 room itself, so costs and queue lookups fall
                            // back to the current level.
                            if (0 < _rooms[_selectedCard])
                            {
                                /// уже построено
                                if (0 < _nextRoom.Id)
                                {

                                }
                                else
                                {
                                    _nextRoom = _selectedCard;
                                }
                            }
                            else
                            {
                                /// еще не построено
                                _nextRoom = _selectedCard;
                            }

                            // The max-level panel is used only for built rooms; an unbuilt room
                            // whose level happens to equal its max level goes on to the later
                            // checks.
                            if (0 < _rooms[_selectedCard] && _selectedCard.Level == _selectedCard.GetMaxLevel())
                            {
                                /// Установка max уровня для выбранной комнаты
                                parentControl.GetComponent<BuildingInfoControl>().SetBlueBG();
                                goMaxLevelPanel.SetActive(true);
                            }
                            else if (0 < productionRooms.Count && productionRooms.ContainsKey(_selectedCard.FType) &&
                                (productionRooms[_nextRoom.FType].BuildTime - productionRooms[_nextRoom.FType].StartTime) > 1)
                            {
                                /// Выбранное здание на данный момент строится, поэтому отображается панель с прогрессом
                                parentControl.GetComponent<BuildingInfoControl>().SetBlueBG();

                                // Progress values in the server time units. For example, StartTime
                                // 1000, BuildTime 1600 and current server time 1150 give full 600,
                                // passed 150 and a countdown of 450.
                                float full = 0f;
                                float passed = 0f;

                                // A built room shows the name of the level being built
                                // (_nextRoom), and an unbuilt room shows its own name; the queue
                                // entry is read the same way in both cases.
                                if (0 < _rooms[_selectedCard])
                                {
                                    lblProgressBuildingNameLabel.setServerString(_nextRoom.Name);
                                    // The countdown is stopped before its time is overwritten, and
                                    // it is started again below with full minus passed.
                                    goProgressTimeLabel.GetComponent<KHAWUICountDown>().stop();

                                    full = productionRooms[_nextRoom.FType].BuildTime - productionRooms[_nextRoom.FType].StartTime;
                                    // passed is cut to a whole number before it is stored in the
                                    // float.
                                    passed = (int)(GameState.currentServerTime - productionRooms[_nextRoom.FType].StartTime);
                                }
                                else
                                {
                                    lblProgressBuildingNameLabel.setServerString(_selectedCard.Name);
                                    goProgressTimeLabel.GetComponent<KHAWUICountDown>().stop();

                                    full = productionRooms[_selectedCard.FType].BuildTime - productionRooms[_selectedCard.FType].StartTime;
                                    passed = (int)(GameState.currentServerTime - productionRooms[_selectedCard.FType].StartTime);
                                }

                                // Both progress fields are set before start() is called on the
                                // bar, so the bar starts from the current fraction.
                                goProgressBarPanel.GetComponent<KHAWUIProgress>().full = full;
                                goProgressBarPanel.GetComponent<KHAWUIProgress>().passed = passed;

                                goProgressTimeLabel.GetComponent<KHAWUICountDown>().time = full - passed;
                                goProgressTimeLabel.GetComponent<KHAWUICountDown>().start();

                                goProgressBarPanel.GetComponent<KHAWUIProgress>().start();

                                goProcessPanel.SetActive(true);
                                // The title divider is hidden only in the in-progress state; every
                                // other branch keeps it from the reset above.
                                goTitleDivider.SetActive(false);
                            }
                            else if (0 < productionRooms.Count && !productionRooms.ContainsKey(_selectedCard.FType))
                            {
                                /// Производство занято
                                parentControl.GetComponent<BuildingInfoControl>().SetRedBG();

                                goProcessNotEmptyPanel.SetActive(true);
                            }
                            else if (departmentBuyCard.getNeededRestrictionsCount() > 0)
                            {
                                /// Постройка выбранного здания заблокирована, потому что есть ограничения
                                parentControl.GetComponent<BuildingInfoControl>().SetRedBG();

                                // Cards from an earlier blocked selection are removed first;
                                // without this they would pile up in the grid and in
                                // restrictionCards.
                                foreach (Control card in restrictionCards)
                                {
                                    card.RemoveControl();
                                }
                                restrictionCards.Clear();
                                foreach (RoomRestriction restriction in departmentBuyCard.getRestrictions())
                                {
                                    // Each card gets the restriction's FType and Value, with 0 as
                                    // the third argument.
                                    RestrictionCard cardRestriction = Controls.get<RestrictionCard>(goGridRestrictions).SetRestriction(restriction.FType, restriction.Value, 0);
                                    cardRestriction.ShowControl();
                                    restrictionCards.Add(cardRestriction);
                                }
                                // The grid is repositioned only after all cards are added, and the
                                // panel is shown before its size and position are set from the
                                // final card count.
                                goGridRestrictions.GetComponent<UIGrid>().Reposition();
                                goBlockedPanel.SetActive(true);
                                // For example, three cards with a cellHeight of 100 give 430 + 100
                                // * (3 - 2) = 530; one or two cards keep the base 430.
                                spriteBlockedPanelCenterHex.height = restrictionCards.Count <= 2 ? BLOCKED_PANEL_HEX_BG_HEIGHT : BLOCKED_PANEL_HEX_BG_HEIGHT + (int)goGridRestrictions.GetComponent<UIGrid>().cellHeight * (restrictionCards.Count - 2);
                                goGridRestrictions.transform.localPosition = new Vector3(0, restrictionCards.Count > 1 ? RESTRICTIONS_POS : 0);
                            }
                            else
                            {
                                /// Выбранное здание можно купить
                                parentControl.GetComponent<BuildingInfoControl>().SetBlueBG();

                                // None of the earlier states apply: no queue conflict, no
                                // restrictions and not at max level, so the buy panel with costs
                                // and build buttons is shown.
                                goBuyPanel.SetActive(true);
                            }

                            Debug.Log(string.Format("{0} DepartmentBuyCard selected at {1}", this.getName(), departmentBuyCard.gameObject.name));
                            // Marks the window as changed so that its bound labels are read again
                            // for the new selection.
                            this.SetControlChanged();
                        }
                    }
                }
            };
        }

        public override ControlType getType()
        {
            return ControlType.Window;
        }

        /// <summary>
        /// Order matters here. The selection and panels are reset, the detail window is found and
        /// closed, the base control is shown, and only then are the cards built and refreshed
        /// before the scroll view is placed over the parent panel.
        /// </summary>
        public override void ShowControl()
        {
            // parentControl is used with no null check, so SetParentControl must have been called
            // before this.
            parentControl.GetComponent<BuildingInfoControl>().SetBlueBG();

            _selectedCard = Defaults.Room;
            _nextRoom = Defaults.Room;
            /// Панели
            goBuyPanel.SetActive(false);
            goProcessPanel.SetActive(false);
            goBlockedPanel.SetActive(false);
            goMaxLevelPanel.SetActive(false);
            goProcessNotEmptyPanel.SetActive(false);
            /// Юзер и город
            _userId = GameState.selfUserId;
            _cityId = GameState.selfCityId;

            Control.tabGroups++;

            foreach (Control control in getRegisteredControls())
            {
                // Scans all registered controls for the detail window; if more than one is found,
                // the last one wins.
                if (control.GetComponent<DepartmentDetailsWindow>())
                {
                    DepartmentDetail = control.GetComponent<DepartmentDetailsWindow>();
                }
            }

            // Closing the details here shows the grid again and resets detailInfoOpened, so the
            // window always opens on the card list.
            CloseDetailInfo();
            
            base.ShowControl();

            FillGrid();

            UpdateControl();

            // The scroll view panel takes the parent's depth, so the cards are drawn on the same
            // layer as the window that opened this one.
            MainScrollView.GetComponent<UIPanel>().depth = parentControl.GetComponent<UIPanel>().depth;

            ControlManager.AddPanel(MainScrollView.GetComponent<UIPanel>(), false);

            // The scroll view is resized by HEADER_HEIGHT (110) on mobiles and then reset, so the
            // list starts at the top below the header.
            MainScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(HEADER_HEIGHT);
            MainScrollView.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Refreshes after a change in the city. The selection is cleared, _rooms is rebuilt from
        /// current data and every existing card is updated in place without being recreated.
        /// </summary>
        public override void UpdateControl()
        {
            // Clearing the selection lets the next click on any card, even the one clicked before,
            // go through the toggle handler again against the rebuilt _rooms.
            _selectedCard = Defaults.Room;

            if (headerCard != null)
            {
                headerCard.UpdateControl();
            }

            // Called without a null check, so the detail window must already have been found by
            // ShowControl.
            DepartmentDetail.UpdateControl();

            _rooms.Clear();
            _rooms = createAvalibleRoomList();
            foreach (DepartmentBuyCard card in departmentCards)
            {
                card.UpdateControl();
            }

            base.UpdateControl();
        }

        /// <summary>
        /// Tears down all created cards and resets the selection, the page and the detail flag, so
        /// the next ShowControl starts from a clean state.
        /// </summary>
        public override void HideControl()
        {
            foreach (DepartmentBuyCard card in departmentCards)
            {
                card.HideControl();
                card.RemoveControl();
            }
            departmentCards.Clear();
            foreach (Control card in restrictionCards)
            {
                card.RemoveControl();
            }
            restrictionCards.Clear();

            /// Комната выборанная для покупки
            _selectedCard = Defaults.Room;
            /// Возващаем на первую страницу
            _currentPage = 1;

            detailInfoOpened = false;

            base.HideControl();
        }

        public DepartmentsWindow SetParentControl(Control control)
        {
            parentControl = control;
            return this;
        }

        /// <summary>
        /// Rebuilds the whole grid: removes old cards, rebuilds _rooms, recreates the header card,
        /// then adds one buy card per _rooms entry in the order the dictionary enumerates them.
        /// </summary>
        private void FillGrid()
        {
            foreach (DepartmentBuyCard card in departmentCards)
            {
                card.HideControl();
                card.RemoveControl();
            }
            departmentCards.Clear();

            _rooms.Clear();
            _rooms = createAvalibleRoomList();

            // Looks for the room of the type requested through SetRoom. The first key with a
            // matching FType is used, and if none matches, rm stays Defaults.Room.
            Room rm = Defaults.Room;
            if (0 < _roomType)
            {
                foreach (Room room in _rooms.Keys)
                {
                    if (room.FType == _roomType)
                    {
                        rm = room;
                        break;
                    }
                }
            }

            if (headerCard != null)
            {
                headerCard.HideControl();
                headerCard.RemoveControl();
            }

            // The table is cleared before the new header card is created, so the header is added
            // as its first child.
            goGrid.GetComponent<UITable>().Clear();
            headerCard = Controls.get<DepartmentHeaderCard>(goGrid);
            headerCard.ShowControl();

            DepartmentBuyCard dp;

            /// Заполняем грид карточками для постройки разных зданий           
            foreach (Room roomKey in _rooms.Keys)
            {
                // Each card gets this window as its parent and the built flag from _rooms (1
                // built, 0 not).
                dp = Controls.get<DepartmentBuyCard>(goGrid).SetParentControl(this).SetRoom(roomKey, _rooms[roomKey]);
                dp.ShowControl();
                departmentCards.Add(dp);                
                // The table is repositioned and the scroll view reset after every added card, so
                // the layout is current for each one.
                goGrid.GetComponent<UITable>().Reposition();
                MainScrollView.GetComponent<UIScrollView>().ResetPosition();
            }

            SetControlChanged();
            
            // A requested room type is opened right away on the card whose room Id matches rm, and
            // then cleared so that later refills do not open it again.
            if (0 < _roomType)
            {
                foreach (DepartmentBuyCard card in departmentCards)
                {
                    if (card.getRoom().Id == rm.Id)
                    {
                        card.OpenBuildingInfo();
                        break;
                    }
                }
                _roomType = 0;
            }
        }

        /// <summary>
        /// Saves a room type for the next FillGrid, which opens that room's details. It returns
        /// this so the call can be chained before ShowControl.
        /// </summary>
        public DepartmentsWindow SetRoom(int roomType)
        {
            _roomType = roomType;
            return this;
        }

        /// Запуск корутины для карточки требующей открытия окна с детальной информацией
        private IEnumerator OpenInfo(Room room)
        {
            /// Скрываем грид для того, чтобы информация о новом выбранном здании была аккуратно подгружена
            goGrid.SetActive(false);
            /// Небольшая задержка
            yield return new WaitForFixedUpdate();

            /// Запуск информации
            OpenDetailInfo(room, (_rooms[room] == 1 ? true : false));
            _roomType = 0;
        }

        /// Открытие DepartmentsDetailsWindow для определенного room
        public void OpenDetailInfo(Room room, bool roomInCity, bool reopened = false)
        {
            /// Если открываемый Detailinfo НЕ открыт повторно
            if (!reopened)
            {
                /// Если detailinfo уже открыт
                if (DepartmentDetail != null)
                {
                    if (detailInfoOpened)
                    {
                        DepartmentDetail.SetRoom(room, roomInCity);
                        DepartmentDetail.SetLevelDescriptionPanel();
                    }
                    /// Если detailinfo еще не открыт
                    else
                    {
                        detailInfoOpened = true;
                        goGrid.SetActive(false);
                        // The detail window receives the same parent control as this window.
                        DepartmentDetail.SetParentControl(parentControl).SetRoom(room, roomInCity);
                        DepartmentDetail.ShowControl();
                    }
                }
            }
            else if (DepartmentDetail.isActiveAndEnabled)
            {
                /// Если открываемый DepartmentsInfo открыт повторно. Т.е. окно обновляется
                DepartmentDetail.SetParentControl(parentControl).SetRoom(room, roomInCity);
                DepartmentDetail.ShowControl();
            }
        }

        public void CloseDetailInfo()
        {
            // Does nothing when no detail window was found; otherwise it shows the grid again
            // before hiding the details.
            if (DepartmentDetail != null)
            {
                detailInfoOpened = false;
                goGrid.SetActive(true);
                DepartmentDetail.HideControl();
            }
        }

        /// Создание доступного списка зданий
        private Dictionary<Room, int> createAvalibleRoomList()
        {
            Dictionary<Room, int> resultDict = new Dictionary<Room, int>();
            foreach (Room rm in GameStateStatic.roomsDict.Values)
            {
                if (rm.Level == 1)
                {
                    if (GameState.selfCity.rooms().ContainsKey(rm.FType))
                    {
                        resultDict.Add(GameStateStatic.roomsDict[GameState.selfCity.rooms()[rm.FType].RoomId], 1);
                        continue;
                    }
                    resultDict.Add(rm, 0);
                }
            }

            return resultDict;
        }

        /// Проверка ресурсов для строительства
        private bool CheckBuildState()
        {
            int cost;
            /// топливо
            cost = _nextRoom.GetCostFuel();
            if (0 < cost && cost > getCity().getStoreFuel())
                return false;

            /// энергия
            cost = _nextRoom.GetCostEnergy();
            if (0 < cost && cost > getCity().getStoreEnergy())
                return false;

            /// металл
            cost = _nextRoom.GetCostMetal();
            if (0 < cost && cost > getCity().getStoreMetal())
                return false;

            /// деньги
            cost = _nextRoom.GetCostMoney();
            if (0 < cost && cost > getCity().getStoreMoney())
                return false;

            /// пластик
            cost = _nextRoom.GetCostPlastic();
            if (0 < cost && cost > getCity().getStorePlastic())
                return false;

            return true;
        }

        /// Количество ресурса, имеющееся у игрока
        private string getFuelHaveCountText(ManagedLabel mLabel)
        {
            return getCity().getStoreFuel().ToString();
        }
        private string getEnergyHaveCountText(ManagedLabel mLabel)
        {
            return getCity().getStoreEnergy().ToString();
        }
        private string getMetalHaveCountText(ManagedLabel mLabel)
        {
            return getCity().getStoreMetal().ToString();
        }
        private string getMoneyHaveCountText(ManagedLabel mLabel)
        {
            return getCity().getStoreMoney().ToString();
        }
        private string getPlasticHaveCountText(ManagedLabel mLabel)
        {
            return getCity().getStorePlastic().ToString();
        }

        /// Количество ресурса, необходимое для постройки
        private string getFuelNeedCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            int cost = 0;

            if (0 < _rooms[_selectedCard] && _selectedCard.Level != _selectedCard.GetMaxLevel())
            {
                /// если пересчитывается цена на постройку следующего уровня
                cost = _nextRoom.GetCostFuel();
            }
            else
            {
                /// если пересчитывается стоимость постройки
                cost = _selectedCard.GetCostFuel();
            }

            // A cost of 0 is never red, even when the stock is 0.
            if (0 < cost && cost > getCity().getStoreFuel())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }

            return cost.ToString();
        }
        private string getEnergyNeedCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            int cost = 0;

            if (0 < _rooms[_selectedCard] && _selectedCard.Level != _selectedCard.GetMaxLevel())
            {
                /// если пересчитывается цена на постройку следующего уровня
                cost = _nextRoom.GetCostEnergy();
            }
            else
            {
                /// если пересчитывается цена на постройку
                cost = _selectedCard.GetCostEnergy();
            }

            if (0 < cost && cost > getCity().getStoreEnergy())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }

            return cost.ToString();
        }
        private string getMetalNeedCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            int cost = 0;

            if (0 < _rooms[_selectedCard] && _selectedCard.Level != _selectedCard.GetMaxLevel())
            {
                /// если пересчитывается цена на постройку следующего уровня
                cost = _nextRoom.GetCostMetal();
            }
            else
            {
                /// если пересчитывается цена на постройку
                cost = _selectedCard.GetCostMetal();
            }


            if (0 < cost && cost > getCity().getStoreMetal())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }

            return cost.ToString();
        }
        private string getMoneyNeedCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            int cost = 0;

            if (0 < _rooms[_selectedCard] && _selectedCard.Level != _selectedCard.GetMaxLevel())
            {
                /// если пересчитывается цена на постройку следующего уровня
                cost = _nextRoom.GetCostMoney();
            }
            else
            {
                /// если пересчитывается цена на постройку
                cost = _selectedCard.GetCostMoney();
            }

            if (0 < cost && cost > getCity().getStoreMoney())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }

            return cost.ToString();
        }
        private string getPlasticNeedCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            int cost = 0;

            if (0 < _rooms[_selectedCard] && _selectedCard.Level != _selectedCard.GetMaxLevel())
            {
                /// если пересчитывается цена на постройку следующего уровня
                cost = _nextRoom.GetCostPlastic();
            }
            else
            {
                /// если пересчитывается цена на постройку
                cost = _selectedCard.GetCostPlastic();
            }

            if (0 < cost && cost > getCity().getStorePlastic())
            {
                mLabel.lbl.color = COLOR_RED;
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }

            return cost.ToString();
        }

        /// Время, которое уйдет на постройку
        private string getTimeLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            if (0 < _rooms[_selectedCard] && _selectedCard.Level != _selectedCard.GetMaxLevel())
            {
                /// если пересчитывается цена на постройку следующего уровня
                return _nextRoom.GetBuildingTime().ToString();
            }
            else
            {
                /// если пересчитывается цена на постройку
                return _selectedCard.GetBuildingTime().ToString();
            }
        }

        /// Прочие
        /// Рассчитывает кол-во кристаллов, которые нужно для покупки здания 
        private string getCrystalsCountLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            long cost = 0;
            if (0 < _rooms[_selectedCard] && _selectedCard.Level != _selectedCard.GetMaxLevel())
            {
                /// если пересчитывается стоимость следующего левела
                cost = getCity().getGoldDynamicCost(_nextRoom);
            }
            else
            {
                /// если пересчитывается стоимость
                cost = getCity().getGoldDynamicCost(_selectedCard);
            }

            if (0 < cost)
            {
                if (cost > getUser().Money)
                {
                    mLabel.lbl.color = COLOR_RED;
                } 
                else
                {
                    mLabel.lbl.color = Color.white;
                }
            }
            else
            {
                mLabel.lbl.color = Color.white;
            }

            return DALBELIXHelper.getFormattedNumber(cost);
        }

        /// Заголовок о зданиях
        private string getDividerLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }
            if (_selectedCard.Level == _selectedCard.GetMaxLevel())
            {
                return Localization.Get("BUILDING_MAX_LEVEL");
            }

            if (_rooms[_selectedCard] < 1)
            {
                return Localization.Get("BUILD") + " " + _selectedCard.GetName();
            }
            else
            {
                return string.Format(Localization.Get("BUILDING_NEXT_LEVEL"), _nextRoom.Level.ToString());
            }
        }
        /// Имя выбранного здания
        private string getNameLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }
            return _selectedCard.GetName();
        }
        /// Описание выбранного здания
        private string getDescriptionLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }
            return _selectedCard.GetDescription();
        }
        /// Уровень выбранного здания
        private string getLevelCountText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            return _selectedCard.Level.ToString();
        }
        /// Техническое обслуживание выбранного здания
        private string getConstructionLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }

            string description = string.Empty;
            if (0 < _nextRoom.Id && 0 < _rooms[_selectedCard])
            {
                description = _nextRoom.GetDescription();
                if (0 < _selectedCard.Description.GetValueOrDefault().SubstLength)
                {
                    description = string.Format(description + " (" + Localization.Get("CURRENT_LEVEL") + ": {0}%)", _selectedCard.Description.GetValueOrDefault().Subst(0));
                }
            }
            else
            {
                return _selectedCard.GetDescription();
            }

            return description;
        }
        /// Прочее
        private string getBonusCostLabelText(ManagedLabel mLabel)
        {
            /// Кол-во кри, которое стоит активировать бонус
            return 299.ToString();
        }

        /// Страница, на которой находится пользователь
        private string getPageLabelText(ManagedLabel mLabel)
        {
            if (_selectedCard.Id < 1)
            {
                return null;
            }
            return _currentPage.ToString();
        }

        /// Переключение страниц
        private bool arrowPreviousClick(GameObject go)
        {
            if (1 < _currentPage)
            {
                --_currentPage;
                FillGrid();
                return true;
            }
            return false;
        }
        /// Переключение страниц
        private bool arrowNextClick(GameObject go)
        {
            if (_currentPage < _maxPages)
            {
                ++_currentPage;
                FillGrid();
                return true;
            }
            return false;
        }
        /// Переключение страниц
        private bool arrowBeginClick(GameObject go)
        {
            if (_currentPage != 1)
            {
                _currentPage = 1;
                FillGrid();
                return true;
            }
            return false;
        }
        /// Переключение страниц
        private bool arrowEndClick(GameObject go)
        {
            if (_currentPage != _maxPages)
            {
                _currentPage = _maxPages;
                FillGrid();
                return true;
            }
            return false;
        }

        /// Кнопка строительства здания
        private bool buildDepartmentButtonClick(GameObject go)
        {
            if (_selectedCard.Id < 1)
            {
                return false;
            }

            if (CheckBuildState())
            {
                // For an unbuilt or max-level room, _nextRoom is the selected room itself, so its
                // Id is sent.
                return Action_WRAPPER_ROOM_START.create(GameState.selfCityId, _nextRoom.Id, _selectedCard.FType, 0);
            }
            else
            {
                Controls.get<AssistantSmallControl>().Set(2, Localization.Get("NOT_ENOUGH_RES_GO_TO_PREMIUM"), Localization.Get("TREASURY"), Controls.get<TreasureLightControl>().SetCategory(1)).ShowControl ();
            }
            return true;
        }

        /// Купить уровень
        private bool buyButtonClick(GameObject go)
        {
            if (_selectedCard.Id < 1)
            {
                return false;
            }

            long cost = 0;
            if (_rooms[_selectedCard] < 1 || _selectedCard.Level == _selectedCard.GetMaxLevel())
            {
                /// если пересчитывается цена на постройку
                cost = getCity().getGoldDynamicCost(_selectedCard);
            }
            else
            {
                /// если пересчитывается цена на постройку следующего уровня
                cost = getCity().getGoldDynamicCost(_nextRoom);
            }

            if (cost <= getUser().Money)
            {
                return Action_WRAPPER_ROOM_START.create (GameState.selfCityId, _nextRoom.Id, _selectedCard.FType, 1);
            }

            // When the user's Money is below the cost, the popup offers the bank instead, and the
            // handler returns true.
            Controls.get<AssistantSmallControl>().Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"), Localization.Get("BANK_TITLE"), Controls.get<BankControl>().SetParentControl(this)).ShowControl ();

            return true;
        }

        /// Кнопка "Куда идут деньги"
        private bool bonusFAQClick(GameObject go)
        {
            return true;
        }

        /// Кнопка ускорения
        private bool accelerationButtonClick(GameObject go)
        {
            if (_selectedCard.Id < 1)
            {
                return false;
            }

            // The queue entry is found by room Id and this window's CityId. A built room is queued
            // under _nextRoom's Id and an unbuilt one under its own Id, the same split used when
            // starting construction.
            if (_rooms[_selectedCard] > 0)
            {
                int id = GameState.cityQueueRoomsList.Find(x => x.RoomId == _nextRoom.Id && x.CityId == CityId).Id;
                Controls.get<AccelerationControl>().SetParentControl(this).SetQueue(5, id).ShowControl();
            }
            else
            {
                int id = GameState.cityQueueRoomsList.Find(x => x.RoomId == _selectedCard.Id && x.CityId == CityId).Id;
                Controls.get<AccelerationControl>().SetParentControl(this).SetQueue(5, id).ShowControl();
            }
            return true;
        }

        /// Кнопка назад
        public bool backButtonClick()
        {
            _roomType = 0;
            if (detailInfoOpened)
            {
                CloseDetailInfo();
                return true;
            }
            HideControl();
            return false;
        }

        /// Кнопка активации бонусного таймера
        private bool activateBonusButtonClick(GameObject go)
        {
            /// Цена активации бонуса
            int cost = 299;
            if (cost <= getUser().Money)
            {
                /// Активируем таймер
                return Action_WRAPPER_ROOM_BONUS_ACTIVATE.create (CityId);
            }
            Controls.get<AssistantSmallControl>().Set(2, Localization.Get("NOT_ENOUGH_CRYSTALS"), Localization.Get("BANK_TITLE"), Controls.get<BankControl>().SetParentControl(this)).ShowControl ();
            return true;
        }
    }
}
