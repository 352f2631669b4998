using UnityEngine;

/// <summary>
/// Position and alignment codes never overlap, so one int can hold either kind.
/// </summary>
public class AdMobBannerGravity {


	// Banner position. Possible values are TOP or BOTTOM.
	public static int TOP = 0;
	public static int BOTTOM = 1;
	
	// Banner horizontal alignment. Possible values are LEFT, RIGHT and CENTER.
	/// <summary>
	/// Alignment codes start at 2, after the two position codes.
	/// </summary>
	public static int LEFT = 2;
	public static int RIGHT = 3;
	public static int CENTER = 4;


}
