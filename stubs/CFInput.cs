// Stand-in for the touch-controls library's input: passes the key on to Input.
using UnityEngine;

public static class CFInput {

	public static bool GetKeyDown (KeyCode key) { return Input.GetKeyDown (key); }
}
