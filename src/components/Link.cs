using UnityEngine;

namespace dalbelix.components {
    /// <summary>
    /// Opens an address outside the game (a payment form, a page) in the platform's browser.
    /// </summary>
    public class Link : MonoBehaviour {
        public void OpenLink(string url) {
            Application.OpenURL(url);
        }
    }
}
