/*
 * Turns global fog off while this camera renders, then restores the previous setting.
 */
using UnityEngine;

public class CameraFogDisable : MonoBehaviour {

  private bool prevFog = true;

	void OnPreRender () {
    prevFog = RenderSettings.fog;
    RenderSettings.fog = false;
	}

  void OnPostRender() {
    RenderSettings.fog = prevFog;
  }
}
