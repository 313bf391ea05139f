/*
 * Measures the frame rate over half-second windows and draws it as a label at the left middle of
 * the screen. When a static listener is set, it also reports whether the rate is low, medium or
 * full.
 */
using UnityEngine;

public class HelperFPS : MonoBehaviour {

	private float updateInterval = 0.5f;
	private Rect rect;
	private float X;
	private float Y;
	private float width;
	private float height;
	private float fps;
	private float accum;
	private int frames;
	private float timeleft;
	private string format;

	public GUIStyle fpsLabelStyle;

	public static IFpsListener iFpsListener = null;


	public interface IFpsListener {

		void onLowFramerate();
		void onMediumFramerate();
		void onFullFramerate();
	}

	void Start(){
		timeleft = updateInterval;
		X = Screen.width* .025f;
		Y = Screen.height* .5f;
		width = Screen.width* .35f;
		height = Screen.height* .15f;
		rect = new Rect(X, Y, width, height);
	}

	void OnGUI(){		
		GUI.Label(rect, format, fpsLabelStyle);
	}

	void Update()
	{
		timeleft -= Time.deltaTime;
		// Each frame adds its instant rate, scaled by timeScale. For example, 25 frames of 0.02 s
		// at timeScale 1 add 50 each, and 1250 / 25 gives 50 FPS.
		accum += Time.timeScale / Time.deltaTime;
		++frames;

		if( timeleft <= 0.0 )
		{
			fps = (accum/frames);
			format = System.String.Format("{0:F2} FPS", fps);

			if(iFpsListener != null)
			{
				// Below 10 counts as low, 10 up to under 30 as medium, and 30 or more as full.
				if(fps < 10)
				{
					iFpsListener.onLowFramerate();
				}
				else if(fps < 30)
				{
					iFpsListener.onMediumFramerate();
				}
				else 
				{
					iFpsListener.onFullFramerate();

				}

			}

			// Resetting here starts a fresh window, so each reading covers only the last half
			// second.
			timeleft = updateInterval;
		    accum = 0.0f;
		    frames = 0;
		}

	}
}
