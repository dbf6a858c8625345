/*
 * Caps the application's frame rate at 60 when this component awakes.
 */
using UnityEngine;

public class TargetFrameRate : MonoBehaviour {

    private void Awake() {
        Application.targetFrameRate = 60;
    }
}
