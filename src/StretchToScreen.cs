/*
 * Sizes the GUITexture's pixel inset to cover the whole screen.
 */
using UnityEngine;

public class StretchToScreen : MonoBehaviour {

    void Awake() {
        guiTexture.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
    }
}
