/// <summary>
/// A stream post handed to the native Facebook side; nothing reads more of it.
/// </summary>
public interface IFBPostStream
{
}
