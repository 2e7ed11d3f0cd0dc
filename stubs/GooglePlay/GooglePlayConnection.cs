// Stand-in for Stan's Assets' GooglePlayConnection (sign-in to Google Play games services, which
// always succeeds) and the results that the Google Play stand-ins report.
using System;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayResult
{
    public bool isSuccess;
}

public class GooglePlayConnectionResult
{
    public bool IsSuccess;
    // As Google's ConnectionResult: 0 is success.
    public int code;
}

public class GooglePlayConnection
{
    static GooglePlayConnection current;

    public static GPConnectionState State { get; private set; }

    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    static GooglePlayConnection() { Host.Resetting += Reset; }

    static void Reset()
    {
        current = null;
        State = GPConnectionState.STATE_DISCONNECTED;
        ActionConnectionResultReceived = null;
    }

    public static GooglePlayConnection instance
    {
        get
        {
            if (current == null) current = new GooglePlayConnection();
            return current;
        }
    }

    public static GooglePlayConnection Instance { get { return instance; } }

    // Signs in with the device's account.
    public void Connect() { Connect(GooglePlayManager.DeviceAccount); }

    /// <summary>
    /// Succeeds at once here; the plugin connects in the background and may fail.
    /// </summary>
    public void Connect(string account)
    {
        State = GPConnectionState.STATE_CONNECTED;
        Debug.Log("GooglePlay: connected as " + (account == "" ? "(no account)" : account));
        GooglePlayConnectionResult result = new GooglePlayConnectionResult();
        result.IsSuccess = true;
        result.code = 0;
        if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(result);
    }
}
