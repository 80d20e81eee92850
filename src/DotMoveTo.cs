/*
 * Each frame, moves the object part of the way toward the point given to SetTarget, easing in as
 * it nears. After RampDown, scales particle emission from its starting rates down to zero over
 * about one second, then destroys the object.
 */
using UnityEngine;

public class DotMoveTo : MonoBehaviour {
    private Vector3 _dest;
    private float _xSpeed;
    private float _ySpeed;
    private const float DEFAULT_X_SPEED = 0.05f;
    private const float DEFAULT_Y_SPEED = 0.1f;
    private const float SPEED_X_FACTOR = 0.05f;
    private const float SPEED_Y_FACTOR = 0.1f;

    private bool rampDownFlag = false;
    private int rampDownFrameCount = 0;
    private float rampDownTime = 1.0f;
    private float origMinEmission;
    private float origMaxEmission;

    void Start () {
        _xSpeed = DEFAULT_X_SPEED;
        _ySpeed = DEFAULT_Y_SPEED;

        origMinEmission = particleEmitter.minEmission;
        origMaxEmission = particleEmitter.maxEmission;
	}
	
	// Update is called once per frame
	void Update () {
        // The step is a fixed fraction of the remaining gap, e.g. a gap of 10 gives an x step of
        // 0.5, then 0.475, never quite reaching the target.
        float x = (_dest.x - transform.localPosition.x) * SPEED_X_FACTOR;
        float y = (_dest.y - transform.localPosition.y) * SPEED_Y_FACTOR;

        transform.Translate(x, y, 0);

        if (rampDownFlag) {
            rampDownFrameCount++;

            particleEmitter.minEmission = origMinEmission * rampDownTime;
            particleEmitter.maxEmission = origMaxEmission * rampDownTime;
            rampDownTime -= Time.deltaTime;
            if (rampDownTime < 0)
                rampDownTime = 0;
            // Counted from the RampDown call, so destruction comes on the 150th frame, whatever
            // the frame rate.
            if (rampDownFrameCount == 150) {
                //kill itself
                Debug.Log("Destroy dots");
                UnityEngine.Object.Destroy(gameObject);

            }
        }
	}

    public void SetTarget(float x, float y, float z) {
        _dest = new Vector3(x, y, z);
    }

    public void RampDown() {
        rampDownFlag = true;
    }
}
