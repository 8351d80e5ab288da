/// <summary>
/// What a SaveLoad call does: write the data, read it back, or reset it to the new-game defaults.
/// </summary>
public enum IO_MODE
{
    Save,
    Load,
    DefLoad,
}
