using System;
using System.Collections.Generic;
using Assets.scripts.ui.popup.old_popups;
using dalbelix;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.localization;
using dalbelix.communication;
using dalbelix.sound;
using NGUI.synelix;
using UnityEngine;
using synelix.subscription;

namespace dalbelix.components {
    /// <summary>
    /// Base for screen panels. It covers the parent/root links, show and hide, the root-held data
    /// ids and the foreign-data subscriptions.
    /// </summary>
    public abstract class Control : MonoBehaviour, ReUsableControl, SubscribeAble<Component>{
        public abstract ControlType getType();
        static protected int tabGroups = 0;
        public void MarkChanged(){
        }

        protected static T get<T>() where T : Control { return Controls.get<T>(); }

        public ComponentPublisher<Component> getPublisher () {
            return DALBELIXPublisher.instance;
        }

        /// <summary>
        /// link to the parent in parent child relation
        /// </summary>
        [SerializeField][HideInInspector]protected Control _parent;

        /// <summary>
        /// whether it is root, guarantee for the rootNess of this control.
        /// </summary>
        [SerializeField][HideInInspector]protected bool _isRoot;
        
        /// <summary>
        /// link to the registered controls in registered relation
        /// </summary>
        [SerializeField]private List<Control> _registeredControls;

        /// <summary>
        /// whether its state is changed. this is for optimization
        /// </summary>
        private bool _controlChanged;

        [NonSerialized]
        public Action<Control> OnToggleControl;

        private string[] _logControlName = new string[3];

        /// <summary>
        /// Retrieve the building indicators' container
        /// </summary>
        private GameObject _buildingIndicatorsRoot;
        public GameObject getBuildingIndicatorsRoot() {
            // GameObject.Find only sees active objects. While nothing is found the lookup is
            // retried on every call, and it is also retried once the cached object is destroyed.
            if (_buildingIndicatorsRoot == null) {
                _buildingIndicatorsRoot = GameObject.Find("BuildingIndicators");
            }
            return _buildingIndicatorsRoot;
        }
        
        /// <summary>
        /// Retrieve the map indicators' container
        /// </summary>
        private GameObject _mapIndicatorsRoot;
        public GameObject getMapIndicatorsRoot() {
            if (_mapIndicatorsRoot == null) {
                _mapIndicatorsRoot = GameObject.Find("MapIndicators");
            }
            return _mapIndicatorsRoot;
        }
        
        protected int _userId;
        protected int _cityId;
        protected int _clanId;
        protected int _heroId;

        public UIScrollView MainScrollView;

        /// <summary>
        /// Indicates whether a control is visible on screen. 
        /// If control is Interface type it can be displayed or hidden and CContainer parent is changed
        /// </summary>
        protected ControlState _controlState;

        /// <summary>
        /// Indicates whether the control has been reset for reuse.
        /// </summary>
        protected bool _reused;
        #region state
        /// <summary>
        /// check whether this is root
        /// </summary>
        public bool isRoot() { return null == this._parent; }
        public Control setParentControl(Control parent) {
            this._parent = parent;
            return this;
        }
        public Control getParentControl() { return this._parent; }

        /// <summary>
        /// parent control guarantee that this method won't return null.
        /// </summary>
        public Control getRootControl() {
            // Never returns null. A control flagged _isRoot is its own root even if it has a
            // parent. Otherwise the walk goes up to the ancestor with no parent and does not stop
            // at an ancestor flagged _isRoot. Parent links must not form a cycle, or this loop
            // never ends.
            if (this._isRoot)
                return this;
            if (null == this._parent)
                return this;
            var p = this._parent;
            while (null != p._parent)
                p = p._parent;
            return p;
        }

        /// <summary>
        /// if there is any registered control, this has a list. otherwise null.
        /// </summary>
        public List<Control> getRegisteredControls() { return this._registeredControls; }
        #endregion
        #region send message when control state is changed.
        /// <summary>
        /// start RootControlCheckState message.
        /// </summary>
        void OnEnable() {
            // Only roots poll, every 0.1 seconds, and a control that is no longer a root stops
            // polling when it is re-enabled.
            if (Application.isPlaying) {
                if (this._isRoot)
                    this.InvokeRepeating("RootControlCheckState", 0.1f, 0.1f);
                else
                    this.CancelInvoke("RootControlCheckState");
            }
        }

