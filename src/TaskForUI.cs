/*
 * Holds small MonoBehaviours: TalkTask stores a talk ID, several task UI classes declare no
 * members, and TestUI sends two buttons to test purchases on the IAP manager.
 */
using UnityEngine;
using UnityEngine.UI;




/// <summary>
/// 任務對話
/// </summary>
public class TalkTask : MonoBehaviour {
    public int m_talkID;    //談話Id

    void OnDisable() {
    }
}


public class TaskControlUI : MonoBehaviour {
}

public class TaskItemUI : MonoBehaviour {
}

public class TaskPageControlUI : MonoBehaviour {
}

public class TaskTipsUI : MonoBehaviour {
}


public class TestUI : MonoBehaviour {
    public void test() {
        MyInAppPurchaseManager.s_IAP.BuyTest1();
    }
    public void test2() {
        MyInAppPurchaseManager.s_IAP.BuyTest2();
    }
}
