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

	private float value;

	private Vector3 origin;

	private void Start()
	{
		this.origin = base.transform.localPosition;
		this.isInit = true;
		// The first OnEnable comes before Start, so the tween starts here.
		this.OnEnable();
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
			Vector3 a = this.toPos - base.transform.localPosition;
			if (a.magnitude <= this.speed * Time.deltaTime)
			{
				this.isChangeSize = false;
			}
			// Steps at speed straight toward toPos; the last step lands on it.
			base.transform.localPosition += this.isChangeSize ? this.speed * Time.deltaTime * a.normalized : a;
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
		}
	}
}
