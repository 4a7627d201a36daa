/*
 * Moves the object's local position either back and forth between fromPos and toPos on a sine
 * curve, or straight to toPos at speed units per second. Each enable restarts the tween, and with
 * isOnce it starts from fromPos.
 */
using UnityEngine;

public class MyTweenPosition : MonoBehaviour
{
	public bool isOnce;

	public bool isPingPong;

	public float speed;

	[SerializeField]
	private Vector3 fromPos = Vector3.zero;

	[SerializeField]
	private Vector3 toPos = Vector3.zero;

	[SerializeField]
	private int times = 4;

	private bool isInit;

	private bool isMoving;

	private float value;

	private Vector3 origin;

	private void Start()
	{
		this.origin = transform.localPosition;
		this.isInit = true;
		// The first OnEnable comes before Start, so the tween starts here.
		this.OnEnable();
	}

	private void Update()
	{
		if (this.isPingPong)
		{
			this.value += this.speed * Time.deltaTime;
			Vector3 span = this.fromPos - this.toPos;
			// Example: fromPos (0,0,0), toPos (2,0,0): value 0 gives the midpoint (1,0,0), π/2
			// gives fromPos, 3π/2 gives toPos.
			transform.localPosition = this.toPos + (1f + Mathf.Sin(this.value)) * 0.5f * span;
			// value is the sine angle, so times 4 turns the object off after the angle passes 4,
			// short of one full cycle (about 6.28).
			if (this.isOnce && this.value > this.times)
			{
				gameObject.SetActive(false);
			}
		}
		else if (this.isMoving)
		{
			Vector3 offset = this.toPos - transform.localPosition;
			if (offset.magnitude <= this.speed * Time.deltaTime)
			{
				this.isMoving = false;
			}
			// Steps at speed straight toward toPos; the last step lands on it.
			transform.localPosition += this.isMoving ? this.speed * Time.deltaTime * offset.normalized : offset;
		}
	}

	private void OnEnable()
	{
		// Skips the enable that arrives before Start.
		if (!this.isInit)
		{
			return;
		}
		if (this.isOnce)
		{
			this.value = 0f;
			transform.localPosition = this.fromPos;
		}
		if (!this.isPingPong)
		{
			this.isMoving = true;
		}
	}
}