        /// <summary>
        /// stop RootControlCheckState
        /// </summary>
        void OnDisable() {
            if (Application.isPlaying && this._isRoot)
                this.CancelInvoke("RootControlCheckState");
        }
        /// <summary>
        /// sesd message when root enable
        /// </summary>
        void RootControlCheckState() {
            // Many changes between ticks collapse into one broadcast. The broadcast reaches this
            // object and all of its children.
            if (this._controlChanged) {
                this._controlChanged = false;
                this.BroadcastMessage("OnControlChanged", SendMessageOptions.DontRequireReceiver);
            }
        }
        /// <summary>
        /// mark the control as needing to access root control
        /// </summary>
        protected void SetControlChanged() {
            // The flag always lands on the root, since only roots poll it.
            if (_isRoot) _controlChanged = true;
            else getRootControl()._controlChanged = true;
        }
        #endregion
        #region function.
        /// <summary>
        /// returns data user for current control or its root
        /// </summary>
        protected User getUser() {
            // The data ids live on the root, so a child always reads the root's. A missing id
            // gives the default object, never null.
            if (!_isRoot && null != _parent) return getRootControl().getUser();
            var index = GameState.usersList.FindIndex(x => x.Id == _userId);
            return index >= 0 ? GameState.usersList[index] : Defaults.User;
        }

        protected bool hasUser() {
            if (!_isRoot && null != _parent) return getRootControl().hasUser();
            var index = GameState.usersList.FindIndex(x => x.Id == _userId);
            return index >= 0;
        }

        protected int UserId {
            get { return (_isRoot || null == _parent) ? _userId : getRootControl().UserId; }
        }
        /// <summary>
        /// returns data city for current control or its root
        /// </summary>
        protected City  getCity() {
            if (!_isRoot && null != _parent) return getRootControl().getCity();
            int index = GameState.citysList.FindIndex( x => x.Id == _cityId );
            return index >= 0 ? GameState.citysList[ index ] : Defaults.City;
        }

        protected bool hasCity() {
            if (!_isRoot && null != _parent) return getRootControl().hasCity();
            int index = GameState.citysList.FindIndex( x => x.Id == _cityId );
            return index >= 0;
        }
        /// <summary>
        /// returns data cityId for current control or its root
        /// </summary>
        protected int CityId {
            get { return (_isRoot || null == _parent) ? _cityId : getRootControl().CityId; }
        }
        /// <summary>
        /// returns data clan for current control or its root
        /// </summary>
        protected Clan getClan() {
            if (!_isRoot && null != _parent) return getRootControl().getClan();
            int index = GameState.clansList.FindIndex( x => x.Id == _clanId );
            return index >= 0 ? GameState.clansList[ index ] : Defaults.Clan;
        }
        /// <summary>
        /// returns data clanId for current control or its root
        /// </summary>
        protected int ClanId {
            get { return (_isRoot || null == _parent) ? _clanId : getRootControl().ClanId; }
        }
        /// <summary>
        /// returns data hero for current control or its root
        /// </summary>
        protected HeroUser getHero() {
            // A child with its own positive _heroId uses that hero instead of the root's.
            if (_isRoot || null == _parent) {
                int index = GameState.heroUsersList.FindIndex( x => x.Id == _heroId );
                return index >= 0 ? GameState.heroUsersList[ index ] : Defaults.HeroUser;
            }
            if (_heroId > 0) {
                int index = GameState.heroUsersList.FindIndex( x => x.Id == _heroId );
                return index >= 0 ? GameState.heroUsersList[ index ] : Defaults.HeroUser;
            }
            return getRootControl().getHero();
        }
        /// <summary>
        /// returns data heroId for current control or its root
        /// </summary>
        protected int HeroId {
            get {
                // Zero or a negative value means no hero is set on this control.
                if (_heroId > 0)
                    return _heroId;
                return (_isRoot || null == _parent) ? _heroId : getRootControl().HeroId;
            }
        }

