using System;

[Serializable]
public class AppConfig : Singleton<AppConfig>, ISaveData
{
    // セーブ・ロード実装
    public void SaveLoad(IO_MODE mode)
    {
        switch (mode)
        {
            case IO_MODE.Save:
                // The key uses app's _DataKey as a prefix together with a fixed "AppConfig"
                // suffix.
                BayatGames.SaveGameFree.SaveGame.Save<AppConfig>(app.Ins._DataKey + "AppConfig", AppConfig.Ins);
                break;
            case IO_MODE.Load:
                var dataload = BayatGames.SaveGameFree.SaveGame.Load<AppConfig>(app.Ins._DataKey + "AppConfig");
                // Loading hands data to _localcopy, which has an empty body, so the current
                // settings are left as they are.
                AppConfig.Ins._localcopy(dataload);
                break;
            case IO_MODE.DefLoad:
                // A new AppConfig with default values goes through the same copy step.
                _localcopy(new AppConfig());
                break;
            default:
                break;
        }
    }

    void _localcopy(AppConfig dataload)
    {

    }



}
