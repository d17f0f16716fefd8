using UnityEngine;

/// Instructions
/// 
/// Guis for instructions -

public class Instructions : MonoBehaviour {
	void OnClick()
	{
		// Instructions complete
		GameFlow.instance.LogGameEvent(GameFlow.GameEvent.InstructionsDone);
	}
}
