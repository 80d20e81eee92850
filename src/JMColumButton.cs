/*
 * Every frame, shows and stacks a column of up to four purchase buttons from two game engine
 * counters. While PurchaseTotalTimes is 0 or less, button 3 shows instead of button 4. While
 * Purchase1Yuan is 0 or less, button 1 shows on top.
 */
using UnityEngine;

public class JMColumButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		this.frameIndex++;
		if (GameEngine.GetInstance().PurchaseTotalTimes <= 0)
		{
			this.button3Obj.active = true;
			this.button4Obj.active = false;
		}
		else
		{
			this.button3Obj.active = false;
			this.button4Obj.active = true;
		}
		if (GameEngine.GetInstance().Purchase1Yuan <= 0)
		{
			this.button1Obj.active = true;
			this.SetLocalY(this.button1Obj, 0f);
			this.SetLocalY(this.button2Obj, -100f);
			this.SetLocalY(this.button3Obj, -220f);
			this.SetLocalY(this.button4Obj, -220f);
		}
		else
		{
			// With button 1 hidden, button 2 moves up to 0 and buttons 3 and 4 move from -220 to
			// -120, so the column closes the gap.
			this.button1Obj.active = false;
			this.SetLocalY(this.button1Obj, 0f);
			this.SetLocalY(this.button2Obj, 0f);
			this.SetLocalY(this.button3Obj, -120f);
			this.SetLocalY(this.button4Obj, -120f);
		}
	}

	private void SetLocalY(GameObject obj, float y)
	{
		Vector3 position = obj.transform.localPosition;
		obj.transform.localPosition = new Vector3(position.x, y, position.z);
	}

	public JMColumButton()
	{
	}

	public GameObject button1Obj;

	public GameObject button2Obj;

	public GameObject button3Obj;

	public GameObject button4Obj;

	private int frameIndex;
}
