/*
 * Plays the movie through Unity's iPhone API on a black background, cancelled by touch input.
 */
using UnityEngine;

class MoviePlayerPluginNative : IMoviePlayerNative
{
	public void doPlayMovie(string fileName, string fileExtension)
	{
		iPhoneUtils.PlayMovie( fileName + "." + fileExtension,
							   Color.black,
							   iPhoneMovieControlMode.CancelOnInput );
	}
}
