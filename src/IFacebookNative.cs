/// <summary>
/// Platform hooks for Facebook: initialize with app id and permissions, post, log out.
/// </summary>
public interface IFacebookNative
{
	void doInitialFB(string appId, string permissions);
	void doPostToWall(IFBPostStream postStream, int postId);
	void doLogout();
}
