/*
 * Declares three named states: Idling, Recording and Playing.
 */
using UnityEngine;

public enum RecorderState {
	Idling, Recording, Playing
}
