/*
 * Static hook that makes targetTexture the active render target, clears m_RenderComplete, then
 * calls DrawStaticCrowds on every non-null allocator in the shared static list.
 */
using UnityEngine;

public class CameraPreRender : MonoBehaviour {

    public static bool m_OnDemandCrowds = false;

    public static bool m_RenderComplete = false;
    public static RenderTexture targetTexture;

    public static void PostRender()
    {
        // The target is set before the loop so the crowd draw calls below render into
        // targetTexture.
        Graphics.SetRenderTarget(targetTexture);
        m_RenderComplete = false;

        if (CrowdEntityAllocator.m_StaticCrowdAllocators != null && CrowdEntityAllocator.m_StaticCrowdAllocators.Count > 0)
        {
            for (int i = 0; i < CrowdEntityAllocator.m_StaticCrowdAllocators.Count; ++i)
            {
                if(CrowdEntityAllocator.m_StaticCrowdAllocators[i] != null)
                    CrowdEntityAllocator.m_StaticCrowdAllocators[i].DrawStaticCrowds();
            }

        }
    }
}
