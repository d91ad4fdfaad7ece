/*
 * Pooled map effect component: Activate shows it at a local position, UpdatePosition moves it, and
 * DeActivate returns it to MapHelper's pool under its effectId.
 */
using UnityEngine;

namespace dalbelix.data.map
{
    public class MapEffect : MonoBehaviour
    {
        public MapHelper.MapEffectType effectType;
        public MapHelper.MapEffectId   effectId;

        public void Activate(Vector3 position)
        {
            gameObject.SetActive(true);
            gameObject.transform.localPosition = position;
        }


        public void DeActivate()
        {
            MapHelper.DeactivateMapEffect(this);
        }


        public void UpdatePosition(Vector3 position)
        {
            gameObject.transform.localPosition = position;
        }
    }
}
