using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Cycling mountains and also the backdrop BG, which are togged to Ice or Sand depending on the theme on every level start.
/// </summary>
public class BackgroundCycle : MonoBehaviour {

	/// <summary>
	/// Serializable so each entry can be filled in the inspector. Awake overwrites pos with the
	/// transform's scene position.
	/// </summary>
	[System.Serializable]
	public class Mountain {
		public Vector3 pos;
		public Transform tr;
	}

	/// <summary>
	/// The static accessor.
	/// </summary>
	public static BackgroundCycle Instance;

	/// <summary>
	/// List of mountain Mountain instances.
	/// </summary>
	public List<Mountain> mountains;
	/// <summary>
	/// Check if mountains can move.
	/// </summary>
	public bool canMove;

	/// <summary>
	/// List of mountains in the scene.
	/// </summary>
	public List<Transform> mountainsTR;
	/// <summary>
	/// Ice objects depending on the theme.
	/// </summary>
	public GameObject[] envIceObjects;
	/// <summary>
	/// Sand objects depending on the theme.
	/// </summary>
	public GameObject[] envSandObjects;

	/// <summary>
	/// Cacheds the mountains list in the scene, caches the mountains list on awake.
	/// </summary>
	void Awake() {

		// The last instance to wake becomes the shared accessor.
		Instance = this;

		// Stays empty until OnGameInit fills it. LateUpdate reads index 0, so canMove must not be
		// true before OnGameInit has run.
		mountainsTR = new List<Transform>();

		for(int i = 0; i < mountains.Count; i++)
		{
			// Saves the layout as placed in the scene so OnGameInit can restore it on every run.
			mountains[i].pos = mountains[i].tr.position;
		}
	}
	/// <summary>
	/// Move the mountains.
	/// </summary>
	void LateUpdate () {

		if(canMove)
		{
			//when first mountain has reached a certain x position, set this mountain to be after the last mountain, and moved its x position to after the last mountain
			if(mountainsTR[0].position.x - Car.Instance.tr.position.x < -180)
			{
				// Recycles the leading mountain once it is more than 180 units behind the car. It
				// goes to the end of the queue, 100 units past the current last one; for example,
				// a last mountain at x 300 puts this one at x 400.
				Transform tr = mountainsTR[0];
				Vector3 trPos = tr.position;
				// The last position is read before RemoveAt shrinks the list. Indexing with
				// mountains.Count relies on both lists holding the same number of entries, which
				// OnGameInit keeps.
				trPos.x = mountainsTR[mountains.Count - 1].position.x + 100;
				mountainsTR.RemoveAt(0);
				tr.position = trPos;
				mountainsTR.Add(tr);
			}
		}
	}

	/// <summary>
	/// On shop theme item change, show and hide the mountains and backdrop BG based on the theme.
	/// </summary>
	public void OnThemeChange()
	{
		//skip change if level is volcano
		if(GameMode.Instance.levelId == 2)
			return;
		
		//if ice
		if(ThemeManager.Instance.themeId == 0)
		{
			// Sand is hidden before ice is shown. Any themeId other than 0 or 1 leaves both sets
			// as they were.
			for(int i = 0; i < envSandObjects.Length; i++)
			{
				envSandObjects[i].SetActive(false);
			}

			for(int i = 0; i < envIceObjects.Length; i++)
			{
				envIceObjects[i].SetActive(true);
			}
		}
		//if sand
		else if(ThemeManager.Instance.themeId == 1)
		{
			for(int i = 0; i < envSandObjects.Length; i++)
			{
				envSandObjects[i].SetActive(true);
			}
			
			for(int i = 0; i < envIceObjects.Length; i++)
			{
				envIceObjects[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Repositioned back to their initial positions, and re-add to list.
	/// </summary>
	public void OnGameInit()
	{
		//reposition to initial pos
		mountainsTR.Clear();
		
		// Inspector order becomes queue order. Recycling treats index 0 as the leftmost mountain
		// and the last index as the rightmost.
		for(int i = 0; i < mountains.Count; i++)
		{
			mountains[i].tr.position = mountains[i].pos;
			mountainsTR.Add(mountains[i].tr);
		}
	}
	/// <summary>
	/// Allow to move.
	/// </summary>
	public void OnGameStart()
	{
		canMove = true;
	}
	/// <summary>
	/// Disallow to move.
	/// </summary>
	public void OnGameOver()
	{
		canMove = false;
	}
}
