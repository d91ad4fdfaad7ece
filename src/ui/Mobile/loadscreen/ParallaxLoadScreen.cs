/*
 * Animates a layered loading screen that tilts with the device accelerometer, and shows loading
 * progress. Each frame, Update smooths the raw acceleration, turns it into a screen offset and
 * moves each layer by its own fraction of that offset, so nearer layers shift further than the
 * background. Awake positions the progress bar and top container at the screen edges and scales
 * the ruins layer for tall screens. UpdateProgress is called from outside to set the bar and
 * percentage label.
 */
using dalbelix.controllers;
using UnityEngine;
using dalbelix.components;

namespace dalbelix.ui.Mobile.loadscreen
{
	/// <summary>
	/// Parallax load screen.
	/// </summary>
	public class ParallaxLoadScreen : MonoBehaviour 
	{
		/// <summary>
		/// Layer with bg.
		/// </summary>
		public GameObject LayerBG;
		/// <summary>
		/// Layer with fly
		/// </summary>
		public GameObject LayerExplosions;
		
		/// <summary>
		/// Layers, segmented by depth. Layer3 - latest.
		/// </summary>
		public GameObject Layer1,Layer2,Layer3;

		public GameObject LayerRuins;
		/// <summary>
		/// Layer with progress bar and efection label.
		/// </summary>
		public GameObject TopContainer;

		public UIProgressBar progressBar;

		public UILabel sloganLabel;
		public UILabel loadingTextLabel;
		/// <summary>
		/// Accelerometer stability
		/// </summary>
		public float stabilizationCoeff,stabilizationValue;
		/// <summary>
		/// Accelerometer value;
		/// </summary>
		private float accelerationValueX;
		private float accelerationValueY;
		
		private float offsetX,offsetY,deltaX,deltaY;


		/// <summary>
		/// Amounts of deflection from accelerometer(h+w). 
		/// </summary>
		const float PARALLAX_AMOUNT_LAYER_BACKGROUND = 0.1f;
		/// <summary>
		/// Used for the explosions layer; larger factors move a layer further for the same tilt,
		/// from 0.1 on the background to 0.35 on the ruins.
		/// </summary>
		const float PARALLAX_AMOUNT_LAYER_4 = 0.15f;
		const float PARALLAX_AMOUNT_LAYER_3 = 0.2f;
		const float PARALLAX_AMOUNT_LAYER_2 = 0.25f;
		const float PARALLAX_AMOUNT_LAYER_1 = 0.3f;
		const float PARALLAX_AMOUNT_LAYER_RUINS = 0.35f;

		int ResolutionDelta = 1;

		public void Awake()
		{
			// Ratio of actual to design height. For example, 900 over 720 gives 1.25, and the
			// ruins layer is scaled up by that. At 1 or less the scale stays unchanged.
			float recalc=(float)GameController.UIRoot().activeHeight/(float)GameController.UIRoot().manualHeight;
			if(recalc>1)LayerRuins.transform.localScale=new Vector3(recalc,recalc,recalc);

			// Half the active height puts the progress bar on the bottom edge and the top
			// container on the top edge.
			progressBar.transform.localPosition = new Vector3(0, -GameController.UIRoot().activeHeight/2);
			TopContainer.transform.localPosition = new Vector3(0, GameController.UIRoot().activeHeight/2);
		}

		public void Start()
		{
			// Seeds the smoothed values with the first reading so the layers do not drift in from
			// zero.
			accelerationValueX=Input.acceleration.x;
			accelerationValueY=Input.acceleration.y;
		}

		public void Update()
		{
			UpdateAccelerometerValue();

			// manualWidth / 2 is integer division before the multiply. With a width of 1280 and a
			// smoothed x of 0.5, offsetX is 320, so the ruins layer moves 112 and the background
			// 32.
			offsetX = (GameController.UIRoot().manualWidth / 2) * accelerationValueX;
			// The 0.75 shift makes the vertical term zero when the smoothed y reads -0.75, leaving
			// only ResolutionDelta.
			offsetY = (GameController.UIRoot().manualHeight / 2) * (accelerationValueY + 0.75f) + ResolutionDelta;

			TranslateLayer(LayerRuins, PARALLAX_AMOUNT_LAYER_RUINS);
			TranslateLayer(Layer1, PARALLAX_AMOUNT_LAYER_1);
			TranslateLayer(Layer2, PARALLAX_AMOUNT_LAYER_2);
			TranslateLayer(Layer3, PARALLAX_AMOUNT_LAYER_3);
			TranslateLayer(LayerExplosions, PARALLAX_AMOUNT_LAYER_4);
			TranslateLayer(LayerBG, PARALLAX_AMOUNT_LAYER_BACKGROUND);
		}

		public void TranslateLayer(GameObject layer, float coeff)
		{
			// Vertical movement is damped by a further 0.35 relative to horizontal.
			layer.transform.localPosition = new Vector3(offsetX * coeff, offsetY * coeff * 0.35f);
		}

		/// <summary>
		/// Moves each smoothed value a stabilizationValue fraction toward the new reading. From 0
		/// toward 0.5 with 0.2, the delta is -0.5 and the value becomes 0.1.
		/// </summary>
		public void UpdateAccelerometerValue()
		{
			deltaX=accelerationValueX-Input.acceleration.x;
			accelerationValueX-=deltaX*stabilizationValue;

			deltaY=accelerationValueY-Input.acceleration.y;
			accelerationValueY-=deltaY*stabilizationValue;
		}

		public void UpdateProgress(float progressValue)
		{
			// The bar is hidden while progress is zero or negative; the label is still updated.
			// For example, 0.456 displays as 46 percent.
			progressBar.gameObject.SetActive(progressValue>0);

			progressBar.value = progressValue;
			loadingTextLabel.text=string.Format("{0}: {1}%",Localization.Get("LOADING"),(progressValue*100f).ToString("0"));
		}
	}
}
