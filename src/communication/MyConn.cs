/*
 * A singleton client connection that extends ScSocket and works with a MyConnContext state machine
 * built around this instance. Public step methods (startSyncStatic, startTryLogin, startLoadUser,
 * changeMapMode, setLoggedInState and others) emit named events. The handlers registered in the
 * constructor parse the replies into GameState and report back to _fsm through events such as ok,
 * failed, got_static, got_login, got_user and on_sync_map. Static helpers send getter and data
 * requests only while the socket listener is Authenticated. Wrapper requests pass through a static
 * queue that lets at most three await an answer, and that queue is replayed after reconnects. A
 * five-second timer keeps the selected server's clock in sync.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using MainApp.Data;
using dalbelix.data;
using com.synelix.nativeplugins.system;
using backtime;
using dalbelix.communication.action;
using dalbelix.communication.scclient;
using dalbelix.data.model;
using dalbelix.data.payment;
using dalbelix.integration;
using dalbelix.controllers;
using Assets.dalbelix.controllers;
using MessagePack;
using BestHTTP.Decompression.Zlib;
using MessagePack.Resolvers;
using statemap;

namespace dalbelix.communication {

	public class MyConn : ScSocket {
		public static readonly int WrapperRequestTimeout = 800;

		/// <summary>
		/// Shared counter for time-sync requests. The pre-increment in _syncTimeTimer makes the
		/// first id 1, and ServerTimeSync treats an id above zero as a request in progress.
		/// </summary>
		private static int _syncTimeRequestId = 0;
		/// <summary>
		/// Created lazily by instance(). Static entry points return early, or call back with 0,
		/// while it is null. isConnected dereferences it directly.
		/// </summary>
		private static MyConn _instance = null;
		private static System.Random _rnd = new System.Random();
		/// <summary>
		/// One timer name is used so that _syncTimeStart, _syncTimeStop and _syncTimeTimer all act
		/// on the same interval.
		/// </summary>
		private const string SyncTimeTimerName = "syncTime";
		/// <summary>
		/// Reset to SessionToken.Empty() by resetAuthToken. Reads go through the sessionToken
		/// property, which substitutes an empty token for null.
		/// </summary>
		private SessionToken _st;
		private readonly MyConnContext _fsm;
		/// <summary>
		/// Started in the constructor. Its millisecond reading stamps wrapper send times and
		/// time-sync send and receive times.
		/// </summary>
		private readonly System.Diagnostics.Stopwatch _sw;
		public readonly SmcTimer timers;
		public readonly MyListener stateListener;
		public readonly int WaitBeforeGetToken = 10000;
		public readonly int GetTokenTimeout = 5000;
		public readonly int WaitBeforeConnect = 5000;
		public readonly int TryConnectTimeout = 5000;
		public readonly int TryAuthenticateTimeout = 15000;
		public readonly int GetStaticTimeout = 30000;
		public readonly int TryLoginTimeout = 45000;
		public readonly int TryLoadUserTimeout = 30000;
		/// <summary>
		/// -1 means no server is selected. The serverId setter treats any value at or below zero as
		/// no server and falls back to ts0.
		/// </summary>
		private int _serverId = -1;
		/// <summary>
		/// The server that _mapLayersLoaded refers to. When it changes, _updateMapServerId drops
		/// layer 2 and resets the map readiness flags.
		/// </summary>
		private int _mapServerId = -1;
		private int _globalId = -1;
		private int _localId = -1;
		/// <summary>
		/// Index into sessionToken.serverUrls of the last URL known to work, or -1 when none is
		/// known.
		/// </summary>
		private int _lastConnectedUrlId = -1;
		/// <summary>
		/// Fractions that calcTimeout indexes by attempt counter. They rise from 0 toward about
		/// 0.93 over ten entries.
		/// </summary>
		private static float[] _t = new float[]{0.0f, 0.25918177f, 0.45118836f, 0.59343034f, 0.6988058f, 0.77686983f, 0.8347011f, 0.87754357f, 0.909282f, 0.9327945f};
		/// <summary>
		/// Maps each outstanding get_time request id to its ServerTimeSync so that _syncTimeParser
		/// can match replies. It is cleared whenever sync starts, and when sync stops with its
		/// timer.
		/// </summary>
		private Dictionary<int, ServerTimeSync> _sidTimeSync = new Dictionary<int, ServerTimeSync>();
		/// <summary>
		/// Server ids whose static data has been parsed. needGetStatic checks this set.
		/// </summary>
		private HashSet<int> _sidStaicLoaded = new HashSet<int>();
		/// <summary>
		/// Server ids that have completed get_login. When the current server is present,
		/// startTryLogin sends 1 instead of 0.
		/// </summary>
		private Dictionary<int, bool> _sidUserLogined = new Dictionary<int, bool>();
		/// <summary>
		/// needLoadUser treats a server id with no entry as not loaded.
		/// </summary>
		private Dictionary<int, bool> _sidUserLoaded = new Dictionary<int, bool>();
		/// <summary>
		/// Map layer ids (0, 1, 2) that are loaded for _mapServerId.
		/// </summary>
		private HashSet<int> _mapLayersLoaded = new HashSet<int>();
	    public int loginAttemt;
        /// <summary>
        /// Reset to 0 after a successful token merge in _onLogin. _onResolveUrl uses it modulo 10
        /// to drop the remembered URL periodically.
        /// </summary>
        public int failedAttemptsCount;

        /// <summary>
        /// Wrapper requests with a positive id that have not been sent yet, kept in FIFO order.
        /// </summary>
        private static Queue<RequestElement> queueWrapperRequestsToSend = new Queue<RequestElement>();
        /// <summary>
        /// Wrapper requests that were sent and await their emit callback. SendWrapperRequest keeps
        /// new sends to fewer than three of these, and sendRequestsAfterReconnect resends them
        /// first.
        /// </summary>
        private static List<RequestElement> queueWrapperRequestsToResponse = new List<RequestElement>();

        /// <summary>
        /// While false, getMapLayer reads layers 0 and 1 from bundled Resources instead of
        /// requesting them from the server.
        /// </summary>
        public static readonly bool NeedSaveAssets = false;
		public static readonly bool GZipForAssets = false;

		/// <summary>
		/// Becomes true on the first onEnterCityMode. Until then needEnterCityMode also returns
		/// true in NoMode and LoadScreen.
		/// </summary>
		private bool _onceEnteredCityMode;
		/// <summary>
		/// 0 means the map has not been entered and 1 means entered. enter_map replies move it from
		/// 0 to 1, leave_map replies move it back, and going offline resets it to 0.
		/// </summary>
		private int _needEnterLeaveMap;
		/// <summary>
		/// The URL last written to, or read from, the PlayerPrefs key "last_url".
		/// </summary>
		private string _lastUsedWsUrl;
		/// <summary>
		/// Index of the URL last handed to the socket by _onResolveUrl. It starts at 0.
		/// </summary>
		private int _lastUrlId;
		/// <summary>
		/// While true, _onResolveUrl reuses _lastConnectedUrlId instead of moving on to the next
		/// URL.
		/// </summary>
		private bool _useLastConnectedUrl;

		private long lastChangeMapTime;
		private local.Loader _loader;
		/// <summary>
		/// The ServerTime source for id 0. It is used before any server is selected and whenever
		/// serverId is set to zero or below.
		/// </summary>
		private ITimeStamp ts0;

		/// <summary>
		/// Wiring order matters. _fsm must exist before TimerHelper.GetTimer receives it, listeners
		/// and codecs must be registered before EnterStartState runs, and the reconnect strategy is
		/// only set when ws is non-null.
		/// </summary>
		private MyConn():base("mainsc", new MyBinaryCodec(CompositeResolver.Instance)) {
			_sw = System.Diagnostics.Stopwatch.StartNew();
			_fsm = new MyConnContext(this);
			timers = TimerHelper.GetTimer(_fsm, _onTimeout);
			ts0 = ServerTime.get(0);
			_loader = local.Loader.instance;

			stateListener = new MyListener(this);
			this.listener = stateListener;
			stateListener.ConnectedState += _onChangeConnectedState;
			stateListener.OnlineState += _onChangeOnline;
			_st = SessionToken.Empty();
			var _ws = ws;
			if(null != _ws) {
				_ws.SetStrategy(new MyReconnectStrategy());
			}
			this.getUrl = _onResolveUrl;
			this.scEmitter.registerListener<MapResponseMP>(_onMapResponseMP);
			this.scEmitter.registerListener<MapChange>(_onMapChanges);
			this.scEmitter.registerListener<MapCollections>(_onMapCollections);
			this.scEmitter.registerListener<StaticDataVersions>(_onStaticData);
			this.scEmitter.registerListener<DynamicData>(_onDynamicData);
			this.scEmitter.registerListener<ScData>(_onScData);
			this.scEmitter.registerListener<ScDataIntArray>(_onScDataIntArray);
			this.scEmitter.registerListener<ScDataDoubleArray>(_onScDataDoubleArray);
			this.scEmitter.registerListener<ScDataStringArray>(_onScDataStringArray);
			this.scEmitter.registerListener<ScDataByteArray>(_onScDataByteArray);
			this.scEmitter.registerListener<string>(_onString);
			this.scEmitter.registerListener<ScError>(_onScError);
			this.scEmitter.registerListener<RatingResponse>(_onRatingResponse);
			// Gives every event name that this class passes to Emit, On and Off a numeric code.
			// test_channel also gets one.
			this.scEmitter.registerName("state", 0x01);
			this.scEmitter.registerName("get_static", 0x0B);
			this.scEmitter.registerName("get_login", 0x0C);
			this.scEmitter.registerName("get_rating", 0x0D);
			this.scEmitter.registerName("getter", 0x0E);
			this.scEmitter.registerName("get_messages", 0x0F);
			this.scEmitter.registerName("enter_map", 0x10);
			this.scEmitter.registerName("leave_map", 0x11);
			this.scEmitter.registerName("get_layer0", 0x12);
			this.scEmitter.registerName("get_layer1", 0x13);
			this.scEmitter.registerName("sync_map", 0x14);
			this.scEmitter.registerName("get_data_source", 0x15);
			this.scEmitter.registerName("wrapper", 0x16);
			this.scEmitter.registerName("get_time", 0x17);
			this.scEmitter.registerName("get_login_data", 0x18);
			this.scEmitter.registerName("get_layer2", 0x19);
			this.scEmitter.registerName("push_data", 0x1A);
			this.scEmitter.registerName("logged_in", 0x1B);

			this.scEmitter.registerName("test_channel", 0x64);

			// Runs last so that every handler and timer is already in place when the machine
			// starts.
			this._fsm.EnterStartState();

			// Passes false for the MyConnQueue tag, which all queue debug lines below use.
			synelix.Log.setDbgLoggingConstants("MyConnQueue", false);
		}

		/// <summary>
		/// Does nothing if instance() was never called.
		/// </summary>
		public static void Shutdown() {
			if(null != _instance) {
				_instance.Disconnect();
			}
		}

		/// <summary>
		/// Dropped, not queued, while the state machine is in a transition, so the caller must ask
		/// again later.
		/// </summary>
		public static void EnterCity() {
			if(null != _instance && !_instance._fsm.InTransition) {
				_instance._fsm.enterCity();
			}
		}

		public static void EnterGlobalMap() {
			if(null != _instance && !_instance._fsm.InTransition) {
				_instance._fsm.enterGlobalMap();
			}
		}


		public static void EnterLoadScreen() {
			if(null != _instance && !_instance._fsm.InTransition) {
				_instance._fsm.enterLoadScreen();
			}
		}

		/// <summary>
		/// Only runs while Authenticated. PageIds is left unset when pages is null, and the reply
		/// is stored by _onRatingResponse.
		/// </summary>
		public static void GetRating(int type, int size, int[] pages = null) {
			if(null == _instance || _instance.stateListener.CurrentState != ScState.Authenticated) {
				return;
			}
			RatingRequest req = new RatingRequest();
			if(pages != null)
				req.PageIds = pages;
			req.ClientPageSize = size;
			req.TypeId = type;
			_instance.Emit<RatingRequest>("get_rating", req);
		}

		public static void GetSupportMesages() {
			if(null == _instance || _instance.stateListener.CurrentState != ScState.Authenticated) {
				return;
			}
			// Every getter helper follows this pattern: a DalbelixDatabaseGetter with a name and
			// int params is emitted on "getter", and _onDynamicData feeds the reply into
			// GameState.
			DalbelixDatabaseGetter getter = new DalbelixDatabaseGetter();
			getter.GetterName = "get_support_messages";
			getter.Params = new int[]{ GameState.selfUserId };
			_instance.Emit<DalbelixDatabaseGetter>("getter", getter);
		}

		public static void GetArmyByStationedCityId(int city_id) {
			if(null == _instance || _instance.stateListener.CurrentState != ScState.Authenticated) {
				return;
			}
			DalbelixDatabaseGetter getter = new DalbelixDatabaseGetter();
			getter.GetterName = "get_army_by_stationed_city_id";
			getter.Params = new int[]{ city_id };
			_instance.Emit<DalbelixDatabaseGetter>("getter", getter);
		}

		public static void GetHeroUserListByPrisonCityId(int city_id) {
			if(null == _instance || _instance.stateListener.CurrentState != ScState.Authenticated) {
				return;
			}
			DalbelixDatabaseGetter getter = new DalbelixDatabaseGetter();
			getter.GetterName = "get_hero_by_prison_city_id";
			getter.Params = new int[]{ city_id };
			_instance.Emit<DalbelixDatabaseGetter>("getter", getter);
		}

		public static void GetUserCitiesByUserId(int user_id ) {
			if(null == _instance || _instance.stateListener.CurrentState != ScState.Authenticated) {
				return;
			}
			DalbelixDatabaseGetter getter = new DalbelixDatabaseGetter();
			getter.GetterName = "get_user_cities";
			getter.Params = new int[]{ user_id };
			_instance.Emit<DalbelixDatabaseGetter>("getter", getter);
		}

		public static void GetHeroUserItemsByHeroId(int hero_id) {
			if(null == _instance || _instance.stateListener.CurrentState != ScState.Authenticated) {
				return;
			}
			DalbelixDatabaseGetter getter = new DalbelixDatabaseGetter();
			getter.GetterName = "get_hero_user_items";
			getter.Params = new int[]{ hero_id };
			_instance.Emit<DalbelixDatabaseGetter>("getter", getter);
		}

		public static void GetUsersByClanId(int clan_id) {
			if(null == _instance || _instance.stateListener.CurrentState != ScState.Authenticated) {
				return;
			}
			DalbelixDatabaseGetter getter = new DalbelixDatabaseGetter();
			getter.GetterName = "get_users_by_clan_id";
			getter.Params = new int[]{ clan_id };
			_instance.Emit<DalbelixDatabaseGetter>("getter", getter);
		}

		public static void GetUserVipInfoByUserId(int user_id) {
			if(null == _instance || _instance.stateListener.CurrentState != ScState.Authenticated) {
				return;
			}
			DalbelixDatabaseGetter getter = new DalbelixDatabaseGetter();
			getter.GetterName = "get_user_vip_info";
			getter.Params = new int[]{ user_id };
			_instance.Emit<DalbelixDatabaseGetter>("getter", getter);
		}

		public static void GetCityBuildingsByBuildingTypeAndCityId(int building_type, int city_id) {
			if(null == _instance || _instance.stateListener.CurrentState != ScState.Authenticated) {
				return;
			}
			DalbelixDatabaseGetter getter = new DalbelixDatabaseGetter();
			getter.GetterName = "get_city_buildings_by_building_type_and_city_id";
			// The parameter order is building type first, then city id.
			getter.Params = new int[]{ building_type, city_id };
			_instance.Emit<DalbelixDatabaseGetter>("getter", getter);
		}

		public static void GetClanMembersByClanId(int clan_id) {
			if(null == _instance || _instance.stateListener.CurrentState != ScState.Authenticated) {
				return;
			}
			DalbelixDatabaseGetter getter = new DalbelixDatabaseGetter();
			getter.GetterName = "get_clan_members_by_clan_id";
			getter.Params = new int[]{ clan_id };
			_instance.Emit<DalbelixDatabaseGetter>("getter", getter);
		}

		/// <summary>
		/// The id of the ScDataIntArray tells apart the requests that share get_messages: 0 here, 1
		/// in GetReports and 2 in GetMailMessagesChain. A null or empty id list sends nothing.
		/// </summary>
		public static void GetMailMessages(List<int> ids) {
			if(null == _instance || _instance.stateListener.CurrentState != ScState.Authenticated) {
				return;
			}
			if(null == ids || ids.Count < 1) {
				return;
			}
			ScDataIntArray outValue = new ScDataIntArray (0);
			foreach(int id in ids) {
				outValue.addParam (id);
			}
			_instance.Emit<ScDataIntArray>("get_messages", outValue);
		}

		public static void GetMailMessagesChain(int lastMessage, int opponentId, int myUserId) {
			if(null == _instance || _instance.stateListener.CurrentState != ScState.Authenticated) {
				return;
			}

			// The params are sent in the order lastMessage, opponentId, myUserId.
			ScDataIntArray outValue = new ScDataIntArray(2);
			outValue.addParam(lastMessage);
			outValue.addParam(opponentId);
			outValue.addParam(myUserId);

			_instance.Emit<ScDataIntArray>("get_messages", outValue);
		}

		public static void GetReports(List<int> ids) {
			if(null == _instance || _instance.stateListener.CurrentState != ScState.Authenticated) {
				return;
			}
			if(null == ids || ids.Count < 1) {
				return;
			}
			// Same guard and shape as GetMailMessages, but with id 1.
			ScDataIntArray outValue = new ScDataIntArray (1);
			foreach(int id in ids) {
				outValue.addParam (id);
			}
			_instance.Emit<ScDataIntArray>("get_messages", outValue);
		}

		/// <summary>
		/// The enum value of the source becomes the array id. Calling this with no ids still sends
		/// an array with no params.
		/// </summary>
		public static void GetData(DALBELIXDataSources src, params int[] ids) {
			if(null == _instance || _instance.stateListener.CurrentState != ScState.Authenticated) {
				return;
			}
			ScDataIntArray outValue = new ScDataIntArray ((int) src);
			foreach(int id in ids) {
				outValue.addParam (id);
			}
			_instance.Emit<ScDataIntArray>("get_data_source", outValue);
		}

		/// <summary>
		/// Returns -1 and calls cb(0) when no instance exists. Positive wrapper ids are queued, and
		/// their cb later gets the request id on success, its negation on error, or 0 if Emit
		/// refuses. Other ids are sent at once only when connected, and their cb is never called.
		/// The return value is re.realRequestId, read after getRequest has been called on the
		/// element.
		/// </summary>
		public static int SendWrapperRequest(System.Action<int> cb, int wrapperId, string param1 = null, string param2 = null, string param3 = null, string param4 = null, string param5 = null) {
            synelix.Log.dbg("MyConnQueue", string.Format("SendWrapperRequest({0})", wrapperId));

			if (null == _instance) {
				if(null != cb)
					cb(0);
				return -1;
			}
		
			RequestElement re = new RequestElement(cb, wrapperId, param1, param2, param3, param4, param5);

		    if (wrapperId > 0)
            {
                queueWrapperRequestsToSend.Enqueue(re);
                synelix.Log.dbg("MyConnQueue", string.Format("SendWrapperRequest({0}) enqueued", wrapperId));
                // After the enqueue the count is at least one. A send starts only when fewer than
                // three requests await an answer and isConnected holds. Otherwise the request
                // waits for an answer to arrive or for sendRequestsAfterReconnect.
                if (queueWrapperRequestsToSend.Count > 0 && queueWrapperRequestsToResponse.Count < 3 && isConnected())
                {
                    sendNextRequest();
                }
		    }
		    else
		    {
                // This path skips the queue, and a request made while not connected is not sent.
                if (isConnected())
                {
                    sendRequest(re);
                }
            }

            re.getRequest(_instance.sessionToken.wrapperId);

            synelix.Log.dbg("MyConnQueue", string.Format("SendWrapperRequest({0}) finished. RequestId = {1}", wrapperId, re.realRequestId));

            return re.realRequestId;
	        
	    }

 	    /// <summary>
 	    /// Peeks at the head and dequeues only if getRequest builds a message. A null message
 	    /// leaves the element at the head. A sent element moves to the awaiting list with its send
 	    /// time, and Emit's callback finishes it.
 	    /// </summary>
 	    private static int sendNextRequest()
 	    {
            synelix.Log.dbg("MyConnQueue", string.Format("sendNextRequest."));

            if (queueWrapperRequestsToSend.Count > 0)
            {
                RequestElement re = queueWrapperRequestsToSend.Peek();
                ScDataStringArray rq = re.getRequest(_instance.sessionToken.wrapperId);
                if (rq != null)
                {
                    queueWrapperRequestsToSend.Dequeue();
                    re.setRequestTime(_instance._sw.ElapsedMilliseconds);
                    queueWrapperRequestsToResponse.Add(re);
                    _instance.logWarning(string.Format("begin SendWrapperRequest({0},...) requestId = {1}", rq.id, re.getRequestId()));
                    Boolean sendResult = _instance.Emit<ScDataStringArray>("wrapper", rq, (scSocket, scType, ECName, scEvent, error) =>
                    {
                        synelix.Log.dbg("MyConnQueue", string.Format("sendNextRequest CALLBACK. requestId = {0}", re.realRequestId));

                        // Removing the element before sending the next one keeps the awaiting list
                        // at the size it had before this request was sent.
                        queueWrapperRequestsToResponse.Remove(re);
                        if (isConnected())
                        {
                            // The next queued request is sent before this request's callback runs.
                            sendNextRequest();
                        }

                        if (error == null)
                        {
                            _instance.logWarning(string.Format("sent ok. SendWrapperRequest({0},...) requestId = {1}", rq.id, re.getRequestId()));
                            if (null != re.getCallback())
                            {
                                re.getCallback()(re.realRequestId);
                            }
                        }
                        else
                        {
                            _instance.logError(string.Format("send failed. SendWrapperRequest({0},...) requestId = {1} error: {2}", rq.id, re.getRequestId(), error.toException()));
                            if (null != re.getCallback())
                            {
                                // The negated id tells the caller that the emit reported an error.
                                re.getCallback()(-re.realRequestId);
                            }
                        }

                    });
                    if (sendResult)
                    {
                        synelix.Log.dbg("MyConnQueue", string.Format("sendNextRequest finished. Sended OK. requestId = {0}", re.realRequestId));
                        return re.realRequestId;
                    }
                    else
                    {
                        synelix.Log.dbg("MyConnQueue", string.Format("sendNextRequest finished. Send error. requestId = {0}", re.realRequestId));
                        // A refused Emit never reaches the callback above, so the element is
                        // removed here and the caller gets 0.
                        queueWrapperRequestsToResponse.Remove(re);
                        if (null != re.getCallback())
                        {
                            re.getCallback()(0);
                        }
                        return -1;
                    }
                }
                else
                {
                    synelix.Log.dbg("MyConnQueue", string.Format("sendNextRequest finished. Invalid reqId"));
                    return -1;
                }
            }
            synelix.Log.dbg("MyConnQueue", string.Format("sendNextRequest finished. No requests"));
            return -1;
        }


        /// <summary>
        /// Sends without the queue and only logs the outcome. The request's callback is not used,
        /// and -1 means nothing was sent.
        /// </summary>
        private static int sendRequest(RequestElement request)
        {
            ScDataStringArray rq = request.getRequest(_instance.sessionToken.wrapperId);
            if (rq != null)
            {
                _instance.logWarning(string.Format("begin SendWrapperRequest({0},...) requestId = {1}", rq.id, request.getRequestId()));
                Boolean sendResult = _instance.Emit<ScDataStringArray>("wrapper", rq, (scSocket, scType, ECName, scEvent, error) =>
                {
                    if (error == null)
                    {
                        _instance.logWarning(string.Format("sent ok. SendWrapperRequest({0},...) requestId = {1}", rq.id, request.getRequestId()));
                    }
                    else
                    {
                        _instance.logError(string.Format("send failed. SendWrapperRequest({0},...) requestId = {1} error: {2}", rq.id, request.getRequestId(), error.toException()));
                    }
                });
                if (sendResult)
                {
                    return request.realRequestId;
                }
                else
                {
                    _instance.logError(string.Format("not sent. SendWrapperRequest({0},...) requestId = {1}", rq.id, request.getRequestId()));
                    return -1;
                }                
            }
            return -1;
        }

		/// <summary>
		/// True only when all of these hold: the socket is Connected, ws is open, the listener is
		/// Authenticated, and the machine is in CityMode, EnterCityMode, EnterGlobalMapMode or
		/// GlobalMapMode. During a transition the previous state is checked instead. The caught
		/// exceptions leave the state null, which gives false.
		/// </summary>
		public static bool isConnected() {
			MyConnContext.MyConnState state = null;
			if(_instance._fsm.InTransition) {
				MyConnContext.MyConnState prevState = null;
				try {
					prevState = (MyConnContext.MyConnState)_instance._fsm.PreviousState;
				}
				catch(NullReferenceException) {
				}
				if(null != prevState) {
					state = prevState;
				}
			}
			else {
				try {
					state = _instance._fsm.State;
				}
				catch(StateUndefinedException) {
				}
			}
			return    _instance.State == WsState.Connected
					&&_instance.ws.isOpen()
					&& _instance.stateListener.CurrentState == ScState.Authenticated
					&&(state == MyConnContext.MyConnMap.CityMode
						|| state == MyConnContext.MyConnMap.EnterCityMode
						|| state == MyConnContext.MyConnMap.EnterGlobalMapMode
						|| state == MyConnContext.MyConnMap.GlobalMapMode) ;
		}

		/// <summary>
		/// Does nothing unless connected. Example: with A and B awaiting and C and D queued, the
		/// queue becomes A, B, C, D and two sends go out, for A and B. With nothing awaiting, only
		/// the queue head is sent.
		/// </summary>
		public static void sendRequestsAfterReconnect()
		{
		    synelix.Log.dbg("MyConnQueue", string.Format("sendRequestsAfterReconnect. "));

		    if (isConnected())
		    {
		        synelix.Log.dbg("MyConnQueue", string.Format("sendRequestsAfterReconnect. queueResponseCount = {0}, queueToSendCount = {1}", queueWrapperRequestsToResponse.Count, queueWrapperRequestsToSend.Count));
		        if (queueWrapperRequestsToResponse.Count > 0)
		        {
		            int sendCount = queueWrapperRequestsToResponse.Count;

                    // Keeps the old queue so that its items can be appended after the resent ones.
                    Queue<RequestElement> tmpQueue = queueWrapperRequestsToSend;

                    queueWrapperRequestsToSend = new Queue<RequestElement>();
		            foreach (RequestElement request in queueWrapperRequestsToResponse)
		            {
                        queueWrapperRequestsToSend.Enqueue(request);
		            }
                    queueWrapperRequestsToResponse.Clear();

                    while (tmpQueue.Count > 0)
                    {
                        queueWrapperRequestsToSend.Enqueue(tmpQueue.Dequeue());
                    }

                    for (int i = 0; i < sendCount; i++)
                    {
                        sendNextRequest();
                    }
                }
                else if (queueWrapperRequestsToSend.Count > 0)
                {
                    sendNextRequest();
                }
		    }
		}

		/// <summary>
		/// Uses Connect the first time, while the socket is not Enabled, and Reconnect afterwards.
		/// </summary>
		public void StartConnection() {
			if(!this.Enabled) {
				Debug.Log("StartConnection. Connect.");
				this.Connect();
			}
			else {
				Debug.Log("StartConnection. Reconnect.");
				this.Reconnect();
			}
		}

		/// <summary>
		/// Does nothing when the value is unchanged. A positive id stops sync for the old server
		/// but keeps its timer, starts sync for the new one, switches ts and updates the map
		/// server. Zero or below fully stops the old server's sync and falls back to ts0.
		/// _syncTimeStop runs before the assignment, so it acts on the old id.
		/// </summary>
		public int serverId {
			get {
				return _serverId;
			}
			set {
				if(value != _serverId) {
					if(value > 0) {
						_syncTimeStop (_serverId, false);
						_syncTimeStart (value);
						_serverId = value;
						this.ts = ServerTime.get(_serverId);
						_updateMapServerId(value);
					}
					else {
						_syncTimeStop(_serverId);
						_serverId = value;
						this.ts = ts0;
						_updateMapServerId(value);
					}
				}
			}
		}

		public int globalId {
			get {
				return _globalId;
			}
			set {
				_globalId = value;
			}
		}

		public int localId {
			get {
				return _localId;
			}
			set {
				_localId = value;
			}
		}

		/// <summary>
		/// Example: counter 2, max 5000, default min 500 gives 500 + floor(0.45118836 * 4500) = 500
		/// + 2030 = 2530. Counter 0 gives 500, counter 9 gives 4697, and a negative counter or one
		/// of 10 or more gives min or max.
		/// </summary>
		public int calcTimeout(int counter, int maxTimeout, int minTimeout = 500) {
			if(counter < 0)
				return minTimeout;
			if(counter >= _t.Length)
				return maxTimeout;
			return minTimeout + Mathf.FloorToInt(_t[counter] * (maxTimeout - minTimeout));
		}

		/// <summary>
		/// Before the first city entry, NoMode or LoadScreen means yes. After that, a settled mode
		/// answers whether it is City, and a pending switch answers whether the target is City.
		/// </summary>
		public bool needEnterCityMode() {
			if(!_onceEnteredCityMode) {
				if(GameController.CurrentMode == GameMode.NoMode || GameController.CurrentMode == GameMode.LoadScreen) {
					return true;
				}
			}
			if(GameController.CurrentMode == GameController.TargetMode) {
				return GameController.CurrentMode == GameMode.City;
			}
			else {
				return GameController.TargetMode == GameMode.City;
			}
		}

		/// <summary>
		/// Same rule as needEnterCityMode for Map, without the first-entry case.
		/// </summary>
		public bool needEnterGlobalMapMode() {
			if(GameController.CurrentMode == GameController.TargetMode) {
				return GameController.CurrentMode == GameMode.Map;
			}
			else {
				return GameController.TargetMode == GameMode.Map;
			}
		}

		/// <summary>
		/// Checks the field _serverId. When the data is already loaded it also unsubscribes
		/// get_static before answering false.
		/// </summary>
		public bool needGetStatic(int serverId) {
			if(_sidStaicLoaded.Contains (_serverId)) {
				this.Off ("get_static");
			}
			return !_sidStaicLoaded.Contains(_serverId);
		}

		/// <summary>
		/// A server with no entry counts as not loaded.
		/// </summary>
		public bool needLoadUser() {
			if(!_sidUserLoaded.ContainsKey(serverId))
				return true;
			return !_sidUserLoaded[serverId];
		}

		/// <summary>
		/// Updates the map server first, which can reset layer 2. Entering is needed while the flag
		/// is 0, and leaving is needed while it is 1.
		/// </summary>
		public bool needChangeMapMode(int serverId, bool enter) {
			_updateMapServerId (serverId);
			if(enter && _needEnterLeaveMap == 0) {
				return true;
			}
			if(!enter && _needEnterLeaveMap == 1) {
				return true;
			}
			return false;
		}

		public bool needDisconnect() {
			return this.Enabled;
		}

		/// <summary>
		/// The server update runs first, so switching servers removes layer 2 from the set. Layers
		/// 0 and 1 stay marked.
		/// </summary>
		public bool hasMapLayer(int serverId, int layerId) {
			_updateMapServerId (serverId);
			return _mapLayersLoaded.Contains (layerId);
		}

		public void logError(object error) {
			Debug.LogError (string.Format("MyConn error: {0}", error));
		}

		public void logWarning(object warning) {
			Debug.LogWarning (string.Format ("MyConn warning: {0}", warning));
		}

		/// <summary>
		/// Disconnects first if the socket is enabled, then asks the external "Login" call for a
		/// token that arrives in _onLogin.
		/// </summary>
		public void getAuthToken() {
			if(this.Enabled) {
				this.Disconnect();
			}
			synelix.ExternalInterface.Call("Login", null, _onLogin, true);
		}

		public void resetAuthToken() {
			_st = SessionToken.Empty();
		}

		public void showHideLoadScreen(bool show) {
			if(show) {
				Debug.Log("Need to show LoadScreen");
			}
			else {
				Debug.Log("Need to hide LoadScreen");
			}
		}

		/// <summary>
		/// Subscribes before sending, and On also pushes the new event list on "state". The known
		/// versions go out in a byte array with id 1, and the reply arrives in _onStaticData.
		/// </summary>
		public void startSyncStatic() {
			this.On("get_static");
			this.Emit<ScDataByteArray>("get_static", new ScDataByteArray(1).setBytes(GameStateStatic.Versions));
		}

		/// <summary>
		/// Subscribes the city events, resends pending wrapper requests, tells DisconnectController
		/// it is connected, and then advances the machine with ok.
		/// </summary>
		public void willEnterCityMode() {
			synelix.Log.e (string.Format ("willEnterCityMode()"));
			this.On ("get_rating");
			this.On ("getter");
			this.On ("get_messages");
			this.On ("get_data_source");
			this.On ("wrapper");
			this.On ("push_data");
			MyConn.sendRequestsAfterReconnect();
			DisconnectController.connect ();
			_fsm.ok();
		}

		/// <summary>
		/// The first entry shows the player's own city, but only when coming from NoMode or
		/// LoadScreen. Later entries only notify GameController.
		/// </summary>
		public void onEnterCityMode() {
			MyConn.sendRequestsAfterReconnect();
			DisconnectController.connect ();
			synelix.Log.e (string.Format ("onEnterCityMode()"));
			if(!_onceEnteredCityMode) {
				if(GameController.CurrentMode == GameMode.NoMode || GameController.CurrentMode == GameMode.LoadScreen) {
					GameController.ShowCity(GameState.selfCityId, CityMode.Normal);
				}
			}
			_onceEnteredCityMode = true;
			GameController.NotifySwitchStateControl();
		}

		public void onLeaveCityMode() {
			synelix.Log.e (string.Format ("onLeaveCityMode()"));
		}

		/// <summary>
		/// If GameState will not start loading, the failure is reported through a timer
		/// notification named get_login_data instead of directly. The replies arrive in
		/// _onScDataIntArray and _onDynamicData.
		/// </summary>
		public void startLoadUser() {
			if(GameState.StartLoadLoginData()) {
				this.On("push_data");
				this.On("get_login_data");
				this.Emit<ScDataIntArray>("get_login_data", new ScDataIntArray(1));
			}
			else {
				timers.notify(delegate(string some) {
					_fsm.failed(new System.Exception("can't StartLoadLoginData"));
				}, "get_login_data");
			}
		}

		/// <summary>
		/// A negative argument keeps the current loginAttemt. The request carries 1 when this
		/// server has logged in before, and 0 otherwise.
		/// </summary>
		public void startTryLogin(int loginAttemt = -1) {
			if(loginAttemt >= 0) {
				this.loginAttemt = loginAttemt;
			}
			this.On("get_login");
			this.On("get_messages");
			this.Emit<ScDataIntArray>("get_login", new ScDataIntArray(_sidUserLogined.ContainsKey(_serverId) ? 1 : 0));
		}

		/// <summary>
		/// Yields once so that on_sync_map reaches the machine on a later frame, after getMapLayer
		/// has returned.
		/// </summary>
		private IEnumerator checkSyncMap(MyConn mc) {
			yield return true;
			mc._fsm.on_sync_map();
		}
		
		/// <summary>
		/// With NeedSaveAssets false, layers 0 and 1 come from the Resources asset map_layer0 or
		/// map_layer1. If the asset is missing or parsing fails, no state-machine event is raised
		/// here. Layer 2 is requested through sync_map, and other ids do nothing.
		/// </summary>
		public void getMapLayer(int serverId, int layerId) {
			this._updateMapServerId(serverId);
			if(layerId < 2) {
				if(!NeedSaveAssets) {
					TextAsset t = Resources.Load<TextAsset>(string.Format("map_layer{0}", layerId));
					if(t != null) {
						byte[] data = GZipForAssets ? GZipStream.UncompressBuffer(t.bytes) : t.bytes;
						// Only the first MessagePack block is deserialized, so bytes after it are
						// ignored.
						int length = MessagePackBinary.ReadNextBlock(data, 0);
						MapResponseMP mpResponse = MessagePackSerializer.Deserialize<MapResponseMP>(new ArraySegment<byte>(data, 0, length), CompositeResolver.Instance);
						if(mpResponse != null) {
							if(GameState.ParseMapResponse(mpResponse)) {
								GlobalMapController.getInstance().updateMap();
								this._mapLayersLoaded.Add(layerId);
								GlobalMapController.getInstance().StartCoroutine(this.checkSyncMap(this));
								return;
							}
						}
					}
				}
				else {
					this.Emit<ScDataIntArray>(string.Format("get_layer{0}", layerId), new ScDataIntArray(1).addParam(layerId));
				}
			}
			else if(layerId == 2) {
				this.Emit<MapVersionsMP>("sync_map", GlobalMapController.getInstance().getMapLayer2Request());
			}
		}

		public void syncMap() {
			this.Emit<MapVersionsMP>("sync_map", GlobalMapController.getInstance().getMapRequest());
		}

		/// <summary>
		/// Sends nothing unless the short map is ready and the controller returns a sector request.
		/// </summary>
		public void shortSyncMap() {
			if(GameState.checkShortMapReady()) {
				MapVersionsMP mp = GlobalMapController.getInstance().getSectorMapRequest(false);
				if(null != mp) {
					this.Emit<MapVersionsMP>("sync_map", mp);
				}
			}
		}

		/// <summary>
		/// Entering sends enter_map with param 1, plus a full sync if the short map is ready.
		/// Leaving clears the current sectors before sending leave_map with param 0.
		/// _needEnterLeaveMap only changes when the replies arrive.
		/// </summary>
		public void changeMapMode(int serverId, bool enter) {
			this._updateMapServerId (serverId);
			if(enter) {
				this.Emit<ScDataIntArray> ("enter_map", new ScDataIntArray (0).addParam(1));
				if(GameState.checkShortMapReady()) {
					this.syncMap();
				}
			}
			else {
				GlobalMapController.getInstance().clearCurrentSectors();
				this.Emit<ScDataIntArray> ("leave_map", new ScDataIntArray (0).addParam(0));
			}
		}

		public void updateMapMode(int serverId) {
			this._updateMapServerId (serverId);
		}

		/// <summary>
		/// Subscribes the map events and resends pending wrapper requests. Unlike
		/// willEnterCityMode, it does not call _fsm.ok.
		/// </summary>
		public void willEnterGlobalMapMode() {
			this.On ("enter_map");
			this.On ("get_layer0");
			this.On ("get_layer1");
			this.On ("get_layer2");
			this.On ("sync_map");
			this.On ("leave_map");
			MyConn.sendRequestsAfterReconnect();
			DisconnectController.connect ();
		}

		public void onEnterGlobalMapMode () {
			MyConn.sendRequestsAfterReconnect();
			DisconnectController.connect ();
			synelix.Log.e (string.Format ("onEnterGlobalMapMode()"));
			GameController.NotifySwitchStateControl();
		}

		/// <summary>
		/// Sends leave_map only if the flag says the map was entered.
		/// </summary>
		public void onLeaveGlobalMapMode() {
			if(needChangeMapMode (_mapServerId, false)) {
				changeMapMode (_mapServerId, false);
			}
		}

		/// <summary>
		/// The server id is captured before the emit so that the callback uses the id current at
		/// send time. On success the machine gets logged_in, the map events are subscribed and
		/// layer 0 is loaded if missing. ActionCollection is cleared right after the emit, before
		/// any answer.
		/// </summary>
		public void setLoggedInState() {
			int sid = this._serverId;
			this.Emit<ScDataIntArray>("logged_in", new ScDataIntArray(0), delegate(ScSocket scSocket, ScType scType, string CEName, ScClientEvent scEvent, ScError error) {
				if(error == null) {
					_fsm.logged_in ();
					TrackingHelper.sendWebGLLoadingStatistics(5);
					this.On("sync_map");
					this.On("get_layer0");
					this.On("get_layer1");
					this.On("get_layer2");
					if(!this.hasMapLayer(sid, 0)) {
						this.getMapLayer(sid, 0);
					}
				}
				else {
					_fsm.failed(error.toException());
				}
			});
			ActionCollection.clear ();
		}

		/// <summary>
		/// Starts by forgetting the last good URL. Any missing server id, subject, URL list or
		/// valid index leaves it forgotten. The URL is written to PlayerPrefs only when it differs
		/// from the last stored one, through a timer notification.
		/// </summary>
		public void rememberConnectedUrl() {
			_lastConnectedUrlId = -1;
			_useLastConnectedUrl = false;
			int serverId = this.sessionToken.serverId;
			if(serverId < 1) return;
			string sub = this.sessionToken.Sub;
			if(String.IsNullOrEmpty(sub)) return;
			string[] urls = this.sessionToken.serverUrls;
			if(null == urls) return;
			if(_lastUrlId < 0 || _lastUrlId >= urls.Length) return;
			string url = urls[_lastUrlId];
			if(String.IsNullOrEmpty(url)) return;			
			_lastConnectedUrlId = _lastUrlId;
			_useLastConnectedUrl = true;
			if(url == _lastUsedWsUrl) return;
			this._lastUsedWsUrl = url;
			this.timers.notify(delegate(string some) {
				PlayerPrefs.SetString("last_url", url);
				PlayerPrefs.Save();
				this._debug(string.Format("ws url '{0}' stored to prefs.", url));
			}, "rememberConnectedUrl");
		}

		/// <summary>
		/// A missing or empty stored value reports failure. On success the index stays -1, so
		/// _onResolveUrl searches the current list for the stored URL.
		/// </summary>
		public void restoreConnectedUrl() {
			this._lastConnectedUrlId = -1;
			this._useLastConnectedUrl = false;
			this._lastUsedWsUrl = null;
			if(!PlayerPrefs.HasKey("last_url")) {
				this._fsm.failed(new Exception("player prefs has no stored last_url value"));
				return;				
			}
			this._lastUsedWsUrl = PlayerPrefs.GetString("last_url");
			if(String.IsNullOrEmpty(this._lastUsedWsUrl)) {
				this._fsm.failed(new Exception("last_url value is empty"));
				return;				
			}
			this._useLastConnectedUrl = true;
			this._fsm.ok();
			
		}

		/// <summary>
		/// Because _onResolveUrl increments _lastUrlId when not reusing, the next try moves past
		/// the last good URL. Example: last good index 2 means index 3 is tried next, wrapping by
		/// list length.
		/// </summary>
		public void doNotUseLastConnectedUrl() {
			if(this._useLastConnectedUrl) {
				this._useLastConnectedUrl = false;
				this._lastUrlId = this._lastConnectedUrlId >= 0 ? this._lastConnectedUrlId : 0;
				this._debug("will not use last good connected url");
			}
		}

		public SessionToken sessionToken {
			get {
				return this._st != null ? this._st : SessionToken.Empty();
			}
		}

		/// <summary>
		/// The merge is tried only if parsing succeeds. On success the machine gets tryAcceptToken
		/// and the current token is returned, otherwise failed is raised and an empty token comes
		/// back.
		/// </summary>
		public SessionToken SetAuthToken(string sToken, ITimeStamp ts) {
			bool onError = false;
			if(this.ParseAuthToken (sToken, ts) && this.sessionToken.merge(this.jAuthToken, ts)) {
				onError = true;
				this._fsm.tryAcceptToken();
			}
			else {
				this._fsm.failed(new System.Exception("SetAuthToken"));
			}
			return onError ? this.sessionToken : SessionToken.Empty();
		}

		/// <summary>
		/// Creates the singleton on the first call. The private constructor then starts the state
		/// machine.
		/// </summary>
		public static MyConn instance() {
			if(_instance == null) {
				_instance = new MyConn();
			}
			return _instance;
		}

		/// <summary>
		/// When the base subscription changes, the whole active event list is sent on "state", and
		/// the result of that emit is returned. Off does the same.
		/// </summary>
		protected override bool On(string Event) {
			if(base.On(Event)) {
				return this.Emit<ScDataStringArray> ("state", new ScDataStringArray (1).setParams (scEmitter.ActiveList (ScType.Event)));
			}
			return false;
		}

		protected override bool Off(string Event) {
			if(base.Off(Event)) {
				return this.Emit<ScDataStringArray> ("state", new ScDataStringArray(1).setParams(scEmitter.ActiveList(ScType.Event)));
			}
			return false;
		}

		private void _debug(string text) {
			UnityEngine.Debug.LogWarning(text);
		}
		/// <summary>
		/// Every timer that ends in this callback raises timeout, whatever its name.
		/// </summary>
		private void _onTimeout(string name) {
			this._fsm.timeout();
		}

		/// <summary>
		/// A nonzero code or an unparsable token raises failed. Otherwise a successful merge resets
		/// the failure count and sets the language and market, and tryAcceptToken follows whether
		/// or not the merge succeeded.
		/// </summary>
		private void _onLogin(int code, string sToken) {
			Debug.Log(string.Format ("err: {0} data: {1}", code, sToken));
			if(code != 0) {
				this._fsm.failed (new System.Exception("ExternalInterface"));
			}
			else if(!ParseAuthToken(sToken, ts0)) {
				this._fsm.failed (new System.Exception("ParseAuthToken"));
			}
			else {
				if(sessionToken.merge (jAuthToken, ts0)) {
					failedAttemptsCount = 0;
				    string currentLanguage = sessionToken.Language.ToString();

				    Localization.language = currentLanguage;
				    LocalizationExt.language = currentLanguage;

                    PaymentHelper.InitMarket(PaymentHelper.marketType);
                }
				this._fsm.tryAcceptToken ();
			}
		}
		
		/// <summary>
		/// Errored also stops the ws connection before reporting disconnected. On Authenticated, a
		/// Login token only switches the time source, while a PlayMode token selects the server,
		/// which starts time sync, and raises authenticated.
		/// </summary>
		private void _onChangeConnectedState(ScState currentState, ScState previousState) {
			switch(currentState) {
				case ScState.Disconnected:
					DisconnectController.disconnect ();
					Debug.Log ("MainSc is disconnected now");
					this._fsm.disconnected();
					break;
				case ScState.Errored:
					DisconnectController.disconnect ();
					Debug.Log ("Unknown error in ws! Try to disconnect!");
					this.ws.StopConnection();
					this._fsm.disconnected();
					break;
				case ScState.Connected:
					Debug.Log ("MainSc is connected now");
					this._fsm.connected();
					break;
				case ScState.Authenticated:
					Debug.Log ("MainSc is connected and Authenticated now");
					if(sessionToken.TokenType == SessionTokenType.Login) {
						this.ts = ServerTime.get(sessionToken.serverId);
					}
					else if(sessionToken.TokenType == SessionTokenType.PlayMode) {
						this.serverId = sessionToken.serverId;
						this._fsm.authenticated ();
					}
					// The active events and the token's ClientListeners are compared both ways.
					// Example: active [a, b] and token [a] differ on b, so the full list is sent
					// on "state".
					bool needRefresh = true;
					string[] coscLsnrs = scEmitter.ActiveList(ScType.Event), tokenLsnrs = sessionToken.ClientListeners;
					foreach(string lsnr in coscLsnrs) {
						if(Array.IndexOf(tokenLsnrs, lsnr) < 0) {
							needRefresh = false;
							break;
						}
					}
					if(needRefresh) {
						foreach(string lsnr in tokenLsnrs) {
							if(Array.IndexOf(coscLsnrs, lsnr) < 0) {
								needRefresh = false;
								break;
							}
						}
					}
					if(!needRefresh) {
						this.Emit<ScDataStringArray> ("state", new ScDataStringArray (1).setParams (scEmitter.ActiveList (ScType.Event)));
					}
					// Pending wrapper requests are resent after every authentication, which only
					// succeeds if isConnected also holds.
					MyConn.sendRequestsAfterReconnect();
					break;
				case ScState.NotAuthenticated:
					Debug.Log ("MainSc is connected but not Authenticated now");
					this._fsm.notauthenticated();
					break;
			}
		}			
		
		private void _onChangeOnline(bool isOnline) {
			if(!isOnline) {
				// Going offline forgets map entry, so the next map entry sends enter_map again.
				_needEnterLeaveMap = 0;
			}
		}		
		
		/// <summary>
		/// With no URL list the callback gets null. When the failure count reaches 9, 19, 29 and so
		/// on, the remembered URL is dropped. A stored URL without a known index is looked up, and
		/// it is dropped if absent. Example: three URLs and _lastUrlId 2 without reuse gives index
		/// 3 % 3 = 0.
		/// </summary>
		private void _onResolveUrl(GetUrlCb cb) {
			string wsUrl = null;
			string[] urls = this.sessionToken.serverUrls;
			if(null != urls) {
				if(failedAttemptsCount % 10 == 9 && this._useLastConnectedUrl) {
					this._useLastConnectedUrl = false;
				}
				if(_useLastConnectedUrl && !string.IsNullOrEmpty(_lastUsedWsUrl) && this._lastConnectedUrlId < 0) {
					this._useLastConnectedUrl = false;
					for(int i = 0; i != urls.Length; i++) {
						if(urls[i] == _lastUsedWsUrl) {
							this._lastConnectedUrlId = i;
							this._lastUrlId = i;
							this._useLastConnectedUrl = true;
							break;
						}
					}
				}
				if(_useLastConnectedUrl) {
					this._lastUrlId = this._lastConnectedUrlId;
				}
				else {
					this._lastUrlId++;
				}
				this._lastUrlId = this._lastUrlId % urls.Length;
				wsUrl = urls[this._lastUrlId];
			}
			this._debug(string.Format("will try ws url: '{0}'", wsUrl));
			cb(wsUrl);
		}

		/// <summary>
		/// Handles server replies for layers 0 and 1. Success marks the layer and raises
		/// on_sync_map, failure raises failed, and other event names are ignored.
		/// </summary>
		private void _onMapResponseMP(ScType scType, string CEName, MapResponseMP mpResponse, ScSocket scSocket) {
			if(CEName == "get_layer0") {
				this._updateMapServerId(serverId);
				if(GameState.ParseMapResponse(mpResponse)) {
					GlobalMapController.getInstance().updateMap();
					this._mapLayersLoaded.Add(0);
					this._fsm.on_sync_map();
					return;
				}
				_fsm.failed(new System.Exception("get_layer0"));
			}
			else if(CEName == "get_layer1") {
				this._updateMapServerId(serverId);
				if(GameState.ParseMapResponse(mpResponse)) {
					GlobalMapController.getInstance().updateMap();
					this._mapLayersLoaded.Add(1);
					this._fsm.on_sync_map();
					return;
				}
				_fsm.failed(new System.Exception("get_layer1"));
			}
		}

		/// <summary>
		/// Layer 2 is marked once, when the short layer-2 check passes, and that also sets
		/// GlobalMapReady. An exception is logged and swallowed, so it raises no state-machine
		/// event.
		/// </summary>
		private void _onMapCollections(ScType scType, string CEName, MapCollections mpResponse, ScSocket scSocket) {
			try {
				if(CEName == "sync_map" || CEName == "get_layer2") {
					this._updateMapServerId(serverId);
					if(GameState.ParseMapCollections(mpResponse)) {
						GlobalMapController.getInstance().updateMap();
						if(!this._mapLayersLoaded.Contains(2) && GameState.checkShortLayer2Ready()) {
		 					this._mapLayersLoaded.Add(2);
							GameState.GlobalMapReady = true;
						}
						this._fsm.on_sync_map();
		 				return;
					}
					_fsm.failed (new System.Exception("sync_map"));
		 		}
		 	}
			catch(Exception e) {
				synelix.Log.e("exception",  "_onMapCollections", e);
			}
		}

		/// <summary>
		/// Pushed changes redraw the map only if they parse and the controller exists.
		/// </summary>
		private void _onMapChanges(ScType scType, string CEName, MapChange data, ScSocket scSocket) {
			if(GameState.ParseMapChange(data) && GlobalMapController.getInstance() != null) {
				GlobalMapController.getInstance().updateMap ();
			}
		}

		/// <summary>
		/// Records the server as loaded, stops listening for get_static, and passes the server id
		/// to got_static.
		/// </summary>
		private void _onStaticData(ScType scType, string CEName, StaticDataVersions data, ScSocket scSocket) {
			if (CEName == "get_static") {
				if(GameStateStatic.Parse(data)) {
		 			_sidStaicLoaded.Add(serverId);
		 			this.Off("get_static");
					this._fsm.got_static(serverId);
				}
				else {
					_fsm.failed(new System.Exception("ParseStatic"));
				}
			}
		}

		private void _onDynamicData(ScType scType, string CEName, DynamicData data, ScSocket scSocket) {
			if(data.ByteBuffer == null) {
				Debug.LogWarning(string.Format("{0}, {1}, DynamicData: {2}", scType, CEName, data.ByteBuffer != null ? "has data" : "no data"));
			}
			// The parse result is taken now, but ok or failed reaches the machine through a timer
			// notification. Pending wrapper requests are resent before ok.
			if (CEName == "get_login_data") {
				bool res = GameState.ParseLoginDynamicData(data);
				timers.notify(delegate(string some) {
					if(res) {
						MyConn.sendRequestsAfterReconnect();
						_fsm.ok();
					}
					else {
						_fsm.failed(new System.Exception("ParseLoginData"));
					}
				}, CEName);
			} else if (CEName == "enter_map") {
				// Succeeds only when the data parses and the flag is still 0. A second enter_map
				// reply while already entered raises failed.
				if(GameState.DynamicData(data)) {
					this._updateMapServerId(serverId);
					if(_needEnterLeaveMap == 0) {
						_needEnterLeaveMap = 1;
						this._fsm.on_sync_map();
						return;
					}
				}
				_fsm.failed(new System.Exception("enter_map"));
			} else if (CEName == "get_data_source" || CEName == "getter" || CEName == "get_messages" || "push_data" == CEName || "get_messages" == CEName) {
				if(!GameState.DynamicData(data)) {
					logError("MyConn error1"); logError(new Exception(CEName)); 
				}
			}
		}		

		private void _onScData(ScType scType, string CEName, ScData data, ScSocket scSocket) {
			Debug.Log(string.Format("{0}, {1}, {2}", scType, CEName, data));
			// Mirrors enter_map: success only when the flag is 1, which is then cleared.
			if (CEName == "leave_map") {
				this._updateMapServerId(serverId);
				if(_needEnterLeaveMap == 1) {
					_needEnterLeaveMap = 0;
					this._fsm.on_sync_map();
					return;
				}
				_fsm.failed(new System.Exception("leave_map"));
			}
		}

		private void _onScDataIntArray(ScType scType, string CEName, ScDataIntArray data, ScSocket scSocket) {
			Debug.Log(string.Format("{0}, {1}, {2}", scType, CEName, data));
			// Params 0, 1 and 2 are the global, server and local ids. They are applied inside a
			// timer notification, and setting serverId there also restarts time sync and checks
			// the map server.
			if (CEName == "get_login") {
				timers.notify(delegate(string some) {
					this.globalId = data.param[0];
					this.serverId = data.param[1];
					this.localId = data.param[2];
					if (!_sidUserLogined.ContainsKey(_serverId)) {
						_sidUserLogined.Add(_serverId, true);
					} else {
						_sidUserLogined[_serverId] = true;
					}
					this._fsm.got_login();
				}, CEName);
			} else if (CEName == "get_login_data") {
				// An array with id 1 carries the number of login structures. An array with id 0
				// and first param 0 signals the end, after which loading is finished and reported.
				// Other values are ignored.
				if(data.id == 1 && data.param.Count > 0) {
					GameState.SetLoginStructuresCount(data.param[0]);
				}
				else if (data.id == 0 && data.param.Count > 0) {
					if(data.param[0] == 0) {
						bool res = GameState.FinishLoadLoginData (serverId);
						timers.notify(delegate(string some) {
							if (res) {
								MyConn.sendRequestsAfterReconnect();
								this._fsm.got_user();
							} else {
								_fsm.failed(new System.Exception("can't FinishLoadLoginData"));
							}
						}, CEName);
					}
				}
			}
		}		

		private void _onScDataDoubleArray(ScType scType, string CEName, ScDataDoubleArray data, ScSocket scSocket) {
			if(CEName == "get_time") {
				_syncTimeParser(data);
			}
		}

		private void _onScDataStringArray(ScType scType, string CEName, ScDataStringArray data, ScSocket scSocket) {
			Debug.Log(string.Format("{0}, {1}, {2}", scType, CEName, data));
		}

		private void _onScDataByteArray(ScType scType, string CEName, ScDataByteArray data, ScSocket scSocket) {
			Debug.Log(string.Format("{0}, {1}, {2}", scType, CEName, data));
		}

		/// <summary>
		/// For wrapper and push_data, a JSON object holds an array "m". Entries with ans and
		/// getter_id go to WrapperHelper, or to ActionHelper when they also have rk and event_id.
		/// Otherwise the second character '#' marks a tagged string, for example "e#12#3", which
		/// splits into three parts and gives event 12 status 3, while "m#" and "n#" pass on the
		/// text after the prefix.
		/// </summary>
		private void _onString(ScType scType, string CEName, string ans, ScSocket scSocket) {
			Debug.Log(string.Format("{0}, {1}, \"{2}\"", scType, CEName, ans));
			if("wrapper" == CEName || "push_data" == CEName) {
				if(ans.Substring(0,1) == "{") {
					com.synelix.json.JSONObject root = com.synelix.json.JSONObject.FromString(ans);
					if(root.has("m")) {
						com.synelix.json.JSONArray m = root.getJSONArray("m");
						for(int i = 0; i < m.length(); i++) {
							com.synelix.json.JSONObject o = m.getObject(i);
							if(o.has("ans") && o.has("getter_id")) {
								int code = o.getInt("ans");
								if(o.has("rk") && o.has("event_id")) {
									// Event response преобразуем к виду actionsinfo
									if (code == 1) {
										ActionHelper.processActionsJsoResponse(o.getInt("getter_id"), o, o.getInt("rk"));
									}
								}
								else {
									WrapperHelper.processWrapperJsoResponse(o.getInt("getter_id"), code, o);
								}
							}
						}
					}
				}
				else if (ans[1] == '#') {
					if(ans[0] == 'e') {
						string[] parts = ans.Split(new char[]{'#'});
						if(parts.Length == 3) {
							ActionHelper.processEventStatusChanged(int.Parse(parts[1]), (ServerEventStatus) int.Parse(parts[2]));
						}
					}
					else if(ans[0] == 'm') {
						string strm = ans.Substring(2);
						ServerNotification.raiseNotificationMessage(strm);
					}
					else if(ans[0] == 'n') {
						string strm = ans.Substring(2);
						ServerNotification.raiseEMessage(strm);
					}
				}
			}
		}

		/// <summary>
		/// TRY_LATER on get_login raises try_later. Any other non-null error raises failed, and a
		/// null error is ignored.
		/// </summary>
		private void _onScError(ScType scType, string CEName, ScError data, ScSocket scSocket) {
			if("get_login" == CEName && data != null && "TRY_LATER" == data.message) {
				_fsm.try_later();
			}
			else if (data != null) {
				_fsm.failed(data.toException ());
			}
		}

		private void _onRatingResponse(ScType scType, string CEName, RatingResponse data, ScSocket scSocket) {
			if(CEName == "get_rating") {
				GameState.rating.Value = data;
			}
		}

		/// <summary>
		/// Does nothing once the server has five or more attempts. Otherwise it clears a stale
		/// in-progress id, starts the five-second interval and subscribes get_time.
		/// </summary>
		private void _syncTimeStart(int serverId) {
			this._sidTimeSync.Clear();
			ServerTimeSync sts = ServerTime.get (serverId);
			if (sts.attempts < 5) {
				if(sts.inProgressRequestId > 0) {
					sts.inProgressRequestId = -1;
				}
				timers.setInterval (delegate() {
					this._syncTimeTimer();
				}, 5000, SyncTimeTimerName);
				this.On ("get_time");
			}
		}

		/// <summary>
		/// Ids below 1 are ignored. The serverId setter passes false when switching between
		/// positive servers, because _syncTimeStart calls setInterval with the same timer name
		/// right after.
		/// </summary>
		private void _syncTimeStop(int serverId, bool doStopTimer = true) {
			if(serverId < 1) return;
			ServerTimeSync sts = ServerTime.get (serverId);
			if(sts.inProgressRequestId > 0) {
				sts.inProgressRequestId = -1;
			}
			if(doStopTimer) {
				this._sidTimeSync.Clear();
				timers.stopTimer (SyncTimeTimerName);
				Off ("get_time");
			}
		}
		
		/// <summary>
		/// Sends one request at a time: it skips while a request is in progress and stops after
		/// five attempts. The send time is in seconds, so 12345 ms gives 12.345.
		/// </summary>
		private void _syncTimeTimer() {
			if(this._serverId < 1) {
				return;
			}
			ServerTimeSync sts = ServerTime.get (_serverId);
			if(sts.inProgressRequestId > 0) {
				return;
			}
			if(sts.attempts >= 5) {
				timers.stopTimer(SyncTimeTimerName);
				Off ("get_time");
				return;
			}
			sts.inProgressRequestId = ++_syncTimeRequestId;
			this._sidTimeSync.Add (sts.inProgressRequestId, sts);
			sts.lastSentTime = 1e-3 * _sw.ElapsedMilliseconds;
			this.Emit<ScDataDoubleArray> ("get_time", new ScDataDoubleArray(sts.inProgressRequestId).addParam(sts.lastSentTime));
		}
		
		/// <summary>
		/// Unknown ids are ignored, including replies whose entries were cleared by a server
		/// switch. A reply with exactly two values goes to onGetTime, and any other shape stops
		/// syncing.
		/// </summary>
		private void _syncTimeParser(ScDataDoubleArray response) {
			if (!_sidTimeSync.ContainsKey(response.id)) {
				return;
			}
			ServerTimeSync sts = _sidTimeSync[response.id];
			_sidTimeSync.Remove (response.id);
			if (response.param.Count == 2) {
				sts.onGetTime(_sw.ElapsedMilliseconds, response.id, response.param[0], response.param[1]);
				UnityEngine.Debug.Log(string.Format("GameState.currentServerTime - ServerTime.UtcNow = {0}", GameState.currentServerTime - ServerTime.UtcNow));
			}
			else {
				timers.stopTimer(SyncTimeTimerName);
				Off("get_time");
			}
		}

		/// <summary>
		/// A server change removes only layer 2 and resets the readiness flags. Layers 0 and 1 stay
		/// marked.
		/// </summary>
		private void _updateMapServerId(int serverId) {
			if(serverId != _mapServerId) {
				_mapServerId = serverId;
				this._mapLayersLoaded.Remove (2);
				GameState.l2Ready = 0;
				GameState.GlobalMapReady = false;
			}
		}
	}
}
