/*
 * Saves and loads progress as a Google Play saved-games snapshot. CreateNewSnapshot writes a
 * string under a fixed name, and a successful load puts the snapshot's string in resulted before
 * eCtrl.LoadGame runs.
 */
using UnityEngine;

public class SavedGamesMan : MonoBehaviour
{
    public EventController eCtrl;
    //Last save loaded from Google Play
    public static string resulted;

    private const string SnapshotName = "TringleSave";

    private void OnEnable()
    {
        GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;
    }

    public void CreateNewSnapshot(string data)
    {
        GooglePlaySavedGamesManager.instance.CreateNewSnapshot(SnapshotName, "Tringle progress", data);
    }

    private void ActionGameSaveLoaded(GP_SpanshotLoadResult result)
    {
        // A failed load leaves resulted unchanged and does not call LoadGame.
        if (result.isSuccess)
        {
            resulted = result.Snapshot.stringData;
            eCtrl.LoadGame();
        }
    }

    private void OnDisable()
    {
        GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
    }
}
