/*
 * Equipment slot that receives pointer clicks through Unity's event system.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EquipSlotUI : MonoBehaviour , IPointerClickHandler 
{
	public void OnPointerClick(PointerEventData eventData)
	{
	}
}
