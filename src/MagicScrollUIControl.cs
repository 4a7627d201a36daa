/*
 * Pauses the game, hides the main UI and shows the scroll with localized text; its close button
 * becomes usable after a delay of 5 passed to MyGameTools.IDelay. CloseMagicScroll resumes the
 * game, shows the main UI again, reactivates every non-null object passed to OpenMagicScroll and
 * hides the scroll.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagicScrollUIControl : MonoBehaviour
{
    public Text Content;
    public LocalizeUI Localize;
    public Button CloseBut;
    private GameObject[] ObjectList;


    public void OpenMagicScroll(int Key, GameObject[] Object)
    {
        MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.OnPauseGame();
        MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.m_MainUI.OnSetActive(false, true);
        ObjectList = Object;
        this.gameObject.SetActive(true);
        Localize.SetKey(Key);
        // The delayed callback is what enables the close button, and closing disables it again, so
        // each opening starts with the button locked.
        StartCoroutine(MyGameTools.IDelay(5f, () =>
        {
            CloseBut.interactable = true;
        }));
    }

    public void CloseMagicScroll()
    {
        CloseBut.interactable = false;
        MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.OnResumeGame();
        MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.m_MainUI.OnSetActive(true, true);
        // OpenMagicScroll only stores these objects and does not deactivate them; they are
        // switched on here.
        for (int i = 0; i < ObjectList.Length; i++)
        {
            if (ObjectList[i] != null)
            {
                ObjectList[i].SetActive(true);
            }
        }
        this.gameObject.SetActive(false);
    }
}
