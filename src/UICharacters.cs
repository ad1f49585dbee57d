/*
 * Holds a list of character GameObjects assigned in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICharacters : MonoBehaviour
{
	// キャラのリスト
	public List<GameObject> charas;
}
