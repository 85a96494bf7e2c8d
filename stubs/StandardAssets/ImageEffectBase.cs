// Stand-in for Unity's standard-assets ImageEffectBase: an image effect's shader and the material
// made from it on first use.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    const string DefaultShader = "Hidden/ImageEffect";

    public Shader shader;
    Material m_Material;

    protected Material material
    {
        get
        {
            if (m_Material == null)
                m_Material = new Material(shader != null ? shader : Shader.Find(DefaultShader));
            return m_Material;
        }
    }
}
