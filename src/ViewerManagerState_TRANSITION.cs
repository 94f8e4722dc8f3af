/*
 * Empty TRANSITION state for ViewerManager's FSM; all of its behaviour comes from
 * ViewerManager_Core.
 */
using UnityEngine;

[System.Serializable]
public class ViewerManagerState_TRANSITION : ViewerManager_Core {}
