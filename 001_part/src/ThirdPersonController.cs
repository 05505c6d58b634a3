using UnityEngine;
 
[System.Serializable]
public enum MovementTransferOnJump {
	None, // The jump is not affected by velocity of floor at all.
	InitTransfer, // Jump gets platform velocity once when pressing jump button.
	PermaTransfer, // Jump gets platform velocity until letting go of jump button.
	PermaLocked // Jump is always affected by current velocity of platform.
}

/// <summary>
/// Unity saves enum fields by number, so keep these values fixed when adding states.
/// </summary>
[System.Serializable]
public enum CharacterState {
	Idle = 0,
	Walking = 1,
	Trotting = 2,
	Running = 3,
	Jumping = 4,
	Attacking = 5,
}
