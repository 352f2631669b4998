/*
 * Reports the system language, which is always the fixed code "en".
 */
using UnityEngine;

public class LocalizationPlugin 
{
    public static string GetSystemLanguage()
    {
        return GetNativeSystemLanguage();
    }
    public static string GetNativeSystemLanguage()
    {
        return "en";
    }
    
}
