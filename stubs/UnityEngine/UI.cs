// Stand-in for the Unity engine (a host that is not rebuilt here): LayerMask's layer names, the uGUI text
// component (it keeps its text; nothing is drawn).
namespace UnityEngine {
    public struct LayerMask {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>Unity's built-in layer names; an unnamed layer gives "".</summary>
        public static string LayerToName(int layer) {
            return layer >= 0 && layer < builtIn.Length ? builtIn[layer] : "";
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
