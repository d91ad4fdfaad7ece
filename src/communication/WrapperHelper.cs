using System.Collections.Generic;
using com.synelix.feudals2;
using com.synelix.json;
using dalbelix.communication.action;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.data.payment;
using dalbelix.payment;

namespace dalbelix.communication {
	/// <summary>
	/// Wrapper requests made without an action object, and the answers that name no request key.
	/// </summary>
	public static class WrapperHelper {
		public const int GetPromo = 3002;
		public const int RegisterPayment = 36;
		public const int ClanHelpQueues = 2195;

		/// <summary>
		/// Queues the request; the request key, or 0 or below when it could not be made.
		/// </summary>
		public static int wrapperRequest(int wrapperId, string param1 = null, string param2 = null, string param3 = null, string param4 = null, string param5 = null) {
			return MyConn.SendWrapperRequest(null, wrapperId, param1, param2, param3, param4, param5);
		}

		/// <summary>
		/// An answer other than OK fails the action waiting on that wrapper id, with the answer as its
		/// error code; an OK answer to the promo request carries the promo list, one to the clan help request
		/// the clanmates' queues to help with ("queues"), told to the clan's screens as a change of the own
		/// clan member. The answer to a payment registration (PaymentHelper.webglPayment) goes to the payment
		/// waiting for it.
		/// </summary>
		public static void processWrapperJsoResponse(int wrapperId, int code, JSONObject jso) {
			if (wrapperId == RegisterPayment && null != PaymentListener.instance) {
				PaymentCallback payment = PaymentListener.instance.GetCurrentPayment();
				if (null != payment && payment.getState() == PaymentState.Registering)
					payment.notify(code == WrapperErrorCodes.OK ? PaymentState.Registered : PaymentState.Failed, jso);
				return;
			}
			if (code != WrapperErrorCodes.OK) {
				foreach (AbstractAction action in ActionCollection.activeActions.ToArray()) {
					if (action.WrapperId == wrapperId) {
						action.processEventFailed(code);
						return;
					}
				}
				synelix.Log.w("WrapperHelper", string.Format("wrapper {0} answered {1}: {2}", wrapperId, code, jso));
			}
			else if (wrapperId == GetPromo) {
				PriceListNew.loadPromoWithJso(jso);
			}
			else if (wrapperId == ClanHelpQueues && jso.has("queues")) {
				JSONArray queues = jso.getJSONArray("queues");
				GameState.clanmateHelpRecords = new List<ClanMateHelpRecord>();
				for (int i = 0; i < queues.length(); i++)
					GameState.clanmateHelpRecords.Add(ClanMateHelpRecord.afterGetClanmateHelpQueue(queues.getObject(i)));
				DALBELIXPublisher.instance.Publish(DALBELIXDataSources.ClanMember, GameState.selfClanMember.Id);
			}
			else {
				synelix.Log.d("WrapperHelper", string.Format("wrapper {0} answered: {1}", wrapperId, jso));
			}
		}
	}
}
