/// <summary>
/// Game-wide settings.
/// </summary>
public static class Globals
{
	/// <summary>
	/// The control scheme in use; this platform is a touch screen.
	/// </summary>
	public static ControlMethod m_ActiveControlMethod = ControlMethod.TouchScreen;
}
