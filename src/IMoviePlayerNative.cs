/// <summary>
/// Platform hook that starts playback of a named movie file with its extension.
/// </summary>
public interface IMoviePlayerNative
{
	void doPlayMovie(string fileName, string fileExtension);
}
