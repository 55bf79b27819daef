/// <summary>
/// A part of the game that writes itself into the saved game and reads itself back.
/// </summary>
public interface ILoadSave
{
    void LoadData(DataToLoadSave data);
    void SaveData(ref DataToLoadSave data);
}