        /// <summary>
        /// returns data user by id
        /// </summary>
        protected User getUserById(int id) {
            int index = GameState.usersList.FindIndex( x => x.Id == id );
            return index >= 0 ? GameState.usersList[ index ] : Defaults.User;
        }
        /// <summary>
        /// returns data city by id
        /// </summary>
        protected City getCityById(int id) {
            int index = GameState.citysList.FindIndex( x => x.Id == id );
            return index >= 0 ? GameState.citysList[ index ] : Defaults.City;
        }
        /// <summary>
        /// returns data clan by id
        /// </summary>
        protected Clan getClanById(int id) {
            int index = GameState.clansList.FindIndex( x => x.Id == id );
            return index >= 0 ? GameState.clansList[ index ] : Defaults.Clan;
        }
        #endregion
        /// <summary>
        /// Control Name.
        /// </summary>
        [SerializeField][HideInInspector]private String __controlName;

        public virtual String getName() { return __controlName; }
        public String initialize( string name ) {
            var cName = getName();
            // A name that is already set is kept. Otherwise the argument is used, and the
            // GameObject's name when the argument is null or empty too.
            __controlName = string.IsNullOrEmpty(cName) ? (string.IsNullOrEmpty(name) ? gameObject.name : name) : cName;
            return __controlName;
        }

        public ControlState controlState {
            get { return _controlState; }
            set { _controlState = value; }
        }
        /// <summary>
        /// Code within this method is executed when control becomes visible after calling ShowContols.
        /// When this method is overridden, its content may be executed with a few frames delay. 
        /// </summary>
        public virtual void ShowControl() {
            // Indicators are reparented only while still under the Controls holder, and they never
            // join the visible stack. Building indicators also need a UIPanel on this object.
            if (getType() == ControlType.Indicator) {
                if (transform.IsChildOf(Controls.instance.transform)) {
                    if (GetType() == typeof(dalbelix.ui.map.MapIndicator)) {
                        Controls.put(this, getMapIndicatorsRoot());
                    }
                    else {
                        Controls.put(this, getBuildingIndicatorsRoot());
                        GetComponent<UIPanel>().depth = 1;
                        GetComponent<UIPanel>().sortingOrder = 1;
                    }
                }
                controlState = ControlState.Visible;
            }
            else {
                if (transform.IsChildOf(Controls.instance.transform))
                    Controls.put(this, GameObject.Find("UI Root"));
                if (getType() == ControlType.Interface) {
                    controlState = ControlState.Visible;
                    ControlManager.VisibleStackAdd(this);
                    // With activeHeight equal to manualHeight, say 1280, this gives y = 640 - 640
                    // = 0 at scale 1.
                    MoveToTop(-GameController.UIRoot().manualHeight / 2, 0);
                    {
                        if (MainScrollView != null) ControlManager.SetMobileMainScrollView(this);
                    }
                }
                if (getType() == ControlType.SmallInterface) {
                    controlState = ControlState.Visible;
                    ControlManager.VisibleStackAdd(this);
                }
                if (getType() == ControlType.Notification) {
                    ControlManager.SetNotificationBeforeShow(this);
                }
            }
            // Activation comes after the state and stack updates, and the show/hide notification
            // comes last.
            gameObject.SetActive(true);
            ControlManager.OnControlShowHide(this, true);
        }

        /// <summary>
        /// Code within this method is executed when control becomes invisible after calling HideControls.
        /// When this method is overridden, its content may be executed with a few frames delay. 
        /// </summary>
        public virtual void HideControl() {
            // Subscriptions are dropped before deactivation. Only Interface and SmallInterface
            // change state or leave the visible stack.
            unsubscribeFromAllForeignData();
            getPublisher().Free( this );
            
            if (getType() == ControlType.Interface || getType() == ControlType.SmallInterface) {
                ControlManager.VisibleStackRemove(this);
                controlState = ControlState.Hidden;
            }
            gameObject.SetActive(false);
            ControlManager.OnControlShowHide(this, false);
        }
        /// <summary>
        /// DON'T override it.
        /// </summary>
        public bool isReusedControl() { return _reused; }
        /// <summary>
        /// DON'T override it.
        /// </summary>
        public virtual void ResetControl()
        {
            _reused = true;
        }
        /// <summary>
        /// DON'T override it.
        /// </summary>
        public virtual void RemoveControl()
        {
            // Does the same cleanup as hiding, then returns the control to Controls and marks it
            // reused.
            unsubscribeFromAllForeignData();
            getPublisher().Free( this );
            
            Controls.free(this);
            ResetControl();
        }

