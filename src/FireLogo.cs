/*
 * Plays a start-up animation, then loads scene 1. After an initial frame delay it creates one dot
 * from a prefab every few frames and sends each dot toward its entry in StartUPLogo's position
 * table. Once every dot exists and a hold period has passed, it tells all dots to ramp down. It
 * then waits until no object named "LogoDot(Clone)" remains before loading the scene. A finished
 * touch before the ramp-down starts skips straight to scene 1.
 */
using UnityEngine;
public class FireLogo : MonoBehaviour {
	
	public GameObject logoDotPrefab;
	GameObject[] logoDots;
	const int DELAY_FRAME_COUNT = 30;
	const int LAST_FRAME_COUNT = 100;
	const int DOT_TIME_GAPE_BY_FRAME = 5;
	const float START_Y_POSITION = -7.0f;
	const float START_X_POSITION = -3.0f;
	/// <summary>
	/// Starts negative so the first DELAY_FRAME_COUNT frames only count up toward zero.
	/// </summary>
	int frame_index = -DELAY_FRAME_COUNT;
	bool rampDown = false;
	void Start () {
		logoDots = new GameObject[StartUPLogo.LOGO_DOTS_NUM];
	}
	
	// Update is called once per frame
	void Update () {
		if (frame_index <= 0)//delay 1 second
		{
			frame_index ++ ;
			return;
		}
		// Frame 5 creates dot 0, frame 10 creates dot 1, and so on, up to frame 5 × LOGO_DOTS_NUM
		// for the last dot.
		if (frame_index <= DOT_TIME_GAPE_BY_FRAME * StartUPLogo.LOGO_DOTS_NUM && frame_index % DOT_TIME_GAPE_BY_FRAME == 0) {
			
			GameObject go = (GameObject)Instantiate (logoDotPrefab);
			// Maps frame 5k to array slot k-1, so every slot is filled before the ramp-down loop
			// reads them all.
			logoDots[frame_index /DOT_TIME_GAPE_BY_FRAME - 1] = go;
			
			DotMoveTo dotMoveTo = go.GetComponent(typeof(DotMoveTo) ) as DotMoveTo;
			
			dotMoveTo.SetTarget(StartUPLogo.logoDotsPosition[frame_index /DOT_TIME_GAPE_BY_FRAME - 1, 0],
			                    StartUPLogo.logoDotsPosition[frame_index /DOT_TIME_GAPE_BY_FRAME - 1, 1] ,
			                    0.0f);
			
			go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			// Each dot begins at a fixed Y below the logo, at a random X between -3 and 3.
			go.transform.localPosition = new Vector3(Random.Range(-START_X_POSITION, START_X_POSITION), START_Y_POSITION, 0.0f);
		}
		// The rampDown flag makes this block run once. After that, the branch below returns early
		// and frame_index stops advancing.
		if (frame_index > DOT_TIME_GAPE_BY_FRAME * StartUPLogo.LOGO_DOTS_NUM + LAST_FRAME_COUNT && !rampDown)
		{
			for (int i = 0; i < StartUPLogo.LOGO_DOTS_NUM; i++) {
				DotMoveTo dotMoveTo = logoDots[i].GetComponent(typeof(DotMoveTo) ) as DotMoveTo;
				dotMoveTo.RampDown();
			}
			
			rampDown = true;
		}
		if (rampDown) {
			
			// Looks up by the clone name Unity gives the instantiated prefab. The scene loads only
			// once no such object is found.
			GameObject go = GameObject.Find("LogoDot(Clone)");
			
			if (go == null) {
				Debug.Log("Load Level 1");
				Application.LoadLevel(1);
			}
			
			return;
		}
		frame_index++;
		
		// This check is placed after the ramp-down early return, so touches are only read while
		// dots are still appearing or holding.
		if (Input.touchCount > 0) {
			
			if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				
				Application.LoadLevel(1);
			}
		}
	}
}
