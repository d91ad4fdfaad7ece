// Stand-in for the Unity engine (a host that is not rebuilt here): LayerMask's layer names (the built-in ones
// and those the project's settings give), the uGUI text component (it keeps its text; nothing is drawn).
namespace UnityEngine {
    public struct LayerMask {
        static readonly string[] names = new string[32];

        static LayerMask() {
            string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
            builtIn.CopyTo(names, 0);
        }

        /// <summary>The layer's name: Unity's built-in ones, and the user layers the project names; else "".</summary>
        public static string LayerToName(int layer) {
            return layer >= 0 && layer < names.Length ? names[layer] ?? "" : "";
        }

        /// <summary>Names a user layer (8 to 31), as the project's settings (Unity's tag manager) do; the host gives them.</summary>
        public static void NameLayer(int layer, string name) {
            if (layer < 8 || layer >= names.Length) {
                throw new System.ArgumentOutOfRangeException(nameof(layer));
            }
            names[layer] = name;
        }
    }
}

namespace UnityEngine.UI {
    public abstract class Graphic : UnityEngine.MonoBehaviour {
        public Color color = Color.white;
    }

    public abstract class MaskableGraphic : Graphic {
    }

    public class Text : MaskableGraphic {
        [UnityEngine.SerializeField] string m_Text = "";

        public virtual string text {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
