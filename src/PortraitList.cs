using UnityEngine;

/// <summary>
/// Tells which historical photos are portraits.
/// </summary>
public static class PortraitList
{
	/// <summary>
	/// True when the photo Resources/Photos/name is taller than it is wide; false for a photo that
	/// is not there.
	/// </summary>
	public static bool IsPortrait( string name )
	{
		Texture2D photo = Resources.Load( "Photos/" + name ) as Texture2D;

		return photo != null && photo.height > photo.width;
	}
}
