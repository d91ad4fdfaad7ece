/*
 * Runs a Google-market bank purchase through PaymentHelper and PaymentListener on a fake socket
 * and checks the state of the current payment. The constructor prepares the socket factory and the
 * Login answer. Dispose shuts MyConn down and clears its singleton, so the next test builds its
 * connection again.
 */
using System;
using System.Reflection;
using com.synelix.json;
using dalbelix.communication;
using dalbelix.communication.scclient;
using dalbelix.data.payment;
using dalbelix.payment;
using Game.Tests.Network;
using UnityEngine;
using Xunit;

namespace Game.Tests.Plugins
{
	[Collection("Network")]
	public class PaymentTests : IDisposable
	{
		public PaymentTests()
		{
			ScSocket.wsFactory = new FakeWs();
			synelix.ExternalInterface.SetHandler((method, args, cb, async) => { if (method == "Login") cb(0, ConnectionFixture.Token); });
		}

		public void Dispose()
		{
			// After shutdown, the private static _instance is cleared through reflection, so a
			// later MyConn.instance() creates a new connection.
			MyConn.Shutdown();
			typeof(MyConn).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			synelix.ExternalInterface.SetHandler(null);
		}

		/// <summary>
		/// A bank purchase on the Google market: the server registers it, the store stand-in refuses
		/// to charge, and the flow ends Failed with nothing paid.
		/// </summary>
		[Fact]
		public void PurchaseEndsUnpaidOnStore()
		{
			// The listener object has to exist before the purchase, because GetCurrentPayment is
			// read from PaymentListener.instance.
			new GameObject("PaymentHelper").AddComponent<PaymentListener>();
			PaymentHelper.InitMarket(PaymentHelper.PARTNER_TYPE_GOOGLE);
			MyConn.instance();

			PaymentHelper.BuyForReal("pocket4141spr19_a", string.Empty, 100, "n/price", 4.99f, 0f);

			PaymentCallback payment = PaymentListener.instance.GetCurrentPayment();
			// Until the server answers, the payment stays in Registering.
			Assert.Equal(PaymentState.Registering, payment.getState());
			// This JSON plays the server's registration answer, which carries the transaction id
			// and the SKU.
			payment.notify(PaymentState.Registered, JSONObject.FromString(
				"{\"tranId\":77,\"partnerType\":0,\"data\":{\"skuName\":\"pocket4141spr19_a\"}}"));
			Assert.Equal(PaymentState.Failed, payment.getState());
		}
	}
}
