/*
 * Only holds editor references to a first purchase item and an item grid.
 */
using UnityEngine;

public class JMPurchaseDiamondWindow : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public GameObject firstPurchaseItemObj;

	public UIGrid itemsGrid;
}
