using UnityEngine;

/// <summary>
/// Moves localPosition either back and forth between two points or in a straight line toward toPos.
/// </summary>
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

	private bool isChangeSize;

	private float sign;

	private float value;

	private Vector3 origin;

	private void Start()
	{
		this.origin = base.transform.localPosition;
		this.isInit = true;
	}

	private void Update()
	{
		if (this.isPingPong)
		{
			this.value += this.speed * Time.deltaTime;
			Vector3 a = this.fromPos - this.toPos;
			// (1 + sin v) / 2 runs 0..1, so the position swings between toPos and fromPos; v = 0
			// gives the midpoint.
			base.transform.localPosition = this.toPos + (1f + Mathf.Sin(this.value)) * 0.5f * a;
			// times is compared against the sine argument in radians, so 4 is about 0.64 of a full
			// cycle, not four cycles.
			if (this.isOnce && this.value > (float)this.times)
			{
				base.gameObject.SetActive(false);
			}
		}
		else if (this.isChangeSize)
		{
			if (Extensions.AlmostEquals(base.transform.localPosition, this.toPos, this.speed * Time.deltaTime * 5f))
			{
				this.isChangeSize = false;
			}
			// Every axis moves by the same step along Vector3.one, so the end point is reached
			// only when the difference from toPos is equal on all axes.
			base.transform.localPosition += this.speed * this.sign * Time.deltaTime * Vector3.one;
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
			base.transform.localPosition = this.fromPos;
		}
		if (!this.isPingPong)
		{
			this.isChangeSize = true;
			// Direction comes from comparing vector lengths, not per axis.
			this.sign = ((base.transform.localPosition.magnitude > this.toPos.magnitude) ? -1f : 1f);
		}
	}
}
