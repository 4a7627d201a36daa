/*
 * Keeps a name-to-ButtonCD table in one shared instance. Its static helpers look a button up by
 * name and do nothing, or report no cooldown, when no button is registered under that name.
 */
using System.Collections.Generic;

/// <summary>
/// 管理所有介面上技能按鈕的CD時間
/// </summary>
public class ButtonCDManager
{
	//技能的列表
	private Dictionary<string, ButtonCD> m_listBtnCD = new Dictionary<string, ButtonCD>();

	private ButtonCDManager ()
	{
		s_ButtonCDManager = this;
	}

	public ButtonCD GetButtonCD( string name )
	{
		if(!m_listBtnCD.ContainsKey( name ))
			return null;

		return m_listBtnCD[ name ];
	}

	public void RegisterBtnCD ( string name, ButtonCD btn )
	{
		m_listBtnCD[name] = btn;

	}


	//設定為CD
	public static void OnActiveBtnCD (string btnname, float time = -1f)
	{
		if (s_ButtonCDManager.GetButtonCD(btnname) == null) 
		{
			return;
		}
		// A positive time replaces the button's stored cooldown length, while the default of -1
		// keeps it.
		if (time > 0f)
			s_ButtonCDManager.GetButtonCD(btnname).ActiveCDTime(time);
		else
			s_ButtonCDManager.GetButtonCD(btnname).ActiveCDTime();
	}
	//判斷是不是CD
	public static bool IsBtnCD (string btnname)
	{
		if (s_ButtonCDManager.GetButtonCD(btnname) == null) 
		{
			return false;
		}
		return s_ButtonCDManager.GetButtonCD(btnname).IsCD;
	}
		

	//自訂義使用技能的按鈕
	public static ButtonCDManager s_ButtonCDManager = new ButtonCDManager();
}
