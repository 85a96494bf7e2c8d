/// <summary>
/// The splash screen shown after the headphone screen.
/// </summary>
public class SplashScreen : TimedScreen<SplashScreen>
{
}
