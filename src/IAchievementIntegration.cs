/*
 * Declares what an achievement implementation must provide: start-up and shutdown, progress and
 * unlocking per achievement, login state, and an Update hook.
 */
using UnityEngine;

public interface IAchievementIntegration
{
    void Initialize();
    void ShutDown();
    void Reset();
    void UpdateAchievementProgress(string achievement, float progress);
    void UnlockAchievement(string achievement);
    float GetAchievementProgress(string achievement);
    void ShowAchievementPage();
    string GetID();
    bool IsLoggedIn();
    void Update();
    void LogIn();
    void LogOut();
}
