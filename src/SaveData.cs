using System;

[Serializable]
public class SaveData : Singleton<SaveData>, ISaveData
{
    // 2)セーブ・ロード実装
    public void SaveLoad(IO_MODE mode)
    {
        switch (mode)
        {
            case IO_MODE.Save:
                // The key is prefixed with app's _DataKey so separate data sets do not share save
                // entries.
                BayatGames.SaveGameFree.SaveGame.Save<SaveData>(SingletonMonoBehaviour<app>.Ins._DataKey + "leveldata", Singleton<SaveData>.Ins);
                break;
            case IO_MODE.Load:
                var dataload = BayatGames.SaveGameFree.SaveGame.Load<SaveData>(SingletonMonoBehaviour<app>.Ins._DataKey + "leveldata");
                // The loaded object is passed to _localcopy, which copies no fields, so the
                // singleton keeps its values.
                Singleton<SaveData>.Ins._localcopy(dataload);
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
