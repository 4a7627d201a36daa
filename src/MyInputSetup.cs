/*
 * Turns Unity's legacy Input axes, buttons and keys into named virtual buttons and axes in
 * CrossPlatformInputManager, so other code reacts to names such as OK, Cancel, NmlAttack or a
 * skill's handler name instead of raw pad input. Start registers the component as the event
 * manager's m_MyInputManager. Each frame Update runs its mappers in a fixed order: raw trace
 * (editor only), an early stop while the say dialog is shown, menu mapping, Escape mapping, then
 * gameplay mapping. Fields such as isPressRT and isAxisLeft keep the previous frame's state, which
 * the next frame needs to detect press and release edges.
 */
using UnityEngine;

public class MyInputSetup : MonoBehaviour
{
	/// <summary>
	/// Set in Start to true in the Windows or macOS editor; it enables the raw trace and the
	/// keyboard shortcuts (arrows, shifts, Keypad8, Tab) that stand in for pad input.
	/// </summary>
	private bool isEditor;

	[SerializeField]
	private string[] JoystickNameList;

	/// <summary>
	/// Stick values written by OnUpdateInputBasic; horizontal_L also drives AxisLeft/AxisRight and,
	/// on TV, the Horizontal virtual axis.
	/// </summary>
	public float horizontal_L;

	public float vertical_L;

	public float horizontal_R;

	public float vertical_R;

	/// <summary>
	/// These raw button, trigger and D-pad values are written only by OnUpdateInputTrace, so
	/// outside the editor they keep their serialized values.
	/// </summary>
	public bool isButtonA;

	public bool isButtonB;

	public bool isButtonX;

	public bool isButtonY;

	public float RT;

	public float LT;

	/// <summary>
	/// Holds last frame's "trigger above 0.5" result until OnUpdateInputBasic overwrites it, so the
	/// release test can compare frames.
	/// </summary>
	public bool isPressRT;

	public bool isReleaseRT;

	public bool isPressLT;

	public bool isReleaseLT;

	public bool isRB;

	public bool isLB;

	public float DPAD_U2D;

	public float DPAD_L2R;

	/// <summary>
	/// True while the D-pad vertical axis is past 0.5 up or past -0.5 down; these drive KeyItem and
	/// OpenMenu in gameplay.
	/// </summary>
	public bool isDPAD_U;

	public bool isDPAD_D;

	/// <summary>
	/// Copied back from the virtual AxisLeft/AxisRight buttons each frame, so stick and arrow keys
	/// share one held state.
	/// </summary>
	public bool isAxisLeft;

	public bool isAxisRight;

	public bool isKeyLeft;

	public bool isKeyRight;

	public bool isAnyKey;

	/// <summary>
	/// Seconds left before an Escape release is forwarded; counted with unscaled time, so it still
	/// runs when the time scale is 0. Starts at 0 and is set to -1 when idle, so releases pass by
	/// default.
	/// </summary>
	private float m_MsgUIDelay;

	/// <summary>
	/// True while a delay started by the exit prompt is pending or running; cleared, with the
	/// delay, once the prompt is gone.
	/// </summary>
	private bool m_IsMsgDelay;

	[SerializeField]
	private MyInputTester m_TestPage;

