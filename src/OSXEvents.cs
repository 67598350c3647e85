/*
 * Raises one of two static events whenever its matching public method is called, so handlers added
 * to those events run.
 */
using UnityEngine;
public static class OSXEvents
{
    public static event OSXEvents_Delegate ApplicationDidBecomeKeyEvent;
    public static event OSXEvents_Delegate ApplicationDidResignKeyEvent;

    public static void ApplicationDidBecomeKey()
    {
        // A null event means no handler is subscribed, and invoking it would throw a
        // NullReferenceException.
        if (ApplicationDidBecomeKeyEvent != null)
        {
            ApplicationDidBecomeKeyEvent();
        }
    }

    public static void ApplicationDidResignKey()
    {
        if (ApplicationDidResignKeyEvent != null)
        {
            ApplicationDidResignKeyEvent();
        }
    }
}
