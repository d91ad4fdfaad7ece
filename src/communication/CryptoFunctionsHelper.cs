using System;
using System.Text;

namespace dalbelix.communication {
	public static class CryptoFunctionsHelper {
		/// <summary>
		/// The UTF-8 bytes of the text in URL-safe Base64: '-' and '_' in place of '+' and '/', with
		/// the '=' padding kept, so user text travels inside request parameters unchanged.
		/// </summary>
		public static string Base64WebSave(string text) {
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? string.Empty)).Replace('+', '-').Replace('/', '_');
		}
	}
}
