/*
 * Plays a full-screen movie with Handheld.PlayFullScreenMovie and then raises OnMovieEnded. When
 * m_FileName is set, Awake starts it at once, unskippable and stretched to fill the screen.
 * PlayMovie also turns off the HUD escape input.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class StreamMovieAsset : MonoBehaviour
{
    private Renderer m_Renderer;
    private RawImage m_RawImage;
    private AudioSource m_Audiosource;
    public float m_Duration;
    public string m_FileName;

    public event EventManager.VoidDelegate OnMovieEnded;

    private bool m_IsPlaying = false;

    private void Awake()
    {
        m_Renderer = GetComponent<Renderer>();
        m_RawImage = GetComponent<RawImage>();
        if (!string.IsNullOrEmpty( m_FileName))
            PlayMovie(m_FileName, false, false, null);
    }

    public void PlayMovie(string fileName, bool skippable, bool letterbox, AudioSource audiosource)
    {
        m_Audiosource = audiosource;
        HUD.m_This.m_GetEscapeInput = false;
        Debug.Log("Play the movie: " + fileName );

        // AspectFit keeps the movie's aspect ratio with black bars, while Fill stretches it to the
        // screen.
        FullScreenMovieScalingMode mode = letterbox ? FullScreenMovieScalingMode.AspectFit : FullScreenMovieScalingMode.Fill;

        // CancelOnInput lets input end playback. Hidden shows no controls, so the movie cannot be
        // skipped.
        if (skippable)
            Handheld.PlayFullScreenMovie(fileName, Color.black, FullScreenMovieControlMode.CancelOnInput, mode);
        else
            Handheld.PlayFullScreenMovie(fileName, Color.black, FullScreenMovieControlMode.Hidden, mode);

        StartCoroutine(WaitMovieEnded());
    }

    public void StopMovie()
    {
    }

    /// <summary>
    /// The Unity player pauses while a Handheld full-screen movie plays, so the two frame waits run
    /// after playback before listeners are told.
    /// </summary>
    private IEnumerator WaitMovieEnded()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        if (OnMovieEnded != null)
            OnMovieEnded();
    }

}
