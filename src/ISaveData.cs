/// <summary>
/// Anything that saves, loads and resets its own data through the save keys.
/// </summary>
public interface ISaveData
{
    void SaveLoad(IO_MODE mode);
}
