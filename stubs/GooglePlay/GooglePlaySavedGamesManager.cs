// Stand-in for Stan's Assets' GooglePlaySavedGamesManager: saved-game snapshots kept in savedgames.json
// in Application.persistentDataPath, beside the prefs, so that they last between launches; saved only
// when connected.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class GP_SnapshotMeta
{
    public string Title;
    public string Description;
}

public class GP_Snapshot
{
    public GP_SnapshotMeta meta;
    public string stringData;
}

public class GP_SpanshotLoadResult : GooglePlayResult
{
    public GP_Snapshot Snapshot;
}

public class GooglePlaySavedGamesManager
{
    static GooglePlaySavedGamesManager current;

    public static event Action<GooglePlayResult> ActionAvailableGameSavesLoaded;
    public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded;

    public List<GP_SnapshotMeta> AvailableGameSaves = new List<GP_SnapshotMeta>();

    static GooglePlaySavedGamesManager() { Host.Resetting += Reset; }

    static void Reset()
    {
        current = null;
        ActionAvailableGameSavesLoaded = null;
        ActionGameSaveLoaded = null;
    }

    public static GooglePlaySavedGamesManager instance
    {
        get
        {
            if (current == null) current = new GooglePlaySavedGamesManager();
            return current;
        }
    }

    static string FilePath { get { return Path.Combine(Application.persistentDataPath, "savedgames.json"); } }

    static List<GP_Snapshot> ReadSnapshots()
    {
        if (!File.Exists(FilePath)) return new List<GP_Snapshot>();
        return JsonConvert.DeserializeObject<List<GP_Snapshot>>(File.ReadAllText(FilePath)) ?? new List<GP_Snapshot>();
    }

    // Lists the snapshots; it fails when not signed in.
    public void LoadAvailableSavedGames()
    {
        GooglePlayResult result = new GooglePlayResult();
        result.isSuccess = GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED;
        if (result.isSuccess) {
            AvailableGameSaves = new List<GP_SnapshotMeta>();
            foreach (GP_Snapshot snapshot in ReadSnapshots()) AvailableGameSaves.Add(snapshot.meta);
            Debug.Log("GooglePlay: " + AvailableGameSaves.Count + " saved games");
        } else {
            Debug.Log("GooglePlay: saved games not listed, not connected");
        }
        // The event fires before this method returns in this stub, while the library answers
        // later, once Google Play Games replies.
        if (ActionAvailableGameSavesLoaded != null) ActionAvailableGameSavesLoaded(result);
    }

    public void LoadSpanshotByName(string name)
    {
        GP_SpanshotLoadResult result = new GP_SpanshotLoadResult();
        result.Snapshot = ReadSnapshots().Find(s => s.meta.Title == name);
        result.isSuccess = result.Snapshot != null;
        Debug.Log("GooglePlay: snapshot " + name + (result.isSuccess ? " loaded" : " not found"));
        if (ActionGameSaveLoaded != null) ActionGameSaveLoaded(result);
    }

    // Stores the snapshot, in place of one of the same name.
    public void CreateNewSnapshot(string name, string description, string data)
    {
        if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED) {
            Debug.Log("GooglePlay: snapshot " + name + " not saved, not connected");
            return;
        }
        GP_Snapshot snapshot = new GP_Snapshot();
        snapshot.meta = new GP_SnapshotMeta();
        snapshot.meta.Title = name;
        snapshot.meta.Description = description;
        snapshot.stringData = data;
        List<GP_Snapshot> snapshots = ReadSnapshots();
        int index = snapshots.FindIndex(s => s.meta.Title == name);
        if (index >= 0) snapshots[index] = snapshot;
        else snapshots.Add(snapshot);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, JsonConvert.SerializeObject(snapshots, Formatting.Indented));
        Debug.Log("GooglePlay: snapshot " + name + " saved (" + description + ")");
    }
}
