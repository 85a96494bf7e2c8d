using UnityEngine;

public class Exposure : ImageEffectBase
{
    /// <summary>
    /// Passed straight to the shader's _Exposure property; the slider allows -4 to 4.
    /// </summary>
    [Range(-4f, 4f)]
    public float m_Exposure;
    
    // Called by camera to apply image effect
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        material.SetFloat("_Exposure", m_Exposure);
        Graphics.Blit(source, destination, material);
    }
}
