using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Debug FPS.
/// </summary>
public class DebugFPS : MonoBehaviour {
	
	//set the sampling interval
	private float updateInterval = 0.5f;
	private int gotIntervals = 0;
	
	//accum is the accumulated FPS
	//frames is the accumulated frame numbers
	//fps is the calculated fps value
	private float fps = 15.0f;
	private float accum = 0.0f; 
	private float frames = 0.0f;
	//get the time elapsed since the last frame
	private float lastSample = 0;
	private float timeleft; 
	
	Text textFPS;
	
	void Start()
	{
		textFPS = GetComponent<Text>();

		//init the time settings
		timeleft = updateInterval;  
		lastSample = Time.realtimeSinceStartup;
	}
	
	void Update(){
		frames += 1.0f;
		float newTime = Time.realtimeSinceStartup;
		// Measured with realtimeSinceStartup, so changes to Time.timeScale do not affect the
		// reading.
		float deltaTime = newTime - lastSample;
		lastSample = newTime;
		timeleft -= deltaTime;
		
		//accumulate FPS calculated in each frame
		accum += 1.0f/deltaTime;

		//sample FPS periodically
		if( timeleft <= 0.0 )
		{
			// This averages per-frame FPS values rather than dividing frames by elapsed time.
			// Frames of 10 ms and 30 ms give (100 + 33.3) / 2 = 66.7, where 2 frames over 40 ms
			// would be 50.
			fps = accum / frames;
			textFPS.text = fps.ToString("f0");
			
			//restore values for next sampling
			timeleft = updateInterval;  
			accum = 0.0f;
			frames = 0.0f;

			//update the number of intervals this game sample FPS sampled periodically
			gotIntervals += 1;  
		}
	} 

	/// <summary>
	/// Gets the FPS.
	/// </summary>
	/// <returns>The FPS.</returns>
	float GetFPS()
	{
		return fps;
	}

	/// <summary>
	/// Determines whether this instance has FPS.
	/// </summary>
	/// <returns><c>true</c> if this instance has FPS; otherwise, <c>false</c>.</returns>
	bool HasFPS()
	{
		return gotIntervals > 2; //start fps display after the first two intervals
	}
}
