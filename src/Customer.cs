using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pooled customer: walks from startPoint to its slot with its order, and once served walks to
/// exitPoint and hides.
/// </summary>
public class Customer : MonoBehaviour {

	public Slot mySlot;
	public Transform startPoint, exitPoint;
	public GameplayHandler gameplayHandler;
	public bool isServed;
	public bool isRandomCustomer;
	/// <summary>
	/// The order bubble; GameplayHandler matches plates against its myOrder.
	/// </summary>
	public OrderPlate customerOrder;
	public Image look;
	public float speed = 3f;
	bool hasArrived;

	/// <summary>
	/// Registers the order as soon as the customer appears, so it can be served while walking in.
	/// </summary>
	void OnEnable()
	{
		transform.position = startPoint.position;
		hasArrived = false;
		if(isRandomCustomer)
		{
			Sprite[] looks = SpriteManager.getInstance.LoadSprites(TYPE.CUSTOMERS);
			look.sprite = looks[Random.Range(0, looks.Length)];
		}
		gameplayHandler.orders.Add(this);
	}

	void Update()
	{
		Transform target = isServed ? exitPoint : mySlot.transform;
		transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
		if(Vector3.Distance(transform.position, target.position) > 0)
		{
			return;
		}
		if(isServed)
		{
			gameObject.SetActive(false);
		}
		else if(!hasArrived)
		{
			hasArrived = true;
			// Brings back the plate that a delivery hides.
			gameplayHandler.UpdateCurrentOrder();
		}
	}

	/// <summary>
	/// Leaves mySlot set: GameplayHandler reads it right after this call.
	/// </summary>
	public void ServedExitNow()
	{
		isServed = true;
		gameplayHandler.OnCustomerServed();
	}
}
