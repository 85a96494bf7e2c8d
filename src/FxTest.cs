using UnityEngine;
using UnityEngine.UI;

public class FxTest : MonoBehaviour {

    void Awake() {
        // VSync must be off, or Unity ignores the targetFrameRate below.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }

}
