/*
 * Static facade that routes analytics calls to a Java tracker class through Unity's Android
 * bridge. Init must run before any other method: it creates the MyGoogleAnalytics instance held in
 * ga, and TrackEvent, TrackPageView, SetCustomVariableAtIndex and StopTrack all dereference ga
 * without a null check. MyGoogleAnalytics passes each call on to a static method of the Java
 * class, building an AndroidJavaClass for that one call and disposing it afterwards.
 */
using System;              
using UnityEngine;

public class GoogleAnalytics
{
    /// <summary>
    /// Shared by every static method below; it stays null until Init is called.
    /// </summary>
    static IGoogleAnalytics ga = null;
    public GoogleAnalytics()
    {
    }

    static public void Init(string AccountID,string PageName)
    {
        // The instance is created only on the first Init, so repeated calls reuse it, but each
        // call still starts the tracker again with the given account and page.
        if (ga == null) ga = new MyGoogleAnalytics();
        ga.StartTrackerWithAccountID(AccountID, PageName);
    }

    static public void TrackEvent(string sCategory,string sAction,string sLabel,int iValue)
    {
        ga.TrackEvent(sCategory, sAction, sLabel, iValue);
    }
    static public void TrackPageView(string pageurl) {
        ga.TrackPageView(pageurl);
    }
    static public void SetCustomVariableAtIndex(int index,string name,string svalue) {
        ga.SetCustomVariableAtIndex(index, name, svalue);
    }
    static public void StopTrack() {
        ga.StopTrack();
    }
}

class MyGoogleAnalytics : IGoogleAnalytics
{
    /// <summary>
    /// Every forwarded call looks up the Java class by this fully qualified name.
    /// </summary>
    const string nativeJavaClassName = "com.UnityGoogleAnalyticsPlugin.GoogleAnalyticsPlugin";

    public MyGoogleAnalytics()
    {
    }

    public void StartTrackerWithAccountID(String AccountID, String PageName)
    {
        // Attaches the calling thread to the Java VM so the JNI call below also works off Unity's
        // main thread.
        AndroidJNI.AttachCurrentThread();
        using (AndroidJavaClass javaClass = new AndroidJavaClass(nativeJavaClassName))
        {
            // The bool returned by the Java method is not read.
            javaClass.CallStatic<bool>("StartTrackerWithAccountID", AccountID, PageName);
        }
    }

    public void TrackEvent(string sCategory, string sAction, string sLabel, int iValue)
    {
        AndroidJNI.AttachCurrentThread();
        using (AndroidJavaClass javaClass = new AndroidJavaClass(nativeJavaClassName))
        {
            javaClass.CallStatic<bool>("TrackeEvent", sCategory, sAction, sLabel, iValue);
        }
    }
   
    public void StopTrack()
    {
        AndroidJNI.AttachCurrentThread();
        using (AndroidJavaClass javaClass = new AndroidJavaClass(nativeJavaClassName))
        {
            javaClass.CallStatic("StopTracker");
        }
    }
    #region IGoogleAnalytics implementation


    public void TrackPageView(string pageurl)
    {
        AndroidJNI.AttachCurrentThread();
        using (AndroidJavaClass javaClass = new AndroidJavaClass(nativeJavaClassName))
        {
            javaClass.CallStatic<bool>("TrackPageView", pageurl);
        }
    }

    public void SetCustomVariableAtIndex(int index, string name, string value)
    {
        AndroidJNI.AttachCurrentThread();
        using (AndroidJavaClass javaClass = new AndroidJavaClass(nativeJavaClassName))
        {
            javaClass.CallStatic<bool>("SetCustomVariableAtIndex", index, name, value);
        }
    }

    #endregion
}
