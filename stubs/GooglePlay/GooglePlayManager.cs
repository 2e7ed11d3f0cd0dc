// Stand-in for Stan's Assets' GooglePlayManager: the device's Google accounts (one, from the
// TRINGLE_ACCOUNT setting), and achievements and leaderboards, which print a line.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayManager
{
    static GooglePlayManager current;

    public static event Action<List<string>> ActionAvailableDeviceAccountsLoaded;

    public List<string> deviceGoogleAccountList = new List<string>();

    static GooglePlayManager() { Host.Resetting += Reset; }

    static void Reset()
    {
        current = null;
        ActionAvailableDeviceAccountsLoaded = null;
    }

    public static GooglePlayManager instance
    {
        get
        {
            if (current == null) current = new GooglePlayManager();
            return current;
        }
    }

    // TRINGLE_ACCOUNT, else player@example.com; set empty, the device has no account.
    internal static string DeviceAccount
    {
        get { return Environment.GetEnvironmentVariable("TRINGLE_ACCOUNT") ?? "player@example.com"; }
    }

    public void RetrieveDeviceGoogleAccounts()
    {
        deviceGoogleAccountList.Clear();
        if (DeviceAccount != "") deviceGoogleAccountList.Add(DeviceAccount);
        Debug.Log("GooglePlay: device accounts: " + (deviceGoogleAccountList.Count > 0 ? DeviceAccount : "none"));
        if (ActionAvailableDeviceAccountsLoaded != null) ActionAvailableDeviceAccountsLoaded(deviceGoogleAccountList);
    }

    public void UnlockAchievementById(string achievementId)
    {
        Debug.Log("GooglePlay: achievement " + achievementId + " unlocked");
    }

    public void SubmitScoreById(string leaderboardId, long score)
    {
        Debug.Log("GooglePlay: score " + score + " submitted to leaderboard " + leaderboardId);
    }

    public void ShowAchievementsUI() { Debug.Log("GooglePlay: achievements shown"); }

    public void ShowLeaderBoardById(string leaderboardId) { Debug.Log("GooglePlay: leaderboard " + leaderboardId + " shown"); }
}
