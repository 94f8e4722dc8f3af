/*
 * Holds inspector-assigned Items, Views and Gimmicks references, with no behaviour of its own.
 */
using UnityEngine;

public class PreParSetting : MonoBehaviour
{
	public Items	items;		// リーフスクリプト
	public Views	views;		// ビュースクリプト
	public Gimmicks	gimmicks;	// ギミックスクリプト
}
