using dalbelix.data.payment;

namespace dalbelix.data
{
	/// <summary>
	/// Map response types (MapResponseMP.Type) and the store a payment goes through.
	/// </summary>
	public partial class GameState
	{
		/// <summary>
		/// checkMapReady returns 0 when nothing is missing and -1 without a server, so the layer
		/// types start at 2: type 2 is layer 0 and type 3 layer 1, as MapResponseMP saves them.
		/// </summary>
		public const int L0_RESET = 2;
		public const int L1_RESET = 3;
		public const int L2_RESET = 4;

		/// <summary>
		/// A negative map version means the collection has not been loaded.
		/// </summary>
		public const int MAP_VERSION_UNINITIALIZED = -1;

		/// <summary>
		/// Market types, one case label each: the partner types of PaymentHelper where it has one,
		/// the others numbered on after its last (109).
		/// </summary>
		public const int GOOGLE = PaymentHelper.PARTNER_TYPE_GOOGLE;
		public const int ODNOKLASSNIKI = PaymentHelper.PARTNER_TYPE_ODNOKLASSNIKI;
		public const int VKONTAKTE = PaymentHelper.PARTNER_TYPE_VKONTAKTE;
		public const int IAPPSTORE = PaymentHelper.PARTNER_TYPE_IOS;
		public const int FACEBOOK = PaymentHelper.PARTNER_TYPE_FACEBOOK;
		public const int UNITY = 110;
		public const int ONESTORE = 111;
		public const int XSOLLA = 112;
		public const int XSOLLA_FB = 113;
		public const int XSOLLA_OK = 114;
	}
}
