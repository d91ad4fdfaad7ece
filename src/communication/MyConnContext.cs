using System;

namespace dalbelix.communication
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("smc", " v. 6.6.1")]
	public sealed class MyConnContext : statemap.FSMContext
	{
		[NonSerialized]
		private MyConn _owner;

		public MyConnContext(MyConn owner) : base(MyConnMap.RestoreLastConnectedUrl)
		{
			_owner = owner;
		}

		public MyConnState State
		{
			get
			{
				if (state_ == null)
				{
					throw new statemap.StateUndefinedException(null);
				}
				return (MyConnState) state_;
			}
			set
			{
				SetState(value);
			}
		}

		public MyConn Owner
		{
			get { return _owner; }
			set { _owner = value; }
		}

		public override void EnterStartState()
		{
			State.Entry(this);
		}

		public void authenticated()
		{
			transition_ = "authenticated";
			State.authenticated(this);
			transition_ = string.Empty;
		}

		public void connected()
		{
			transition_ = "connected";
			State.connected(this);
			transition_ = string.Empty;
		}

		public void disconnected()
		{
			transition_ = "disconnected";
			State.disconnected(this);
			transition_ = string.Empty;
		}

		public void enterCity()
		{
			transition_ = "enterCity";
			State.enterCity(this);
			transition_ = string.Empty;
		}

		public void enterGlobalMap()
		{
			transition_ = "enterGlobalMap";
			State.enterGlobalMap(this);
			transition_ = string.Empty;
		}

		public void enterLoadScreen()
		{
			transition_ = "enterLoadScreen";
			State.enterLoadScreen(this);
			transition_ = string.Empty;
		}

		public void failed()
		{
			transition_ = "failed";
			State.failed(this);
			transition_ = string.Empty;
		}

		public void failed(Exception err)
		{
			transition_ = "failed";
			State.failed(this, err);
			transition_ = string.Empty;
		}

		public void got_login()
		{
			transition_ = "got_login";
			State.got_login(this);
			transition_ = string.Empty;
		}

		public void got_static(int serverId)
		{
			transition_ = "got_static";
			State.got_static(this, serverId);
			transition_ = string.Empty;
		}

		public void got_user()
		{
			transition_ = "got_user";
			State.got_user(this);
			transition_ = string.Empty;
		}

		public void logged_in()
		{
			transition_ = "logged_in";
			State.logged_in(this);
			transition_ = string.Empty;
		}

		public void notauthenticated()
		{
			transition_ = "notauthenticated";
			State.notauthenticated(this);
			transition_ = string.Empty;
		}

		public void ok()
		{
			transition_ = "ok";
			State.ok(this);
			transition_ = string.Empty;
		}

		public void on_sync_map()
		{
			transition_ = "on_sync_map";
			State.on_sync_map(this);
			transition_ = string.Empty;
		}

		public void timeout()
		{
			transition_ = "timeout";
			State.timeout(this);
			transition_ = string.Empty;
		}

		public void tryAcceptToken()
		{
			transition_ = "tryAcceptToken";
			State.tryAcceptToken(this);
			transition_ = string.Empty;
		}

		public void try_later()
		{
			transition_ = "try_later";
			State.try_later(this);
			transition_ = string.Empty;
		}

		[System.CodeDom.Compiler.GeneratedCodeAttribute("smc", " v. 6.6.1")]
		public abstract class MyConnState : statemap.State
		{
			internal MyConnState(string name, int id) : base(name, id)
			{
			}

			protected internal virtual void Entry(MyConnContext context) { }
			protected internal virtual void Exit(MyConnContext context) { }

			protected internal virtual void authenticated(MyConnContext context) { Default(context); }
			protected internal virtual void connected(MyConnContext context) { Default(context); }
			protected internal virtual void disconnected(MyConnContext context) { Default(context); }
			protected internal virtual void enterCity(MyConnContext context) { Default(context); }
			protected internal virtual void enterGlobalMap(MyConnContext context) { Default(context); }
			protected internal virtual void enterLoadScreen(MyConnContext context) { Default(context); }
			protected internal virtual void failed(MyConnContext context) { Default(context); }
			protected internal virtual void failed(MyConnContext context, Exception err) { Default(context); }
			protected internal virtual void got_login(MyConnContext context) { Default(context); }
			protected internal virtual void got_static(MyConnContext context, int serverId) { Default(context); }
			protected internal virtual void got_user(MyConnContext context) { Default(context); }
			protected internal virtual void logged_in(MyConnContext context) { Default(context); }
			protected internal virtual void notauthenticated(MyConnContext context) { Default(context); }
			protected internal virtual void ok(MyConnContext context) { Default(context); }
			protected internal virtual void on_sync_map(MyConnContext context) { Default(context); }
			protected internal virtual void timeout(MyConnContext context) { Default(context); }
			protected internal virtual void tryAcceptToken(MyConnContext context) { Default(context); }
			protected internal virtual void try_later(MyConnContext context) { Default(context); }

			protected internal virtual void Default(MyConnContext context)
			{
				throw new statemap.TransitionUndefinedException("State: " + context.State.Name + ", Transition: " + context.GetTransition());
			}
		}

		[System.CodeDom.Compiler.GeneratedCodeAttribute("smc", " v. 6.6.1")]
		internal abstract class MyConnMap
		{
			protected MyConnMap()
			{
			}

			[NonSerialized]
			internal static readonly MyConnMap_Default.MyConnMap_RestoreLastConnectedUrl RestoreLastConnectedUrl = new MyConnMap_Default.MyConnMap_RestoreLastConnectedUrl("MyConnMap.RestoreLastConnectedUrl", 0);
			[NonSerialized]
			internal static readonly MyConnMap_Default.MyConnMap_TryGetAuthToken TryGetAuthToken = new MyConnMap_Default.MyConnMap_TryGetAuthToken("MyConnMap.TryGetAuthToken", 1);
			[NonSerialized]
			internal static readonly MyConnMap_Default.MyConnMap_TryConnect TryConnect = new MyConnMap_Default.MyConnMap_TryConnect("MyConnMap.TryConnect", 2);
			[NonSerialized]
			internal static readonly MyConnMap_Default.MyConnMap_Authenticating Authenticating = new MyConnMap_Default.MyConnMap_Authenticating("MyConnMap.Authenticating", 3);
			[NonSerialized]
			internal static readonly MyConnMap_Default.MyConnMap_GetStatic GetStatic = new MyConnMap_Default.MyConnMap_GetStatic("MyConnMap.GetStatic", 4);
			[NonSerialized]
			internal static readonly MyConnMap_Default.MyConnMap_TryLogin TryLogin = new MyConnMap_Default.MyConnMap_TryLogin("MyConnMap.TryLogin", 5);
			[NonSerialized]
			internal static readonly MyConnMap_Default.MyConnMap_TryLoadUser TryLoadUser = new MyConnMap_Default.MyConnMap_TryLoadUser("MyConnMap.TryLoadUser", 6);
			[NonSerialized]
			internal static readonly MyConnMap_Default.MyConnMap_EnterLoggedInMode EnterLoggedInMode = new MyConnMap_Default.MyConnMap_EnterLoggedInMode("MyConnMap.EnterLoggedInMode", 7);
			[NonSerialized]
			internal static readonly MyConnMap_Default.MyConnMap_ShowLoadScreen ShowLoadScreen = new MyConnMap_Default.MyConnMap_ShowLoadScreen("MyConnMap.ShowLoadScreen", 8);
			[NonSerialized]
			internal static readonly MyConnMap_Default.MyConnMap_EnterCityMode EnterCityMode = new MyConnMap_Default.MyConnMap_EnterCityMode("MyConnMap.EnterCityMode", 9);
			[NonSerialized]
			internal static readonly MyConnMap_Default.MyConnMap_CityMode CityMode = new MyConnMap_Default.MyConnMap_CityMode("MyConnMap.CityMode", 10);
			[NonSerialized]
			internal static readonly MyConnMap_Default.MyConnMap_EnterGlobalMapMode EnterGlobalMapMode = new MyConnMap_Default.MyConnMap_EnterGlobalMapMode("MyConnMap.EnterGlobalMapMode", 11);
			[NonSerialized]
			internal static readonly MyConnMap_Default.MyConnMap_GlobalMapMode GlobalMapMode = new MyConnMap_Default.MyConnMap_GlobalMapMode("MyConnMap.GlobalMapMode", 12);
			[NonSerialized]
			internal static readonly MyConnMap_Default.MyConnMap_Errored Errored = new MyConnMap_Default.MyConnMap_Errored("MyConnMap.Errored", 13);
			[NonSerialized]
			private static readonly MyConnMap_Default Default = new MyConnMap_Default("MyConnMap.Default", -1);
		}

		[System.CodeDom.Compiler.GeneratedCodeAttribute("smc", " v. 6.6.1")]
		internal class MyConnMap_Default : MyConnState
		{
			internal MyConnMap_Default(string name, int id) : base(name, id)
			{
			}

			protected internal override void timeout(MyConnContext context)
			{
				MyConn owner = context.Owner;
				context.State.Exit(context);
				context.ClearState();
				try
				{
					owner.logWarning("!!!DEFAULT. TimeoutError");
				}
				finally
				{
					context.State = MyConnMap.Errored;
					context.State.Entry(context);
				}
			}

			protected internal override void failed(MyConnContext context, Exception err)
			{
				MyConn owner = context.Owner;
				context.State.Exit(context);
				context.ClearState();
				try
				{
					owner.logWarning(string.Format("!!!DEFAULT. failed. error = {0}", err.ToString()));
				}
				finally
				{
					context.State = MyConnMap.Errored;
					context.State.Entry(context);
				}
			}

			protected internal override void connected(MyConnContext context)
			{
				MyConn owner = context.Owner;
				context.State.Exit(context);
				context.ClearState();
				try
				{
					owner.logWarning("!!!DEFAULT. can't be connected");
				}
				finally
				{
					context.State = MyConnMap.Errored;
					context.State.Entry(context);
				}
			}

			protected internal override void notauthenticated(MyConnContext context)
			{
				MyConn owner = context.Owner;
				context.State.Exit(context);
				context.ClearState();
				try
				{
					owner.logWarning("!!!DEFAULT. token lost");
				}
				finally
				{
					context.State = MyConnMap.Errored;
					context.State.Entry(context);
				}
			}

			protected internal override void try_later(MyConnContext context)
			{
				MyConn owner = context.Owner;
				context.State.Exit(context);
				context.ClearState();
				try
				{
					owner.logWarning("!!!DEFAULT. server is malfunction");
				}
				finally
				{
					context.State = MyConnMap.Errored;
					context.State.Entry(context);
				}
			}

			protected internal override void authenticated(MyConnContext context)
			{
				MyConn owner = context.Owner;
				MyConnState previous = context.State;
				context.ClearState();
				try
				{
					owner.logWarning("!!!DEFAULT. got token");
				}
				finally
				{
					context.State = previous;
				}
			}

			protected internal override void ok(MyConnContext context)
			{
				MyConn owner = context.Owner;
				MyConnState previous = context.State;
				context.ClearState();
				try
				{
					owner.logWarning("!!!DEFAULT. ok");
				}
				finally
				{
					context.State = previous;
				}
			}

			protected internal override void tryAcceptToken(MyConnContext context)
			{
				MyConn owner = context.Owner;
				MyConnState previous = context.State;
				context.ClearState();
				try
				{
					owner.logWarning("!!!DEFAULT. tryAcceptToken");
				}
				finally
				{
					context.State = previous;
				}
			}

			protected internal override void got_static(MyConnContext context, int serverId)
			{
				MyConn owner = context.Owner;
				MyConnState previous = context.State;
				context.ClearState();
				try
				{
					owner.logWarning("!!!DEFAULT. got_static");
				}
				finally
				{
					context.State = previous;
				}
			}

			protected internal override void enterCity(MyConnContext context)
			{
				MyConn owner = context.Owner;
				MyConnState previous = context.State;
				context.ClearState();
				try
				{
					owner.logWarning("!!!DEFAULT. enterCity");
				}
				finally
				{
					context.State = previous;
				}
			}

			protected internal override void enterGlobalMap(MyConnContext context)
			{
				MyConn owner = context.Owner;
				MyConnState previous = context.State;
				context.ClearState();
				try
				{
					owner.logWarning("!!!DEFAULT. enterGlobalMap");
				}
				finally
				{
					context.State = previous;
				}
			}

			protected internal override void enterLoadScreen(MyConnContext context)
			{
				MyConn owner = context.Owner;
				MyConnState previous = context.State;
				context.ClearState();
				try
				{
					owner.logWarning("!!!DEFAULT. enterLoadScreen");
				}
				finally
				{
					context.State = previous;
				}
			}

			protected internal override void on_sync_map(MyConnContext context)
			{
				MyConn owner = context.Owner;
				if (owner.hasMapLayer(owner.serverId, 0) && !owner.hasMapLayer(owner.serverId, 1))
				{
					MyConnState previous = context.State;
					context.ClearState();
					try
					{
						owner.logWarning("!!!DEFAULT. on_sync_map1");
						owner.getMapLayer(owner.serverId, 1);
					}
					finally
					{
						context.State = previous;
					}
				}
				else if (owner.hasMapLayer(owner.serverId, 0) && owner.hasMapLayer(owner.serverId, 1) && !owner.hasMapLayer(owner.serverId, 2))
				{
					MyConnState previous = context.State;
					context.ClearState();
					try
					{
						owner.logWarning("!!!DEFAULT. on_sync_map2");
						owner.getMapLayer(owner.serverId, 2);
					}
					finally
					{
						context.State = previous;
					}
				}
				else
				{
					MyConnState previous = context.State;
					context.ClearState();
					try
					{
						owner.logWarning(string.Format("!!!DEFAULT on_sync_map. State = {0}. Has layers (0:{1}, 1:{2}, 2:{3})",
							owner.State.ToString(),
							owner.hasMapLayer(owner.serverId, 0),
							owner.hasMapLayer(owner.serverId, 1),
							owner.hasMapLayer(owner.serverId, 2)));
					}
					finally
					{
						context.State = previous;
					}
				}
			}

			protected internal override void disconnected(MyConnContext context)
			{
				MyConn owner = context.Owner;
				if (owner.AuthToken != null)
				{
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!DEFAULT. disconnected. will reconnect");
					}
					finally
					{
						context.State = MyConnMap.TryConnect;
						context.State.Entry(context);
					}
				}
				else
				{
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.resetAuthToken();
						owner.logWarning("!!!DEFAULT. disconnected. will get new token");
					}
					finally
					{
						context.State = MyConnMap.TryGetAuthToken;
						context.State.Entry(context);
					}
				}
			}

			[System.CodeDom.Compiler.GeneratedCodeAttribute("smc", " v. 6.6.1")]
			internal class MyConnMap_RestoreLastConnectedUrl : MyConnMap_Default
			{
				internal MyConnMap_RestoreLastConnectedUrl(string name, int id) : base(name, id)
				{
				}

				protected internal override void Entry(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!RestoreLastConnectedUrl. Entry");
					owner.restoreConnectedUrl();
					owner.failedAttemptsCount = 0;
				}

				protected internal override void Exit(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!RestoreLastConnectedUrl. Exit");
					owner.timers.stopTimer("token");
				}

				protected internal override void failed(MyConnContext context, Exception err)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning(string.Format("!!!RestoreLastConnectedUrl. failed. Error = {0}", err));
					}
					finally
					{
						context.State = MyConnMap.TryGetAuthToken;
						context.State.Entry(context);
					}
				}

				protected internal override void ok(MyConnContext context)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!RestoreLastConnectedUrl. ok");
					}
					finally
					{
						context.State = MyConnMap.TryGetAuthToken;
						context.State.Entry(context);
					}
				}
			}

			[System.CodeDom.Compiler.GeneratedCodeAttribute("smc", " v. 6.6.1")]
			internal class MyConnMap_TryGetAuthToken : MyConnMap_Default
			{
				internal MyConnMap_TryGetAuthToken(string name, int id) : base(name, id)
				{
				}

				protected internal override void Entry(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!TryGetAuthToken. Entry");
					owner.timers.setTimeout(owner.calcTimeout(owner.failedAttemptsCount++, owner.WaitBeforeGetToken, 500), "token", null);
					owner.getAuthToken();
				}

				protected internal override void Exit(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!TryGetAuthToken. Exit");
					owner.timers.stopTimer("token");
				}

				protected internal override void failed(MyConnContext context)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!TryGetAuthToken. failed");
						owner.timers.stopTimer("token");
						owner.resetAuthToken();
					}
					finally
					{
						context.State = MyConnMap.TryGetAuthToken;
						context.State.Entry(context);
					}
				}

				protected internal override void timeout(MyConnContext context)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!TryGetAuthToken. timeout");
						owner.timers.stopTimer("token");
						owner.resetAuthToken();
					}
					finally
					{
						context.State = MyConnMap.TryGetAuthToken;
						context.State.Entry(context);
					}
				}

				protected internal override void tryAcceptToken(MyConnContext context)
				{
					MyConn owner = context.Owner;
					if (owner.AuthToken != null)
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.logWarning("!!!TryGetAuthToken. tryAcceptToken 1");
							owner.failedAttemptsCount = 0;
						}
						finally
						{
							context.State = MyConnMap.TryConnect;
							context.State.Entry(context);
						}
					}
					else
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.logWarning("!!!TryGetAuthToken. tryAcceptToken 2");
							owner.timers.stopTimer("token");
							owner.resetAuthToken();
						}
						finally
						{
							context.State = MyConnMap.TryGetAuthToken;
							context.State.Entry(context);
						}
					}
				}
			}

			[System.CodeDom.Compiler.GeneratedCodeAttribute("smc", " v. 6.6.1")]
			internal class MyConnMap_TryConnect : MyConnMap_Default
			{
				internal MyConnMap_TryConnect(string name, int id) : base(name, id)
				{
				}

				protected internal override void Entry(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!TryConnect. Entry");
					owner.timers.setTimeout(owner.calcTimeout(owner.failedAttemptsCount++, owner.WaitBeforeConnect, 500), "connect", null);
					owner.StartConnection();
				}

				protected internal override void Exit(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!TryConnect. Exit");
					owner.timers.stopTimer("connect");
				}

				protected internal override void connected(MyConnContext context)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!TryConnect. connected");
						owner.failedAttemptsCount = 0;
						owner.rememberConnectedUrl();
					}
					finally
					{
						context.State = MyConnMap.Authenticating;
						context.State.Entry(context);
					}
				}

				protected internal override void timeout(MyConnContext context)
				{
					MyConn owner = context.Owner;
					if (owner.AuthToken != null)
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.logWarning("!!!TryConnect. timeout. will reconnect");
							owner.timers.stopTimer("connect");
						}
						finally
						{
							context.State = MyConnMap.TryConnect;
							context.State.Entry(context);
						}
					}
					else
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.logWarning("!!!TryConnect. timeout. will get new token");
							owner.resetAuthToken();
						}
						finally
						{
							context.State = MyConnMap.TryGetAuthToken;
							context.State.Entry(context);
						}
					}
				}
			}

			[System.CodeDom.Compiler.GeneratedCodeAttribute("smc", " v. 6.6.1")]
			internal class MyConnMap_Authenticating : MyConnMap_Default
			{
				internal MyConnMap_Authenticating(string name, int id) : base(name, id)
				{
				}

				protected internal override void Entry(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!Authenticating. Entry");
					owner.timers.setTimeout(owner.TryAuthenticateTimeout, "auth", null);
				}

				protected internal override void Exit(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!Authenticating. Exit");
					owner.timers.stopTimer("auth");
				}

				protected internal override void authenticated(MyConnContext context)
				{
					MyConn owner = context.Owner;
					if (owner.needGetStatic(owner.serverId))
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.logWarning("!!!Authenticating. authenticated. will sync static");
							owner.failedAttemptsCount = 0;
							owner.startSyncStatic();
						}
						finally
						{
							context.State = MyConnMap.GetStatic;
							context.State.Entry(context);
						}
					}
					else
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.logWarning("!!!Authenticating. authenticated. will try login");
							owner.failedAttemptsCount = 0;
							owner.startTryLogin(1);
						}
						finally
						{
							context.State = MyConnMap.TryLogin;
							context.State.Entry(context);
						}
					}
				}

				protected internal override void disconnected(MyConnContext context)
				{
					MyConn owner = context.Owner;
					if (owner.AuthToken != null)
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.logWarning("!!!Authenticating. disconnected 1");
						}
						finally
						{
							context.State = MyConnMap.TryConnect;
							context.State.Entry(context);
						}
					}
					else
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.resetAuthToken();
							owner.logWarning("!!!Authenticating. disconnected 2");
						}
						finally
						{
							context.State = MyConnMap.TryGetAuthToken;
							context.State.Entry(context);
						}
					}
				}

				protected internal override void notauthenticated(MyConnContext context)
				{
					MyConn owner = context.Owner;
					MyConnState previous = context.State;
					context.ClearState();
					try
					{
						owner.logWarning("!!!Authenticating. notauthenticated");
						owner.resetAuthToken();
						owner.timers.stopTimer("connect");
						owner.Disconnect();
					}
					finally
					{
						context.State = previous;
					}
				}

				protected internal override void timeout(MyConnContext context)
				{
					MyConn owner = context.Owner;
					MyConnState previous = context.State;
					context.ClearState();
					try
					{
						owner.logWarning("!!!Authenticating. timeout");
						owner.Disconnect();
					}
					finally
					{
						context.State = previous;
					}
				}
			}

			[System.CodeDom.Compiler.GeneratedCodeAttribute("smc", " v. 6.6.1")]
			internal class MyConnMap_GetStatic : MyConnMap_Default
			{
				internal MyConnMap_GetStatic(string name, int id) : base(name, id)
				{
				}

				protected internal override void Entry(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!GetStatic. Entry");
					owner.timers.setTimeout(owner.GetStaticTimeout, "get_static", null);
				}

				protected internal override void Exit(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!GetStatic. Exit");
					owner.timers.stopTimer("get_static");
				}

				protected internal override void got_static(MyConnContext context, int serverId)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!GetStatic. got_static");
						owner.startTryLogin(1);
					}
					finally
					{
						context.State = MyConnMap.TryLogin;
						context.State.Entry(context);
					}
				}

				protected internal override void timeout(MyConnContext context)
				{
					MyConn owner = context.Owner;
					if (owner.needGetStatic(owner.serverId))
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.timers.stopTimer("get_static");
							owner.logWarning("!!!GetStatic. timeout");
							owner.startSyncStatic();
						}
						finally
						{
							context.State = MyConnMap.GetStatic;
							context.State.Entry(context);
						}
					}
					else
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.logWarning("!!!GetStatic. timeout. static already taked.");
							owner.startTryLogin(1);
						}
						finally
						{
							context.State = MyConnMap.TryLogin;
							context.State.Entry(context);
						}
					}
				}
			}

			[System.CodeDom.Compiler.GeneratedCodeAttribute("smc", " v. 6.6.1")]
			internal class MyConnMap_TryLogin : MyConnMap_Default
			{
				internal MyConnMap_TryLogin(string name, int id) : base(name, id)
				{
				}

				protected internal override void Entry(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!TryLogin. Entry");
					owner.timers.setTimeout(owner.TryLoginTimeout, "get_login", null);
				}

				protected internal override void Exit(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!TryLogin. Exit");
					owner.timers.stopTimer("get_login");
				}

				protected internal override void got_login(MyConnContext context)
				{
					MyConn owner = context.Owner;
					if (owner.needLoadUser())
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.logWarning("!!!TryLogin. got_login1");
						}
						finally
						{
							context.State = MyConnMap.TryLoadUser;
							context.State.Entry(context);
						}
					}
					else
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.logWarning("!!!TryLogin. got_login2");
						}
						finally
						{
							context.State = MyConnMap.EnterLoggedInMode;
							context.State.Entry(context);
						}
					}
				}

				protected internal override void timeout(MyConnContext context)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!TryLogin. timeout");
						owner.timers.stopTimer("retry");
						owner.startTryLogin(-1);
					}
					finally
					{
						context.State = MyConnMap.TryLogin;
						context.State.Entry(context);
					}
				}

				protected internal override void try_later(MyConnContext context)
				{
					MyConn owner = context.Owner;
					if (owner.loginAttemt < 5)
					{
						MyConnState previous = context.State;
						context.ClearState();
						try
						{
							owner.logWarning("!!!TryLogin. try_later1");
							owner.timers.stopTimer("get_login");
							owner.timers.setTimeout(owner.loginAttemt++ * 1000, "retry", null);
						}
						finally
						{
							context.State = previous;
						}
					}
					else
					{
						MyConnState previous = context.State;
						context.ClearState();
						try
						{
							owner.logWarning("!!!TryLogin. try_later2");
							owner.Disconnect();
						}
						finally
						{
							context.State = previous;
						}
					}
				}
			}

			[System.CodeDom.Compiler.GeneratedCodeAttribute("smc", " v. 6.6.1")]
			internal class MyConnMap_TryLoadUser : MyConnMap_Default
			{
				internal MyConnMap_TryLoadUser(string name, int id) : base(name, id)
				{
				}

				protected internal override void Entry(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!TryLoadUser. Entry");
					owner.timers.setTimeout(owner.TryLoadUserTimeout, "get_login_data", null);
					owner.startLoadUser();
				}

				protected internal override void Exit(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!TryLoadUser. Exit");
					owner.timers.stopTimer("get_login_data");
				}

				protected internal override void got_user(MyConnContext context)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!TryLoadUser. got_user");
					}
					finally
					{
						context.State = MyConnMap.EnterLoggedInMode;
						context.State.Entry(context);
					}
				}

				protected internal override void ok(MyConnContext context)
				{
					MyConn owner = context.Owner;
					MyConnState previous = context.State;
					context.ClearState();
					try
					{
						owner.logWarning("!!!TryLoadUser. ok");
						owner.timers.setTimeout(owner.TryLoadUserTimeout, "get_login_data", null);
					}
					finally
					{
						context.State = previous;
					}
				}

				protected internal override void timeout(MyConnContext context)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!TryLoadUser. timeout");
						owner.timers.stopTimer("get_login_data");
					}
					finally
					{
						context.State = MyConnMap.TryLoadUser;
						context.State.Entry(context);
					}
				}
			}

			[System.CodeDom.Compiler.GeneratedCodeAttribute("smc", " v. 6.6.1")]
			internal class MyConnMap_EnterLoggedInMode : MyConnMap_Default
			{
				internal MyConnMap_EnterLoggedInMode(string name, int id) : base(name, id)
				{
				}

				protected internal override void Entry(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.setLoggedInState();
					owner.logWarning("!!!EnterLoggedInMode. Entry");
				}

				protected internal override void Exit(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!EnterLoggedInMode. Exit");
				}

				protected internal override void logged_in(MyConnContext context)
				{
					MyConn owner = context.Owner;
					if (owner.needEnterCityMode())
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.logWarning("!!!EnterLoggedInMode. logged_in1");
						}
						finally
						{
							context.State = MyConnMap.EnterCityMode;
							context.State.Entry(context);
						}
					}
					else if (owner.needEnterGlobalMapMode())
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.logWarning("!!!EnterLoggedInMode. logged_in2");
						}
						finally
						{
							context.State = MyConnMap.EnterGlobalMapMode;
							context.State.Entry(context);
						}
					}
					else
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.logWarning("!!!EnterLoggedInMode. logged_in3");
						}
						finally
						{
							context.State = MyConnMap.ShowLoadScreen;
							context.State.Entry(context);
						}
					}
				}
			}

			[System.CodeDom.Compiler.GeneratedCodeAttribute("smc", " v. 6.6.1")]
			internal class MyConnMap_ShowLoadScreen : MyConnMap_Default
			{
				internal MyConnMap_ShowLoadScreen(string name, int id) : base(name, id)
				{
				}

				protected internal override void Entry(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.showHideLoadScreen(true);
					owner.logWarning("!!!ShowLoadScreen. Entry");
				}

				protected internal override void Exit(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!ShowLoadScreen. Exit");
				}

				protected internal override void enterCity(MyConnContext context)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!ShowLoadScreen. enterCity");
					}
					finally
					{
						context.State = MyConnMap.EnterCityMode;
						context.State.Entry(context);
					}
				}

				protected internal override void enterGlobalMap(MyConnContext context)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!ShowLoadScreen. enterGlobalMap");
					}
					finally
					{
						context.State = MyConnMap.EnterGlobalMapMode;
						context.State.Entry(context);
					}
				}

				protected internal override void enterLoadScreen(MyConnContext context)
				{
					MyConn owner = context.Owner;
					MyConnState previous = context.State;
					context.ClearState();
					try
					{
						owner.logWarning("!!!ShowLoadScreen. enterLoadScreen");
					}
					finally
					{
						context.State = previous;
					}
				}
			}

			[System.CodeDom.Compiler.GeneratedCodeAttribute("smc", " v. 6.6.1")]
			internal class MyConnMap_EnterCityMode : MyConnMap_Default
			{
				internal MyConnMap_EnterCityMode(string name, int id) : base(name, id)
				{
				}

				protected internal override void Entry(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!EnterCityMode. Entry");
					owner.willEnterCityMode();
				}

				protected internal override void Exit(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!EnterCityMode. Exit");
				}

				protected internal override void enterCity(MyConnContext context)
				{
					MyConn owner = context.Owner;
					MyConnState previous = context.State;
					context.ClearState();
					try
					{
						owner.logWarning("!!!EnterCityMode. enterCity");
					}
					finally
					{
						context.State = previous;
					}
				}

				protected internal override void enterGlobalMap(MyConnContext context)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!EnterCityMode. enterGlobalMap");
					}
					finally
					{
						context.State = MyConnMap.EnterGlobalMapMode;
						context.State.Entry(context);
					}
				}

				protected internal override void enterLoadScreen(MyConnContext context)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!EnterCityMode. enterLoadScreen");
					}
					finally
					{
						context.State = MyConnMap.ShowLoadScreen;
						context.State.Entry(context);
					}
				}

				protected internal override void ok(MyConnContext context)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!EnterCityMode. ok");
						owner.onEnterCityMode();
					}
					finally
					{
						context.State = MyConnMap.CityMode;
						context.State.Entry(context);
					}
				}
			}

			[System.CodeDom.Compiler.GeneratedCodeAttribute("smc", " v. 6.6.1")]
			internal class MyConnMap_CityMode : MyConnMap_Default
			{
				internal MyConnMap_CityMode(string name, int id) : base(name, id)
				{
				}

				protected internal override void Entry(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!CityMode. Entry");
					owner.showHideLoadScreen(false);
				}

				protected internal override void Exit(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!CityMode. Exit");
				}

				protected internal override void enterCity(MyConnContext context)
				{
					MyConn owner = context.Owner;
					MyConnState previous = context.State;
					context.ClearState();
					try
					{
						owner.logWarning("!!!CityMode. enterCity");
					}
					finally
					{
						context.State = previous;
					}
				}

				protected internal override void enterGlobalMap(MyConnContext context)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!CityMode. enterGlobalMap");
						owner.onLeaveCityMode();
					}
					finally
					{
						context.State = MyConnMap.EnterGlobalMapMode;
						context.State.Entry(context);
					}
				}

				protected internal override void enterLoadScreen(MyConnContext context)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!CityMode. enterLoadScreen");
						owner.onLeaveCityMode();
					}
					finally
					{
						context.State = MyConnMap.ShowLoadScreen;
						context.State.Entry(context);
					}
				}
			}

			[System.CodeDom.Compiler.GeneratedCodeAttribute("smc", " v. 6.6.1")]
			internal class MyConnMap_EnterGlobalMapMode : MyConnMap_Default
			{
				internal MyConnMap_EnterGlobalMapMode(string name, int id) : base(name, id)
				{
				}

				protected internal override void Entry(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!EnterGlobalMapMode. Entry");
					owner.willEnterGlobalMapMode();
					owner.changeMapMode(owner.serverId, true);
				}

				protected internal override void Exit(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!EnterGlobalMapMode. Exit");
				}

				protected internal override void enterCity(MyConnContext context)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!EnterGlobalMapMode. enterCity");
					}
					finally
					{
						context.State = MyConnMap.EnterCityMode;
						context.State.Entry(context);
					}
				}

				protected internal override void enterGlobalMap(MyConnContext context)
				{
					MyConn owner = context.Owner;
					MyConnState previous = context.State;
					context.ClearState();
					try
					{
						owner.logWarning("!!!EnterGlobalMapMode. enterGlobalMap");
					}
					finally
					{
						context.State = previous;
					}
				}

				protected internal override void enterLoadScreen(MyConnContext context)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!EnterGlobalMapMode. enterLoadScreen");
					}
					finally
					{
						context.State = MyConnMap.ShowLoadScreen;
						context.State.Entry(context);
					}
				}

				protected internal override void on_sync_map(MyConnContext context)
				{
					MyConn owner = context.Owner;
					if (!owner.hasMapLayer(owner.serverId, 0))
					{
						MyConnState previous = context.State;
						context.ClearState();
						try
						{
							owner.logWarning("!!!EnterGlobalMapMode. on_sync_map1");
							owner.getMapLayer(owner.serverId, 0);
						}
						finally
						{
							context.State = previous;
						}
					}
					else if (owner.hasMapLayer(owner.serverId, 0) && !owner.hasMapLayer(owner.serverId, 1))
					{
						MyConnState previous = context.State;
						context.ClearState();
						try
						{
							owner.logWarning("!!!EnterGlobalMapMode. on_sync_map2");
							owner.getMapLayer(owner.serverId, 1);
						}
						finally
						{
							context.State = previous;
						}
					}
					else if (owner.hasMapLayer(owner.serverId, 0) && owner.hasMapLayer(owner.serverId, 1) && !owner.hasMapLayer(owner.serverId, 2))
					{
						MyConnState previous = context.State;
						context.ClearState();
						try
						{
							owner.logWarning("!!!EnterGlobalMapMode. on_sync_map3");
							owner.getMapLayer(owner.serverId, 2);
						}
						finally
						{
							context.State = previous;
						}
					}
					else if (owner.hasMapLayer(owner.serverId, 0) && owner.hasMapLayer(owner.serverId, 1) && owner.hasMapLayer(owner.serverId, 2))
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.logWarning("!!!EnterGlobalMapMode. on_sync_map4");
							owner.onEnterGlobalMapMode();
						}
						finally
						{
							context.State = MyConnMap.GlobalMapMode;
							context.State.Entry(context);
						}
					}
					else
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.logWarning("!!!EnterGlobalMapMode. on_sync_map5");
						}
						finally
						{
							context.State = MyConnMap.Errored;
							context.State.Entry(context);
						}
					}
				}
			}

			[System.CodeDom.Compiler.GeneratedCodeAttribute("smc", " v. 6.6.1")]
			internal class MyConnMap_GlobalMapMode : MyConnMap_Default
			{
				internal MyConnMap_GlobalMapMode(string name, int id) : base(name, id)
				{
				}

				protected internal override void Entry(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.showHideLoadScreen(false);
					owner.logWarning("!!!GlobalMapMode. Entry");
				}

				protected internal override void Exit(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!GlobalMapMode. Exit");
				}

				protected internal override void enterCity(MyConnContext context)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!GlobalMapMode. enterCity");
						owner.onLeaveGlobalMapMode();
					}
					finally
					{
						context.State = MyConnMap.EnterCityMode;
						context.State.Entry(context);
					}
				}

				protected internal override void enterGlobalMap(MyConnContext context)
				{
					MyConn owner = context.Owner;
					MyConnState previous = context.State;
					context.ClearState();
					try
					{
						owner.logWarning("!!!GlobalMapMode. enterGlobalMap");
					}
					finally
					{
						context.State = previous;
					}
				}

				protected internal override void enterLoadScreen(MyConnContext context)
				{
					MyConn owner = context.Owner;
					context.State.Exit(context);
					context.ClearState();
					try
					{
						owner.logWarning("!!!GlobalMapMode. ShowLoadScreen");
						owner.onLeaveGlobalMapMode();
					}
					finally
					{
						context.State = MyConnMap.ShowLoadScreen;
						context.State.Entry(context);
					}
				}

				protected internal override void on_sync_map(MyConnContext context)
				{
					MyConn owner = context.Owner;
					MyConnState previous = context.State;
					context.ClearState();
					try
					{
						owner.logWarning("!!!GlobalMapMode. on_sync_map");
						owner.updateMapMode(owner.serverId);
					}
					finally
					{
						context.State = previous;
					}
				}
			}

			[System.CodeDom.Compiler.GeneratedCodeAttribute("smc", " v. 6.6.1")]
			internal class MyConnMap_Errored : MyConnMap_Default
			{
				internal MyConnMap_Errored(string name, int id) : base(name, id)
				{
				}

				protected internal override void Entry(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.timers.setTimeout(3000, "recover", null);
					owner.logWarning("!!!ERRORED. Entry");
				}

				protected internal override void Exit(MyConnContext context)
				{
					MyConn owner = context.Owner;
					owner.logWarning("!!!ERRORED. Exit");
				}

				protected internal override void authenticated(MyConnContext context)
				{
					MyConn owner = context.Owner;
					MyConnState previous = context.State;
					context.ClearState();
					try
					{
						owner.logWarning("!!!ERRORED. authenticated");
					}
					finally
					{
						context.State = previous;
					}
				}

				protected internal override void connected(MyConnContext context)
				{
					MyConn owner = context.Owner;
					MyConnState previous = context.State;
					context.ClearState();
					try
					{
						owner.logWarning("!!!ERRORED. connected");
					}
					finally
					{
						context.State = previous;
					}
				}

				protected internal override void disconnected(MyConnContext context)
				{
					MyConn owner = context.Owner;
					if (owner.AuthToken != null)
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.logWarning("!!!ERRORED. disconnected. will reconnect");
						}
						finally
						{
							context.State = MyConnMap.TryConnect;
							context.State.Entry(context);
						}
					}
					else
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.resetAuthToken();
							owner.logWarning("!!!ERRORED. disconnected. will get new token");
						}
						finally
						{
							context.State = MyConnMap.TryGetAuthToken;
							context.State.Entry(context);
						}
					}
				}

				protected internal override void notauthenticated(MyConnContext context)
				{
					MyConn owner = context.Owner;
					MyConnState previous = context.State;
					context.ClearState();
					try
					{
						owner.logWarning("!!!ERRORED. notauthenticated");
					}
					finally
					{
						context.State = previous;
					}
				}

				protected internal override void timeout(MyConnContext context)
				{
					MyConn owner = context.Owner;
					if (owner.needDisconnect())
					{
						MyConnState previous = context.State;
						context.ClearState();
						try
						{
							owner.logWarning("!!!ERRORED. timeout. will disconnect");
							owner.Disconnect();
						}
						finally
						{
							context.State = previous;
						}
					}
					else if (owner.AuthToken != null)
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.logWarning("!!!ERRORED. timeout. will reconnect");
						}
						finally
						{
							context.State = MyConnMap.TryConnect;
							context.State.Entry(context);
						}
					}
					else
					{
						context.State.Exit(context);
						context.ClearState();
						try
						{
							owner.resetAuthToken();
							owner.logWarning("!!!ERRORED. timeout. will get new token");
						}
						finally
						{
							context.State = MyConnMap.TryGetAuthToken;
							context.State.Entry(context);
						}
					}
				}

				protected internal override void tryAcceptToken(MyConnContext context)
				{
					MyConn owner = context.Owner;
					MyConnState previous = context.State;
					context.ClearState();
					try
					{
						owner.logWarning("!!!ERRORED. tryAcceptToken");
					}
					finally
					{
						context.State = previous;
					}
				}
			}
		}
	}
}
