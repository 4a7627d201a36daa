using UnityEngine;

/// <summary>
/// Same as MyTweenPosition but on localScale.
/// </summary>
public class MyTweenScale : MonoBehaviour
{
	public bool isOnce;

	public bool isPingPong;

	public float speed;

	[SerializeField]
	private Vector3 fromSize = Vector3.one;

	[SerializeField]
	private Vector3 toSize = Vector3.one;

	[SerializeField]
	private int times = 4;

	private bool isInit;

	private bool isChangeSize;

	private float sign;

	private float value;

	private Vector3 origin;

	private void Start()
	{
		this.origin = transform.localScale;
		this.isInit = true;
		// The first OnEnable comes before Start, so the tween starts here.
		this.OnEnable();
	}

	private void Update()
	{
		if (this.isPingPong)
		{
			this.value += this.speed * Time.deltaTime;
			Vector3 span = this.fromSize - this.toSize;
			// Example: fromSize 2, toSize 1 swings the scale between 1 and 2, with 1.5 at value 0.
			transform.localScale = this.toSize + (1f + Mathf.Sin(this.value)) * 0.5f * span;
			if (this.isOnce && this.value > this.times)
			{
				gameObject.SetActive(false);
			}
		}
		else if (this.isChangeSize)
		{
			// The tolerance grows with the step size so a frame's step cannot jump past the
			// target; within it the scale lands on the target.
			if (transform.localScale.AlmostEquals(this.toSize, this.speed * Time.deltaTime * 5f))
			{
				this.isChangeSize = false;
			}
			// Scales all axes equally, so it suits uniform scales only.
			transform.localScale = this.isChangeSize ? transform.localScale + this.speed * this.sign * Time.deltaTime * Vector3.one : this.toSize;
		}
	}

	private void OnEnable()
	{
		if (!this.isInit)
		{
			return;
		}
		if (this.isOnce)
		{
			this.value = 0f;
			transform.localScale = this.fromSize;
		}
		if (!this.isPingPong)
		{
			this.isChangeSize = true;
			this.sign = ((transform.localScale.magnitude > this.toSize.magnitude) ? -1f : 1f);
		}
	}
}
