/// <summary>
/// The headphone screen shown at startup.
/// </summary>
public class HeadphoneScreen : TimedScreen<HeadphoneScreen>
{
}
