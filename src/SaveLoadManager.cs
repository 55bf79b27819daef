/*
 * Collects every ILoadSave component in the scene into one DataToLoadSave and writes it as JSON to
 * save.json under the persistent data path. At Start it reads that file back and hands the same
 * data object to each of those components. If there is no file, nothing is loaded and every part
 * keeps its starting state.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Saves every ILoadSave of the scene into one JSON file and loads them from it at start.
/// </summary>
public class SaveLoadManager : MonoBehaviour
{
    public static SaveLoadManager Instance { get; private set; }

    /// <summary>
    /// DataToLoadSave and Item keep their data in public fields, which System.Text.Json skips
    /// unless IncludeFields is set.
    /// </summary>
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    private static string SavePath => Path.Combine(Application.persistentDataPath, "save.json");

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        if (!File.Exists(SavePath))
            return;

        DataToLoadSave data = JsonSerializer.Deserialize<DataToLoadSave>(File.ReadAllText(SavePath), options);
        // Every ILoadSave reads from this one shared object, so each takes only its own part of
        // it.
        foreach (ILoadSave loadSave in FindObjectsOfType<MonoBehaviour>().OfType<ILoadSave>())
        {
            loadSave.LoadData(data);
        }
    }

    public void SaveGame()
    {
        DataToLoadSave data = new DataToLoadSave();
        foreach (ILoadSave loadSave in FindObjectsOfType<MonoBehaviour>().OfType<ILoadSave>())
        {
            // The data is passed by ref, so a part may replace the whole object and later parts
            // then write into the new one.
            loadSave.SaveData(ref data);
        }

        File.WriteAllText(SavePath, JsonSerializer.Serialize(data, options));
    }
}
