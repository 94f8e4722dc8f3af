/*
 * Base for ViewerManager FSM states that retypes GetThis to return ViewerManager directly.
 */
using UnityEngine;

[System.Serializable]
public class ViewerManager_Core : BR_FSMState<ViewerManagerState, ViewerManager>
{
	protected new ViewerManager GetThis()
	{
		return base.GetThis();
	}
}
