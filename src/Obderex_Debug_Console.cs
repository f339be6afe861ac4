/*
 * Prefixes messages with "Debug: " and logs them only while Obderex_Debug_Controller.instance
 * reports IsInDebugMode.
 */
using UnityEngine;

public static class Obderex_Debug_Console
{
    public static void Log(string Message)
    {
        if (Obderex_Debug_Controller.instance.IsInDebugMode)
        {
            Debug.Log("Debug: " + Message);
        }
    }

    /// <summary>
    /// A one-argument call binds to the other overload; a null Context logs without a context
    /// object.
    /// </summary>
    public static void Log(string Message, Object Context = null)
    {
        if (Obderex_Debug_Controller.instance.IsInDebugMode)
        {
            if (Context == null)
            {
                Debug.Log("Debug: " + Message);
            }
            else
            {
                Debug.Log("Debug: " + Message, Context);
            }
        }
    }
}
