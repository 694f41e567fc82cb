/// <summary>
/// Base of every table row; TableManager keys the rows by GetKey.
/// </summary>
public abstract class AbstractData
{
    public abstract string GetKey();
}
