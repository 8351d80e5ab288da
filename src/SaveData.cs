using System;

[Serializable]
public class SaveData : Singleton<SaveData>, ISaveData
{
    // セーブ・ロード実装
    public void SaveLoad(IO_MODE mode)
    {
        switch (mode)
        {
            case IO_MODE.Save:
                // The key is prefixed with app's _DataKey so separate data sets do not share save
                // entries.
                BayatGames.SaveGameFree.SaveGame.Save<SaveData>(app.Ins._DataKey + "leveldata", SaveData.Ins);
                break;
            case IO_MODE.Load:
                var dataload = BayatGames.SaveGameFree.SaveGame.Load<SaveData>(app.Ins._DataKey + "leveldata");
                // The loaded object is passed to _localcopy, which copies no fields, so the
                // singleton keeps its values.
                SaveData.Ins._localcopy(dataload);
                break;
            case IO_MODE.DefLoad:
                // Defaults go through the same copy step as a load.
                _localcopy(new SaveData());
                break;
            default:
                break;
        }
    }

    void _localcopy(SaveData dataload)
    {

    }
}
