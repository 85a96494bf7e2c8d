using UnityEngine;

/// <summary>
/// A place to take a photo from. Executing it makes it the photography target and opens the
/// photography overlay.
/// </summary>
public class PhotographyNode : MonoBehaviour
{
	/// <summary>
	/// The act played once a photo of this node is done with; empty for none.
	/// </summary>
	public string m_ActToPlayOnPhoto;

	public void Execute()
	{
		PhotographyManager.m_This.m_Target = this;
		PhotographyOverlay.Open();
	}
}
