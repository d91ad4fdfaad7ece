/*
 * Debounces screen size and full-screen changes and, once they settle, resizes the city map.
 * Update records each change with its real time; only when 0.25 seconds pass with no further
 * change, and the settled values differ from the last ones handled, does it store them and start
 * fix, which resizes the map and re-checks the touch bounds. The block flag keeps another fix from
 * starting until 0.05 seconds after the previous one began.
 */
using System.Collections;
using UnityEngine;
using dalbelix.controllers;

namespace synelix
{
	public class FullScreenResizeListener : MonoBehaviour
	{
		private bool fullScreen, prevFullScreen;
		private int screenWidth, prevScreenWidth;
		private int screenHeight, prevScreenHeight;
		/// <summary>
		/// Real time of the latest observed change, so a paused Time.timeScale does not stall the
		/// debounce.
		/// </summary>
		private float lastChanged;
		private bool changed;
        private bool block = false;

		void OnEnable()
		{
			fullScreen = prevFullScreen = Screen.fullScreen;
			screenWidth = prevScreenWidth = Screen.width;
			screenHeight = prevScreenHeight = Screen.height;
			lastChanged = Time.realtimeSinceStartup;
			changed = false;
		}

		void Update()
		{
			bool curFullScreen = Screen.fullScreen;
            int curScreenWidth = Screen.width;
            int curScreenHeight = Screen.height;
			float curTime = Time.realtimeSinceStartup;

			if (curFullScreen != prevFullScreen || curScreenWidth != prevScreenWidth || curScreenHeight != prevScreenHeight)
			{
				changed = true;
				prevFullScreen = curFullScreen;
				prevScreenWidth = curScreenWidth;
				prevScreenHeight = curScreenHeight;
				lastChanged = curTime;
			}

		    if (!changed) return;
		    // Example: changes seen at 1.00 s and 1.10 s are handled on the first frame at or
		    // after 1.35 s.
		    if (curTime - lastChanged < 0.25f) return;
            // changed stays set while blocked, so the pending change is handled once fix clears
            // the flag.
            if (block) return;
			changed = false;

			// False when the screen went back to the last handled size, so no resize is needed.
			bool validate = (curFullScreen != fullScreen || curScreenWidth != screenWidth || curScreenHeight != screenHeight); 

			// Это последнее изменение, заканчиваем его обработку
			if (!validate)
                return;

            fullScreen = curFullScreen;
			screenWidth = curScreenWidth;
			screenHeight = curScreenHeight;
            block = true;
            StartCoroutine(fix(screenWidth, screenHeight));

		}

        IEnumerator fix(int w, int h)
        {
            // The touch bounds are checked only after the map has been resized.
            CityMapController.getInstance().ResizeMap();
            CityMapController.getInstance().touchController.checkHardBounds(true);
            yield return new WaitForSecondsRealtime(0.05f);
            block = false;
        }
    }
}