        /// <summary>
        /// This method is executed when back button is clicked in control, back button is recognized by object name containing string 'back'
        /// </summary>
        protected virtual bool controlBackButtonClick(GameObject go)
        {
            {
                // Back hides only this control, while close shuts the whole visible stack. Both
                // return true, so ButtonClick logs them as successes.
                HideControl();
                return true;
            }
        }

        /// <summary>
        /// This method is executed when close button is clicked in control, close button is recognized by object name containing string 'close'
        /// </summary>
        protected virtual bool controlCloseButtonClick(GameObject go)
        {
            {
                ControlManager.CloseVisibleStack();
                return true;
            }
        }

        /// <summary>
        /// Set the title of a container to selected city name
        /// </summary>
        protected virtual string getCityNameText(ManagedLabel mLabel) {
            Debug.Log( "getCityNameText called" );
            return getCity().GetName();
        }

        public virtual void OnControlToggle(UIToggle toggle) {}
        #region inspector time processing api
        public virtual void UpdateControl () { }

        /// <summary>
        /// only Link or ConnectToObject to creating and setup relation.
        /// useful for registered control. if has to use a delay operation.
        /// </summary>
        public static void ConnectToObject(Control control, Control prefab, GameObject goParent) {
            // Transform.SetParent keeps the world position by default, so the prefab's local scale
            // and position are restored afterwards.
            if (null != goParent) {
                /// assure its scale and position;
                var prefabScale = prefab.transform.localScale;
                var prefabPosition = prefab.transform.localPosition;
                if (control.transform != goParent.transform)
                    control.transform.SetParent(goParent.transform);
                if (control.transform.localScale != prefabScale)
                    control.transform.localScale = prefabScale;
                if (control.transform.localPosition != prefabPosition)
                    control.transform.localPosition = prefabPosition;
            }
            // GetComponentInParent also checks goParent itself. With no goParent, or no Control
            // above it, the control becomes a root.
            var p = null != goParent ? goParent.transform.GetComponentInParent<Control>() : null;
            if (p == control) p = null != goParent.transform.parent ? goParent.transform.parent.GetComponentInParent<Control>() : null;
            if (null == p) {
                control._isRoot = true;
                control._parent = null;
            } else {
                control._isRoot = false;
                control._parent = p;
            }
        }

        public static bool ResetControl(Control control)
        {
            // Returns true when the control was already detached, and false after detaching it.
            if (!control._isRoot && null == control._parent)
                return true;
            else {
                control._isRoot = false;
                control._parent = null;
                return false;
            }
        }

        public static bool Link(Control ctrl, Control root, Control parent) {
            var nameUnchanged = ctrl.__controlName == ctrl.gameObject.name; //how to determine whether this is really rename case
            if (!nameUnchanged) {
                // sync under editor
                ctrl.__controlName = ctrl.gameObject.name;
            }
            // Returns true only when the name, the non-root state and the parent were all already
            // in place. Otherwise it syncs them and returns false.
            if (nameUnchanged && !ctrl._isRoot && ctrl._parent == parent)
                return true;
            else {
                ctrl._isRoot = false;
                ctrl._parent = parent;
                return false;
            }
        }
        #endregion

