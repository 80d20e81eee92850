/*
 * Exposes the last started instance through GetInstance and matches a step number against four
 * named step constants, 1 to 4. Each case of that match only breaks.
 */
using UnityEngine;

public class TrainingManager : MonoBehaviour {
	
	private const int TRAINING_STEP_1 = 1;
	private const int TRAINING_STEP_1_EXT = 2;
	private const int TRAINING_STEP_2 = 3;
	
	private const int TRAINING_STEP_2_EXT = 4;
	
	
	private static TrainingManager _instance;
	
	void Start()
	{
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static TrainingManager GetInstance()
	{
		return _instance;
	}
	
	/// <summary>
	/// A step outside 1 to 4 matches no case, and the switch ends in the same way as for the named
	/// steps.
	/// </summary>
	public void ShowTrainingStep(int step)
	{
		switch (step)
		{
		case TRAINING_STEP_1:
			break;
			
		case TRAINING_STEP_1_EXT:
			break;
			
		case TRAINING_STEP_2:
			break;
			
		case TRAINING_STEP_2_EXT:
			break;
		}
	}
}
