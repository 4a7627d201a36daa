/*
 * Tracks open UI panels as an ordered list on one static UILayerControl instance. Each
 * UILayerEvent adds itself when enabled and removes itself when disabled or destroyed, unless
 * isAddToReturnEvent is off. The end of the list is the panel IsTopUI reports.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILayerControl{

    public static UILayerControl m_UILayerController = new UILayerControl();

    List<UILayerEvent> m_UIList = new List<UILayerEvent>();

    public void Init() {

    }

    /// <summary>
    /// Duplicates are skipped, so a panel already in the list keeps its older position instead of
    /// moving to the end.
    /// </summary>
    public void OnAddUI(UILayerEvent ui) {
        if (!m_UIList.Contains(ui)) {
            m_UIList.Add(ui);
        }
        m_UILayerController.printUIList();
        this.printUIList();
    }

    public void OnRemoveUI(UILayerEvent ui) {
        if (m_UIList.Contains(ui)) {
            m_UIList.Remove(ui);
        }
        this.printUIList();
    }

    public bool IsUIEmpty {
        get {
            return m_UIList.Count == 0;
        }
    }

    public void printUIList() {
        string debugStr = string.Empty;
        foreach (var l in m_UIList) {
            debugStr += l.name + ", ";
        }
        MyGameTools.ShowLog("print ui layer list: " + debugStr);
    }

    /// <summary>
    /// Returns false for a panel that is not in the list; otherwise it checks whether the panel is
    /// the last entry.
    /// </summary>
    public bool IsTopUI(UILayerEvent ui) {
        if (!m_UIList.Contains(ui)) {
            return false;
        }

        if (m_UIList.Count == 0) {
            return false;
        }

        return m_UIList[m_UIList.Count - 1].Equals(ui);     // if m_UIList[m_UIList.Count - 1] == ui
    }
}

public class UILayerEvent : MonoBehaviour {

    [SerializeField]
    private bool isAddToReturnEvent = true;

	void Start () {
		
	}

    void OnEnable() {
        if (isAddToReturnEvent) {
            UILayerControl.m_UILayerController.OnAddUI(this);
        }
    }

    void OnDisable() {
        if (isAddToReturnEvent) {
            UILayerControl.m_UILayerController.OnRemoveUI(this);
        }
    }

    void OnDestroy() {
        if (isAddToReturnEvent) {
            UILayerControl.m_UILayerController.OnRemoveUI(this);
        }
    }
}
