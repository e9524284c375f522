/*
 * Records a LoadSceneType at construction: Map when CaltaDex.StatusManager.isGameDisplay is true
 * and Adventure otherwise. It also builds a MapSaveList from MapListManager.Instance at that same
 * moment.
 */
using Labyrinth;

public class SaveListManager
{
    public enum LoadSceneType
    {
        Adventure,
        Map,
    }

    /// <summary>
    /// Holds the enum's int value (Adventure 0, Map 1), and IsAdventure and IsMap compare against
    /// the same casts.
    /// </summary>
    public int loadSceneType { get; private set; }
    public MapSaveList mapSaveList { get; private set; }

    public SaveListManager()
    {
        if (CaltaDex.StatusManager.isGameDisplay)
        {
            loadSceneType = (int)LoadSceneType.Map;
        }
        else
        {
            loadSceneType = (int)LoadSceneType.Adventure;
        }

        mapSaveList = new MapSaveList(MapListManager.Instance);
    }

    public bool IsAdventure()
    {
        return loadSceneType == (int)LoadSceneType.Adventure;
    }

    public bool IsMap()
    {
        return loadSceneType == (int)LoadSceneType.Map;
    }
}
