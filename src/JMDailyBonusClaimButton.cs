/*
 * Has empty Start and Update methods and no click handler, so it adds no behavior to its object.
 */
using UnityEngine;

public class JMDailyBonusClaimButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