	/// <summary>
	/// Runs before the first Update, so isEditor is set by the time any mapper reads it; Init makes
	/// its own platform check because isEditor is assigned later.
	/// </summary>
	private void Start()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			this.Init();
		}
		// Needs MyGameEventManager.s_MyGameEventManager to be assigned before this Start runs, or
		// the access throws.
		MyGameEventManager.s_MyGameEventManager.m_MyInputManager = this;
		this.isEditor = (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor);
	}

	public void Init()
	{
		this.JoystickNameList = Input.GetJoystickNames();
	}

	private void Update()
	{
		if (this.isEditor)
		{
			this.OnUpdateInputTrace();
		}
		// Returning here means no virtual button or axis is set or released by this component
		// while the dialog is shown; only the editor trace above still runs.
		if (MyGameEventManager.s_MyGameEventManager.m_MyFungusManager.m_sayDialog.gameObject.activeInHierarchy)
		{
			return;
		}
		if (PlayerSaveData.s_PlayerData.IsTV || this.isEditor)
		{
			this.OnUpdateInputBasic();
		}
		// Escape mapping runs on every platform, unlike the two pad mappers around it.
		this.OnUpdateKeycodeReturn();
		// Runs after OnUpdateInputBasic so it reads this frame's isPressRT, isPressLT, isDPAD_U
		// and isDPAD_D.
		if (PlayerSaveData.s_PlayerData.IsTV || this.isEditor)
		{
			this.OnUpdateInputInGame();
		}
	}

	private void OnUpdateInputTrace()
	{
		this.isButtonA = Input.GetButton("A");
		this.isButtonB = Input.GetButton("B");
		this.isButtonX = Input.GetButton("X");
		this.isButtonY = Input.GetButton("Y");
		this.DPAD_U2D = Input.GetAxis("DPAD_U2D");
		this.DPAD_L2R = Input.GetAxis("DPAD_L2R");
		this.RT = Input.GetAxis("RT");
		this.LT = Input.GetAxis("LT");
		this.isRB = Input.GetButton("RB");
		this.isLB = Input.GetButton("LB");
		this.isKeyLeft = Input.GetKey(KeyCode.LeftArrow);
		this.isKeyRight = Input.GetKey(KeyCode.RightArrow);
		this.isAnyKey = Input.anyKey;
	}

	/// <summary>
	/// Menu-level mapping: stick and D-pad thresholds, trigger edges, left/right navigation and
	/// face and shoulder buttons to menu action names.
	/// </summary>
	private void OnUpdateInputBasic()
	{
		this.horizontal_L = Input.GetAxis("AxisX");
		this.vertical_L = Input.GetAxis("AxisY");
		this.horizontal_R = Input.GetAxis("Axis3");
		this.vertical_R = Input.GetAxis("Axis4");
		this.isDPAD_U = (Input.GetAxis("DPAD_U2D") > 0.5f);
		this.isDPAD_D = (Input.GetAxis("DPAD_U2D") < -0.5f);
		// A trigger between 0 and 0.5 counts as released, and so does 0 right after a frame
		// pressed past 0.5.
		this.isReleaseLT = (Input.GetAxis("LT") <= 0.5f && (Input.GetAxis("LT") > 0f || this.isPressLT));
		// Set after the release test so that test still sees last frame's press. Example: LT 0.8
		// sets press true; next frame LT 0 gives release true and press false; the frame after,
		// release is false again.
		this.isPressLT = (Input.GetAxis("LT") > 0.5f);
		this.isReleaseRT = (Input.GetAxis("RT") <= 0.5f && (Input.GetAxis("RT") > 0f || this.isPressRT));
		this.isPressRT = (Input.GetAxis("RT") > 0.5f);
		// Only one branch of each chain runs per frame: editor arrow down, editor arrow up, stick
		// crossing past 0.5 while not held, or stick back inside 0.5 while held and the arrow not
		// held in the editor.
		if (Input.GetKeyDown(KeyCode.LeftArrow) && this.isEditor)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("AxisLeft");
		}
		else if (Input.GetKeyUp(KeyCode.LeftArrow) && this.isEditor)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("AxisLeft");
		}
		else if (this.horizontal_L < -0.5f && !this.isAxisLeft)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("AxisLeft");
		}
		else if (this.horizontal_L >= -0.5f && this.isAxisLeft && !(this.isEditor && Input.GetKey(KeyCode.LeftArrow)))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("AxisLeft");
		}
		if (Input.GetKeyDown(KeyCode.RightArrow) && this.isEditor)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("AxisRight");
		}
		else if (Input.GetKeyUp(KeyCode.RightArrow) && this.isEditor)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("AxisRight");
		}
		else if (this.horizontal_L > 0.5f && !this.isAxisRight)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("AxisRight");
		}
		else if (this.horizontal_L <= 0.5f && this.isAxisRight && !(this.isEditor && Input.GetKey(KeyCode.RightArrow)))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("AxisRight");
		}
		this.isAxisLeft = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("AxisLeft");
		this.isAxisRight = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("AxisRight");
		// One A press sets four virtual names at once and B three, so whichever screen listens for
		// its own name responds; LB and RB each set two.
		if (Input.GetButtonDown("A"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("OK");
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("Select");
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("EnterStage");
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("StartRole");
		}
		else if (Input.GetButtonUp("A"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("OK");
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("Select");
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("EnterStage");
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("StartRole");
		}
		if (Input.GetButtonDown("B"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("Cancel");
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("Return");
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("Close");
		}
		else if (Input.GetButtonUp("B"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("Cancel");
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("Return");
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("Close");
		}
		if (Input.GetButtonDown("LB"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("PrevPage");
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("ToMapI");
		}
		else if (Input.GetButtonUp("LB"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("PrevPage");
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("ToMapI");
		}
		if (Input.GetButtonDown("RB"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("NextPage");
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("ToMapII");
		}
		else if (Input.GetButtonUp("RB"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("NextPage");
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("ToMapII");
		}
	}

	/// <summary>
	/// Gameplay mapping. Nothing happens without a game manager. Before the game starts, on TV any
	/// key presses Start, then control falls through to the gameplay mapping below. At game over
	/// only Restart, Continue and ToMap are mapped; while paused or with the main UI disabled
	/// nothing is.
	/// </summary>
	private void OnUpdateInputInGame()
	{
		if (MyGameEventManager.s_MyGameEventManager.m_GameManagerControl == null)
		{
			return;
		}
		if (!MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.IsGameStart)
		{
			// Input.anyKey also counts mouse and pad buttons, so a fresh AxisLeft/AxisRight press
			// or a held left mouse button is excluded rather than turned into Start.
			if (!(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("AxisLeft") || UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("AxisRight") || Input.GetMouseButton(0)) && PlayerSaveData.s_PlayerData.IsTV)
			{
				if (Input.anyKey)
				{
					UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("Start");
				}
				else
				{
					UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("Start");
				}
			}
		}
		else
		{
			if (MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.IsGameOver())
			{
				if (Input.GetButtonDown("X"))
				{
					UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("Restart");
				}
				else if (Input.GetButtonUp("X"))
				{
					UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("Restart");
				}
				// Y sets both Continue and ToMap in the same frame.
				if (Input.GetButtonDown("Y"))
				{
					UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("Continue");
				}
				else if (Input.GetButtonUp("Y"))
				{
					UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("Continue");
				}
				if (Input.GetButtonDown("Y"))
				{
					UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("ToMap");
				}
				else if (Input.GetButtonUp("Y"))
				{
					UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("ToMap");
				}
				// Both movement axes are zeroed instead of receiving the stick, then the rest of
				// the mapping is skipped.
				UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxisZero("Horizontal");
				UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxisZero("Vertical");
				return;
			}
			if (MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.IsGamePause)
			{
				return;
			}
			if (!MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.m_MainUI.IsUiEnable)
			{
				return;
			}
		}
		if (PlayerSaveData.s_PlayerData.IsTV)
		{
			// Only on TV; in the editor the movement axes are left to whatever else sets them.
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis("Horizontal", this.horizontal_L);
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis("Vertical", this.vertical_L);
		}
		// OnUpdateInputBasic already ran this frame, so the same A press has also set OK, Select,
		// EnterStage and StartRole.
		if (Input.GetButtonDown("A"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("NmlAttack");
		}
		else if (Input.GetButtonUp("A"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("NmlAttack");
		}
		// Skill slots 1, 2 and 3 map to X, Y and B; the virtual button name comes from the skill
		// UI each frame, so the fired action follows the current slot contents.
		string skillButton1 = MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.m_MainUI.m_SelectSkillUI.GetSkillBtnHandlerName(1);
		if (skillButton1 == string.Empty)
		{
			// No skill in this slot: the press is ignored.
		}
		else if (Input.GetButtonDown("X"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown(skillButton1);
		}
		else if (Input.GetButtonUp("X"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp(skillButton1);
		}
		string skillButton2 = MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.m_MainUI.m_SelectSkillUI.GetSkillBtnHandlerName(2);
		if (skillButton2 == string.Empty)
		{
			// No skill in this slot: the press is ignored.
		}
		else if (Input.GetButtonDown("Y"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown(skillButton2);
		}
		else if (Input.GetButtonUp("Y"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp(skillButton2);
		}
		string skillButton3 = MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.m_MainUI.m_SelectSkillUI.GetSkillBtnHandlerName(3);
		if (skillButton3 == string.Empty)
		{
			// No skill in this slot: the press is ignored.
		}
		else if (Input.GetButtonDown("B"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown(skillButton3);
		}
		else if (Input.GetButtonUp("B"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp(skillButton3);
		}
		// Priority order: editor RightShift, then RT held, then RT released, then RB. While RT is
		// held LimitBreak is pressed every frame, and RB is only read in frames where RT is
		// neither held nor just released.
		if (Input.GetKeyDown(KeyCode.RightShift) && this.isEditor)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("LimitBreak");
		}
		else if (Input.GetKeyUp(KeyCode.RightShift) && this.isEditor)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("LimitBreak");
		}
		else if (this.isPressRT)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("LimitBreak");
		}
		else if (this.isReleaseRT)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("LimitBreak");
		}
		else if (Input.GetButtonDown("RB"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("TurnSkillR");
		}
		else if (Input.GetButtonUp("RB"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("TurnSkillR");
		}
		// Same chain for the left side: editor LeftShift, LT held or released for ChangeRole,
		// otherwise LB for TurnSkillL.
		if (Input.GetKeyDown(KeyCode.LeftShift) && this.isEditor)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("ChangeRole");
		}
		else if (Input.GetKeyUp(KeyCode.LeftShift) && this.isEditor)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("ChangeRole");
		}
		else if (this.isPressLT)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("ChangeRole");
		}
		else if (this.isReleaseLT)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("ChangeRole");
		}
		else if (Input.GetButtonDown("LB"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("TurnSkillL");
		}
		else if (Input.GetButtonUp("LB"))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("TurnSkillL");
		}
		// A held Keypad8 gives a press only on its down frame; the next frame reaches the final
		// branch and releases KeyItem unless the D-pad is up.
		if (Input.GetKeyDown(KeyCode.Keypad8) && this.isEditor)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("KeyItem");
		}
		else if (Input.GetKeyUp(KeyCode.Keypad8) && this.isEditor)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("KeyItem");
		}
		else if (this.isDPAD_U)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("KeyItem");
		}
		else
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("KeyItem");
		}
		// OpenMenu follows the D-pad down state every frame, pressed while held and released
		// otherwise.
		if (this.isDPAD_D)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("OpenMenu");
		}
		else
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("OpenMenu");
		}
		// Escape in any phase is excluded because OnUpdateKeycodeReturn maps it to Cancel, Return
		// and Close.
		if (!(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("AxisLeft") || UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("AxisRight") || Input.GetMouseButton(0) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKey(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Escape)))
		{
			if (Input.anyKey)
			{
				UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("Start");
			}
			else
			{
				UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("Start");
			}
		}
		// Runs after the D-pad branch, so a Tab press overrides that frame's OpenMenu release.
		if (this.isEditor)
		{
			if (Input.GetKeyDown(KeyCode.Tab))
			{
				UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("OpenMenu");
			}
			else if (Input.GetKeyUp(KeyCode.Tab))
			{
				UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("OpenMenu");
			}
		}
	}

	/// <summary>
	/// Escape maps to Cancel, Return and Close. While the exit prompt is up and no delay runs, an
	/// Escape release sets a 0.25 s delay before the release check below, so that release is not
	/// forwarded; later releases pass once the delay has run to 0 or below.
	/// </summary>
	private void OnUpdateKeycodeReturn()
	{
		if (MsgControlUI.s_MsgControlUI.IsActiveInHierarchy && MyGameEventManager.s_MyGameEventManager.m_SceneManagerControl.isAskToExit)
		{
			if (this.m_IsMsgDelay)
			{
				if (this.m_MsgUIDelay > 0f)
				{
					this.m_MsgUIDelay -= Time.unscaledDeltaTime;
				}
			}
			else if (Input.GetKeyUp(KeyCode.Escape))
			{
				this.m_MsgUIDelay = 0.25f;
				this.m_IsMsgDelay = true;
			}
		}
		else if (this.m_IsMsgDelay)
		{
			// Leaving the prompt resets the delay to -1 so the next Escape release is forwarded at
			// once.
			this.m_MsgUIDelay = -1f;
			this.m_IsMsgDelay = false;
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("Cancel");
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("Return");
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("Close");
		}
		else if (Input.GetKeyUp(KeyCode.Escape) && this.m_MsgUIDelay <= 0f)
		{
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("Cancel");
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("Return");
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("Close");
		}
	}

	/// <summary>
	/// Activating the page triggers MyInputTester.OnEnable, which pauses the game and hides the
	/// main UI.
	/// </summary>
	public void OnOpenInputTest()
	{
		this.m_TestPage.gameObject.SetActive(true);
	}
}
