/*
 * Connects the game's achievement interface to Google Play Games through Unity's Social API.
 * Initialize activates the platform and signs in silently only when the saved "LoginChoice"
 * preference is true. LogIn, LogOut and ShowAchievementPage also rewrite that preference, so the
 * player's choice carries over to later launches. The m_LoggedIn flag is set only by
 * authentication callbacks and LogOut, and it gates every report and query. Game-side achievement
 * names are mapped to Google Play IDs through two switch tables, one for incremental achievements
 * and one for one-shot unlocks. Incremental progress is also cached locally per user so it can be
 * read back without a server call.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
public class AndroidAchievementIntegration : IAchievementIntegration
{
    #region members
    /// <summary>
    /// Set asynchronously inside Authenticate callbacks, so it stays false until a callback runs.
    /// Any report or query made right after Initialize or LogIn, before that happens, is skipped or
    /// returns a default.
    /// </summary>
    private bool m_LoggedIn;
    #endregion
    public AndroidAchievementIntegration() { }
    #region IAchievementIntegration implementation
    void IAchievementIntegration.Initialize()
    {
        PlayGamesPlatform.Activate();
            
        // Automatic sign-in happens only if the player chose to log in earlier, and the default of
        // false means a first launch never prompts here. A failed attempt stores false, so later
        // launches stop trying until LogIn succeeds.
        if (PreviewLabs.PlayerPrefs.SystemGetBool("LoginChoice", false))
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    m_LoggedIn = true;
                    PreviewLabs.PlayerPrefs.SystemSetBool("LoginChoice", true);
                }
                else
                {
                    m_LoggedIn = false;
                    PreviewLabs.PlayerPrefs.SystemSetBool("LoginChoice", false);
                }
            });
        }
    }
        
        
    void IAchievementIntegration.ShutDown()
    {
    }
        
    void IAchievementIntegration.Reset()
    {
            
    }
        
    void IAchievementIntegration.LogIn()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                m_LoggedIn = true;
                PreviewLabs.PlayerPrefs.SystemSetBool("LoginChoice", true);
            }
            else
            {
                m_LoggedIn = false;
                PreviewLabs.PlayerPrefs.SystemSetBool("LoginChoice", false);
            }
        });
    }
        
    void IAchievementIntegration.LogOut()
    {
        // Signing out also clears the stored choice, so the next Initialize will not sign in
        // automatically.
        PlayGamesPlatform.Instance.SignOut();
        m_LoggedIn = false;
        PreviewLabs.PlayerPrefs.SystemSetBool("LoginChoice", false);
    }
        
    void IAchievementIntegration.UpdateAchievementProgress(string achievement, float progress)
    {
        if (m_LoggedIn)
        {
            // The cache key joins the achievement name with the player id. For example,
            // "1979_Achi_Ostad" for user "123" gives "1979_Achi_Ostad_123", so progress cached for
            // one account is not read back for another.
            string _achi = achievement + "_" + Social.localUser.id;
            // Values within float tolerance of 1 are snapped to exactly 1. For example, 0.9999999
            // becomes 1, so the report below sends 100 rather than a value just under it.
            if (Mathf.Approximately(progress, 1f))
            {
                progress = 1f;
            }
                
            string AchiID = GetGoogleAchievementID_Progress(achievement);
                        
            // ReportProgress takes a percentage, so the 0–1 fraction is scaled: 0.25 is sent as
            // 25. The callback is empty, and the local cache below is written whether or not the
            // report succeeds.
            Social.ReportProgress(AchiID, progress * 100f, (bool success) =>
                                  {
            });
            // progress get saved here in preferences for later retrieving.
            PreviewLabs.PlayerPrefs.SystemSetFloat(_achi, progress);
            PreviewLabs.PlayerPrefs.Flush();
        }
    }
        
    void IAchievementIntegration.UnlockAchievement(string achievement)
    {
        // One-shot unlocks report 100 percent. Names must come from the second table, because a
        // name found only in the progress table maps to an empty ID here.
        string AchiID = GetGoogleAchievementID(achievement);
        if (m_LoggedIn)
        {
            Social.ReportProgress(AchiID, 100.0f, (bool success) =>
                                  {
            });
        }
    }
        
    /// <summary>
    /// Reads the value that UpdateAchievementProgress cached under the same name-plus-id key rather
    /// than asking the server. It returns 0 when logged out or when nothing was cached.
    /// </summary>
    float IAchievementIntegration.GetAchievementProgress(string achievement)
    {
        if (m_LoggedIn)
        {
            string _achi = achievement + "_" + Social.localUser.id;
            return PreviewLabs.PlayerPrefs.SystemGetFloat(_achi);
        }
        return 0f;
    }
        
        
    void IAchievementIntegration.Update()
    {
            
    }
        
    void IAchievementIntegration.ShowAchievementPage()
    {
        if (m_LoggedIn)
        {
            Social.ShowAchievementsUI();
        } else {
            // When logged out, this prompts sign-in first and opens the achievements UI only after
            // success. The login choice is recorded either way.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    m_LoggedIn = true;
                    PreviewLabs.PlayerPrefs.SystemSetBool("LoginChoice", true);
                    Social.ShowAchievementsUI();
                }
                else
                {
                    m_LoggedIn = false;
                    PreviewLabs.PlayerPrefs.SystemSetBool("LoginChoice", false);
                }
            });
        }
    }
        
    /// <summary>
    /// An empty string stands for not logged in, since the id is returned only while m_LoggedIn is
    /// true.
    /// </summary>
    string IAchievementIntegration.GetID()
    {
        if (m_LoggedIn)
        {
            return Social.localUser.id;
        }
        else
        {
            return string.Empty;
        }

    }

    bool IAchievementIntegration.IsLoggedIn()
    {
        return m_LoggedIn;
    }
        
        
    #endregion
        
        
    #region Utility methods to keep things clean
    //Achievement IDs must return saved IDs from Google Play. Strings must match
    //those saved IDs or achievements will not unlock on device.
        
    private string GetGoogleAchievementID_Progress(string achi)
    {
        // Maps names used with UpdateAchievementProgress, and keys must match exactly, including
        // the space in "1979_Achi_Agha Doktor". An unknown name returns an empty string, which is
        // still passed to ReportProgress.
        switch (achi)
        {
        case "1979_Achi_Ostad":
            return "ACHIEVEMENT_ID_OSTAD";
        case "1979_Achi_Shekamu":
            return "ACHIEVEMENT_ID_SHEKAMU";
        case "1979_Achi_Foozool":
            return "ACHIEVEMENT_ID_FOOZOOL";
        case "1979_Achi_Khodemooni":
            return "ACHIEVEMENT_ID_KHODEMOONI";
        case "1979_Achi_Heepster":
            return "ACHIEVEMENT_ID_HEEPSTER";
        case "1979_Achi_Roshanfekr":
            return "ACHIEVEMENT_ID_ROSHANFEKR";
        case "1979_Achi_Akaas":
            return "ACHIEVEMENT_ID_AKAAS";
        case "1979_Achi_Enghelabi":
            return "ACHIEVEMENT_ID_ENGHELABI";
        case "1979_Achi_Hajji":
            return "ACHIEVEMENT_ID_HAJJI";
        case "1979_Achi_Taghooti":
            return "ACHIEVEMENT_ID_TAGHOOTI";
        case "1979_Achi_Sarbaaz":
            return "ACHIEVEMENT_ID_SARBAAZ";
        case "1979_Achi_Vahshi":
            return "ACHIEVEMENT_ID_VAHSHI";
        case "1979_Achi_Mazloom":
            return "ACHIEVEMENT_ID_MAZLOOM";
        case "1979_Achi_Agha Doktor":
            return "ACHIEVEMENT_ID_AGHA_DOKTOR";
        case "1979_Achi_JamKonandeh":
            return "ACHIEVEMENT_ID_JAMKONANDEH";
        case "1979_Achi_Jaasoos":
            return "ACHIEVEMENT_ID_JAASOOS";
        default:
            return string.Empty;
        }
            
    }
        
    private string GetGoogleAchievementID(string achi)
    {
        // Table for one-shot achievements that UnlockAchievement reports at 100. It shares no
        // names with the progress table, so each achievement name belongs to exactly one reporting
        // path.
        switch (achi)
        {
        case "1979_Achi_Ch01":
            return "ACHIEVEMENT_ID_CH01";
        case "1979_Achi_Ch02":
            return "ACHIEVEMENT_ID_CH02";
        case "1979_Achi_Ch03":
            return "ACHIEVEMENT_ID_CH03";
        case "1979_Achi_Ch04":
            return "ACHIEVEMENT_ID_CH04";
        case "1979_Achi_Ch05":
            return "ACHIEVEMENT_ID_CH05";
        case "1979_Achi_Ch06":
            return "ACHIEVEMENT_ID_CH06";
        case "1979_Achi_Ch07":
            return "ACHIEVEMENT_ID_CH07";
        case "1979_Achi_Ch08":
            return "ACHIEVEMENT_ID_CH08";
        case "1979_Achi_Ch09":
            return "ACHIEVEMENT_ID_CH09";
        case "1979_Achi_Ch10":
            return "ACHIEVEMENT_ID_CH10";
        case "1979_Achi_Ch11":
            return "ACHIEVEMENT_ID_CH11";
        case "1979_Achi_Ch12":
            return "ACHIEVEMENT_ID_CH12";
        case "1979_Achi_Ch13":
            return "ACHIEVEMENT_ID_CH13";
        case "1979_Achi_Ch14":
            return "ACHIEVEMENT_ID_CH14";
        case "1979_Achi_Ch15":
            return "ACHIEVEMENT_ID_CH15";
        case "1979_Achi_Ch16":
            return "ACHIEVEMENT_ID_CH16";
        case "1979_Achi_Ch17":
            return "ACHIEVEMENT_ID_CH17";
        case "1979_Achi_Ch18":
            return "ACHIEVEMENT_ID_CH18";
        case "1979_Achi_Ch19":
            return "ACHIEVEMENT_ID_CH19";
            
            
        case "1979_Achi_Baradar":
            return "ACHIEVEMENT_ID_BARADAR";
        case "1979_Achi_Doshman":
            return "ACHIEVEMENT_ID_DOSHMAN";
        case "1979_Achi_Namard":
            return "ACHIEVEMENT_ID_NAMARD";
        case "1979_Achi_Pahlevoon":
            return "ACHIEVEMENT_ID_PAHLEVOON";
            
        default:
            return string.Empty;
        }
    }
    #endregion
}
