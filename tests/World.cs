// Test helper: every test starts from a clean world, as a new run of the player would.
using System;
using StandIn;
using UnityEngine;

public abstract class World : IDisposable
{
    protected GameServer m_Server;

    protected World()
    {
        Host.Reset();
        MyGameEventManager.s_MyGameEventManager = new MyGameEventManager();
        PlayerSaveData.s_PlayerData = new PlayerSaveData();
        UILayerControl.m_UILayerController = new UILayerControl();
        ButtonCDManager.s_ButtonCDManager = (ButtonCDManager)Activator.CreateInstance(typeof(ButtonCDManager), true);
        MyLocalization.Language = null;
        MyLocalization.NowWriteMode = WriterMode.LTR;
        MyLocalization.m_localizeUI.Clear();
        MyLocalization.m_ChangeLanguageListener.Clear();
        ClearTables();
    }

    protected static void ClearTables()
    {
        MyLocalization.s_LocalizationMap.Clear();
        GameItemStaticDate.s_GameItemMap.Clear();
        TaskStaticDate.s_TaskMap.Clear();
        SkillStaticData.s_SkillMap.Clear();
        AbilityStaticData.s_AbilityMap.Clear();
        StageStaticData.s_StageMap.Clear();
        DramaStaticData.s_DramaMap.Clear();
        ValueStaticData.s_valueMap.Clear();
    }

    protected static MyGameEventManager Hub { get { return MyGameEventManager.s_MyGameEventManager; } }

    protected static PlayerSaveData Save { get { return PlayerSaveData.s_PlayerData; } }

    // The start as the example runs it, up to the Menu.
    protected void Boot()
    {
        m_Server = GameServer.Start();
        Player.RegisterScenes();
        Player.BuildBoot(m_Server.Url);
        Host.RunUntil(() => GameObject.Find("CanvasMenuUI") != null && Hub.m_SceneManagerControl.m_CanvasStartPageUI.alpha == 0f);
    }

    // Enters a stage from the Menu and waits until it is playable.
    protected void EnterStage(int stageID)
    {
        Hub.m_SceneManagerControl.OnLoadScene(stageID);
        Host.RunUntil(() => Save.InGame);
    }

    public virtual void Dispose()
    {
        if (m_Server != null) m_Server.Stop();
    }
}
