/*
 * Declares a MonoBehaviour with an empty constructor and no fields, messages or other logic.
 */
using UnityEngine;

public class CameraRange : MonoBehaviour
{
	public CameraRange()
	{

	}
}
