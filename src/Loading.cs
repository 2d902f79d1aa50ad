/*
 * Wraps Unity's scene loading by name behind one static call.
 */
using UnityEngine;

public static class Loading
{
	public static void LoadLevel(string name)
	{
		Application.LoadLevel(name);
	}
}
