/*
 * Base for menus, whose empty virtual handlers receive actions from buttons and button groups.
 */
using UnityEngine;

public class BRMenu : MonoBehaviour 
{
	public virtual void OnButtonActionHandler(BRMenuButton iButton){}
	public virtual void OnButtonActionHandler(ButtonGroup iButtonGroup){}
}
