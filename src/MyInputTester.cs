/*
 * Shows a live readout of pad axes and buttons in the Text components under Grid and pauses the
 * game while its object is active. Update reads each input into a public field and writes "name:
 * value" into the next Text slot in a fixed order. OnEnable and OnDisable pause or resume the game
 * and hide or show the main UI, and BtnClose asks for confirmation before deactivating the object,
 * which triggers OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyInputTester : MonoBehaviour
{
	public float horizontal_L;

	public float vertical_L;

	public float horizontal_R;

	public float vertical_R;

	public bool isButtonA;

	public bool isButtonB;

	public bool isButtonX;

	public bool isButtonY;

	public float RT;

	public float LT;

	public bool isRT;

	public bool isLT;

	public bool isRB;

	public bool isLB;

	public float DPAD_U2D;

	public float DPAD_L2R;

	public string[] InputDeviceList;

	public bool isJoystick1Button0;

	public bool isKeyCodeButton0;

	public GameObject Grid;

	/// <summary>
	/// Collected once in Start in hierarchy order; Texts added to Grid later are not used.
	/// </summary>
	private Text[] inputDisplayList;

	public bool U;

	public bool D;

	public bool R;

	public bool L;

	private void Start()
	{
		this.inputDisplayList = this.Grid.GetComponentsInChildren<Text>();
		this.InputDeviceList = Input.GetJoystickNames();
	}

	private void Update()
	{
		// Fourteen signals are shown, in order: four stick axes, A, B, X, Y, two D-pad axes, RT,
		// LT, RB, LB. With fewer Text slots the later signals are not shown.
		int index = 0;
		this.horizontal_L = Input.GetAxis("AxisX");
		index = this.OnDisplayInputSignal(index, "horizontal_L", this.horizontal_L);
		this.vertical_L = Input.GetAxis("AxisY");
		index = this.OnDisplayInputSignal(index, "vertical_L", this.vertical_L);
		this.horizontal_R = Input.GetAxis("Axis3");
		index = this.OnDisplayInputSignal(index, "horizontal_R", this.horizontal_R);
		this.vertical_R = Input.GetAxis("Axis4");
		index = this.OnDisplayInputSignal(index, "vertical_R", this.vertical_R);
		this.isButtonA = Input.GetButton("A");
		index = this.OnDisplayInputSignal(index, "ButtonA", this.isButtonA);
		this.isButtonB = Input.GetButton("B");
		index = this.OnDisplayInputSignal(index, "ButtonB", this.isButtonB);
		this.isButtonX = Input.GetButton("X");
		index = this.OnDisplayInputSignal(index, "ButtonX", this.isButtonX);
		this.isButtonY = Input.GetButton("Y");
		index = this.OnDisplayInputSignal(index, "ButtonY", this.isButtonY);
		this.DPAD_U2D = Input.GetAxis("DPAD_U2D");
		this.DPAD_L2R = Input.GetAxis("DPAD_L2R");
		index = this.OnDisplayInputSignal(index, "DPAD_U2D", this.DPAD_U2D);
		index = this.OnDisplayInputSignal(index, "DPAD_L2R", this.DPAD_L2R);
		this.RT = Input.GetAxis("RT");
		this.LT = Input.GetAxis("LT");
		this.isRB = Input.GetButton("RB");
		this.isLB = Input.GetButton("LB");
		index = this.OnDisplayInputSignal(index, "RT", this.RT);
		index = this.OnDisplayInputSignal(index, "LT", this.LT);
		index = this.OnDisplayInputSignal(index, "RB", this.isRB);
		index = this.OnDisplayInputSignal(index, "LB", this.isLB);
		// These are read into fields but never written to a Text slot.
		this.isRT = Input.GetButton("RT");
		this.isLT = Input.GetButton("LT");
		this.isKeyCodeButton0 = Input.GetKey(KeyCode.JoystickButton0);
		this.U = Input.GetKey(KeyCode.UpArrow);
		this.D = Input.GetKey(KeyCode.DownArrow);
		this.R = Input.GetKey(KeyCode.RightArrow);
		this.L = Input.GetKey(KeyCode.LeftArrow);
	}

	/// <summary>
	/// Returns index unchanged when slots run out, so later calls also write nothing; C#
	/// concatenation prints bools as True or False.
	/// </summary>
	private int OnDisplayInputSignal(int index, string name, bool value)
	{
		if (index >= this.inputDisplayList.Length)
		{
			return index;
		}
		this.inputDisplayList[index].text = name + ": " + value;
		return index + 1;
	}

	private int OnDisplayInputSignal(int index, string name, float value)
	{
		if (index >= this.inputDisplayList.Length)
		{
			return index;
		}
		this.inputDisplayList[index].text = name + ": " + value;
		return index + 1;
	}

	public void BtnClose()
	{
		// The page is hidden only when the callback receives true.
		MsgControlUI.s_MsgControlUI.setMsg("BackToGame", true, delegate(bool obj)
		{
			if (obj)
			{
				gameObject.SetActive(false);
			}
		}, false, false);
	}

	/// <summary>
	/// Returns without pausing when no game manager exists, so the page can open outside gameplay.
	/// </summary>
	private void OnEnable()
	{
		if (MyGameEventManager.s_MyGameEventManager.m_GameManagerControl == null)
		{
			return;
		}
		MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.OnPauseGame();
		MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.m_MainUI.OnSetActive(false, true);
	}

	private void OnDisable()
	{
		if (MyGameEventManager.s_MyGameEventManager.m_GameManagerControl == null)
		{
			return;
		}
		// Pairs with OnEnable: resumes the game and shows the main UI again.
		MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.OnResumeGame();
		MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.m_MainUI.OnSetActive(true, true);
	}
}