        Dictionary<string, bool> foreignSubscribers = new Dictionary<string, bool>();
        /// <summary>
        /// subscribe to foreign data table see {ServerResponseManager.SyncData AddDataSubscription}
        /// the code behind will create a request to subscribe <b>tableName</b> indexed with FK NAME.
        /// </summary>
        public void subscribeToForeignData(string tableName, string FKName, string FKValue) {
            // The key has the form "table:FK:value". A repeated subscribe sends no request. No
            // part may contain ':', or the split in unsubscribeFromAllForeignData reads the wrong
            // fields.
            var subscribeKey = tableName + ":" + FKName + ":" + FKValue;
            if (!foreignSubscribers.ContainsKey(subscribeKey)) {
                foreignSubscribers.Add(subscribeKey, true);
                WrapperHelper.wrapperRequest(-101, FKName, FKValue, tableName);
            }
        }
        /// <summary>
        /// unsubscribeFrom foreign data TABLE
        /// .
        /// </summary>
        public void unsubscribeFromForeignData(string tableName, string FKName, string FKValue) {
            var subscribeKey = tableName + ":" + FKName + ":" + FKValue;
            if (foreignSubscribers.ContainsKey(subscribeKey)) {
                foreignSubscribers.Remove(subscribeKey);
                WrapperHelper.wrapperRequest(-102, FKName, FKValue, tableName);
            }
        }
        /// <summary>
        /// unsubscribeFrom all foreign data TABLE
        /// </summary>
        public void unsubscribeFromAllForeignData() {
            // Sends one unsubscribe per key, then forgets them all.
            foreach (var subscribeKeysParameters in foreignSubscribers.Keys) {
                var parameters = subscribeKeysParameters.Split(':');
                WrapperHelper.wrapperRequest(-102, parameters[1], parameters[2], parameters[0]);
            }
            foreignSubscribers.Clear();
        }

        #region Move Methods
        public void MoveToTop(float offset = 0, int minHeight = 0)
        {
            // Shrinks only when the screen is shorter than minHeight. For example, 960 / 1280
            // gives scale 0.75. Here height/2 is integer division, so 961 gives 480.
            var height = GameController.UIRoot().activeHeight;
            if (height < minHeight)
            {
                float scale = (float) height / (float) minHeight;
                transform.localScale = new Vector3(scale, scale, scale);
            }
            else {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
            transform.localPosition = new Vector3(transform.localPosition.x, height/2+offset, transform.localPosition.z);
        }
        public void MoveToBottom(float offset = 0, int maxHeight = 0)
        {
            var height = GameController.UIRoot().activeHeight;
            float scale = transform.localScale.x;
            // Only applies under Flexible scaling with a nonzero maxHeight that is exceeded. For
            // example, maxHeight 400, minimumHeight 800 and height 1000 give 0.5 * 1.25 = 0.625.
            // The offset is scaled too, and any scale is capped at 1.
            if (GameController.UIRoot().activeScaling == UIRoot.Scaling.Flexible && height > maxHeight && maxHeight != 0)
            {
                scale = (float)maxHeight / (float)GameController.UIRoot().minimumHeight * height / (float)GameController.UIRoot().minimumHeight;
            }
            if (scale > 1f) scale = 1f;
            transform.localScale = new Vector3(scale, scale, scale);
            transform.localPosition = new Vector3(transform.localPosition.x, -height/2 + offset * scale, transform.localPosition.z);
        }
        public void MoveToRight(float offset = 0)
        {
            // Screen pixels are converted to UI units. For example, 1080 * 1.5 = 1620 puts x at
            // 810 + offset.
            var width = Mathf.FloorToInt(Screen.width * GameController.UIRoot().pixelSizeAdjustment);
            transform.localPosition = new Vector3(width/2+offset, transform.localPosition.y, transform.localPosition.z);
        }
        public void MoveToLeft(float offset = 0, int maxWidth = 0)
        {
            var width = Mathf.FloorToInt(Screen.width * GameController.UIRoot().pixelSizeAdjustment);
            float scale = transform.localScale.x;
            // Shrinks to width / maxWidth when the screen is narrower, for example 900 / 1200 =
            // 0.75. The offset is not scaled here.
            if (GameController.UIRoot().activeScaling == UIRoot.Scaling.Flexible && width < maxWidth && maxWidth != 0)
            {
                scale = (float) width / (float) maxWidth;
                print(scale);
            }
            if (scale > 1f) scale = 1f;
            transform.localScale = new Vector3(scale, scale, scale);
            transform.localPosition = new Vector3(-width/2+offset, transform.localPosition.y, transform.localPosition.z);
        }
        public virtual void UpdatePosition() {

        }
        #endregion
    }
}
