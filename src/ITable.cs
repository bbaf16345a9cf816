/// <summary>
/// A table loaded from one or more sheet exports. Reset clears the rows and the ready flags, Load
/// requests the sheets and fills the rows when they arrive.
/// </summary>
public interface ITable
{
    void Reset();
    void Load();
}
