/*
 * Holds one inspector-assigned Views reference, with no behaviour of its own.
 */
using UnityEngine;

public class PreSet_Views : MonoBehaviour 
{
	public	Views	views;	// ビュースクリプト
}
