/// <summary>
/// The analytics calls GoogleAnalytics hands on to its native implementation.
/// </summary>
public interface IGoogleAnalytics
{
	void StartTrackerWithAccountID(string AccountID, string PageName);
	void TrackEvent(string sCategory, string sAction, string sLabel, int iValue);
	void TrackPageView(string pageurl);
	void SetCustomVariableAtIndex(int index, string name, string value);
	void StopTrack();
}
