using System.Collections.Generic;

/// <summary>
/// The saved game: the progress record, bag, equipment, artifacts with their counts, and whether a
/// game has been started.
/// </summary>
public class DataToLoadSave
{
    public int[] PIPArray = new int[7];
    public Item[] ListOfItems = new Item[16];
    public Item[] ListOfEquipment = new Item[3];
    public List<int> whichArtifacts = new List<int>();
    public List<int> artifactsCount = new List<int>();
    public bool started;
}
