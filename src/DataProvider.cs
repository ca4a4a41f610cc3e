using FENRIREL.JB.Utils.Helper;

/// <summary>
/// Holds the character and stage lists for the selection screens and the gameplay scene. The same
/// arrays are given on every call, so an unlock made on them is kept and saved.
/// </summary>
public class DataProvider : Singleton<DataProvider>
{
    private CharacterItem[] characters;
    private StageItem[] stages;

    /// <summary>
    /// The data helper the lists came from; it saves them back.
    /// </summary>
    private JBDataHelper dataHelper;

    public CharacterItem[] GetCharacterData()
    {
        if (characters == null)
        {
            characters = FindDataHelper().CharacterJsonToData();
        }
        return characters;
    }

    public StageItem[] GetStageData()
    {
        if (stages == null)
        {
            stages = FindDataHelper().StageJsonToData();
        }
        return stages;
    }

    private JBDataHelper FindDataHelper()
    {
        if (dataHelper == null)
        {
            dataHelper = FindObjectOfType<JBDataHelper>();
        }
        return dataHelper;
    }

    private void OnApplicationPause(bool pauseState)
    {
        if (pauseState)
        {
            SaveData();
        }
    }

    private void OnDestroy()
    {
        SaveData();
    }

    /// <summary>
    /// Only lists that were loaded are saved.
    /// </summary>
    private void SaveData()
    {
        if (characters != null)
        {
            dataHelper.SaveState(characters);
        }
        if (stages != null)
        {
            dataHelper.SaveState(stages);
        }
    }
}
