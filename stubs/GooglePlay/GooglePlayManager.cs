// Stand-in for Stan's Assets' GooglePlayManager: the device's Google accounts (one, from the
// TRINGLE_ACCOUNT setting), and achievements and leaderboards, which print a line; unlocking and
// submitting are done only when connected.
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

    /// <summary>
    /// The accounts list is refilled and its handlers run before this call returns, where the
    /// plugin asks Android for the accounts and raises the event later from the native side.
    /// </summary>
    public void RetrieveDeviceGoogleAccounts()
    {
        deviceGoogleAccountList.Clear();
        if (DeviceAccount != "") deviceGoogleAccountList.Add(DeviceAccount);
        Debug.Log("GooglePlay: device accounts: " + (deviceGoogleAccountList.Count > 0 ? DeviceAccount : "none"));
        if (ActionAvailableDeviceAccountsLoaded != null) ActionAvailableDeviceAccountsLoaded(deviceGoogleAccountList);
    }

    static bool Connected { get { return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED; } }

    public void UnlockAchievementById(string achievementId)
    {
        if (Connected) Debug.Log("GooglePlay: achievement " + achievementId + " unlocked");
        else Debug.Log("GooglePlay: achievement " + achievementId + " not unlocked, not connected");
    }

    public void SubmitScoreById(string leaderboardId, long score)
    {
        if (Connected) Debug.Log("GooglePlay: score " + score + " submitted to leaderboard " + leaderboardId);
        else Debug.Log("GooglePlay: score " + score + " not submitted, not connected");
    }

    public void ShowAchievementsUI() { Debug.Log("GooglePlay: achievements shown"); }

    public void ShowLeaderBoardById(string leaderboardId) { Debug.Log("GooglePlay: leaderboard " + leaderboardId + " shown"); }
}
