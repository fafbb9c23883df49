/*
 * Overloaded IsActive extension that sets or reads a GameObject's own active flag.
 */
using UnityEngine;

public static class GameObjectExtention
{
	public static void IsActive(this GameObject self,bool isactive){
		self.SetActive (isactive);
	}
	public static bool IsActive(this GameObject self){
		return self.activeSelf;
	}
}
