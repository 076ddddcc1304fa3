/*
 * Formats each message with a parenthesised Time.realtimeSinceStartup prefix, substitutes any
 * values into the message and sends the result to the Unity console. Assert, PauseBreak and Error
 * log errors in every build. Warning and the Debug overloads carry Conditional("UNITY_EDITOR"), so
 * the compiler removes calls to them, including argument evaluation, wherever that symbol is
 * undefined.
 */
using UnityEngine;
using System.Diagnostics;

namespace ColorTwist
{
    //!Logger; warning and debug output only active in editor
    public static class Log
    {
        public static bool Assert(bool comparison, string message = "", params object[] values)
        {
	        if (!comparison)
	        {
		        // The message is appended to the prefix before formatting, so placeholders such as
		        // {0} in the message are filled from values.
		        var extendedMessage = string.Format("(" + Time.realtimeSinceStartup + ") " + message, values);
		        
		        UnityEngine.Debug.LogError(extendedMessage);
	        }

	        // Returns true when the check failed (comparison false) and false when it held.
	        return !comparison;
        }

        public static void PauseBreak(bool comparison, string message = "", params object[] values)
        {
            if (!comparison)
            {
                var extendedMessage = string.Format("(" + Time.realtimeSinceStartup + ") " + message, values);

                UnityEngine.Debug.LogError(extendedMessage);
                // After logging, Debug.Break pauses play mode in the editor at the end of the
                // current frame.
                UnityEngine.Debug.Break();
            }
        }

        public static void Error(string message, params object[] values)
        {
	        var extendedMessage = string.Format("(" + Time.realtimeSinceStartup + ") " + message, values);

	        UnityEngine.Debug.LogError(extendedMessage);
        }

        [Conditional("UNITY_EDITOR")]
        public static void Warning(string message, params object[] values)
        {
	        var extendedMessage = string.Format("(" + Time.realtimeSinceStartup + ") " + message, values);

	        UnityEngine.Debug.LogWarning(extendedMessage);
        }

        [Conditional("UNITY_EDITOR")]
        public static void Debug(string message = "")
        {
	        // With no values, the message is still passed through string.Format, so any braces in
	        // it are read as format items.
	        var extendedMessage = string.Format("(" + Time.realtimeSinceStartup + ") " + message);

	        UnityEngine.Debug.Log(extendedMessage);
        }

        [Conditional("UNITY_EDITOR")]
        public static void Debug(string message, params object[] values)
        {
	        var extendedMessage = string.Format("(" + Time.realtimeSinceStartup + ") " + message, values);

	        UnityEngine.Debug.Log(extendedMessage);
        }

        [Conditional("UNITY_EDITOR")]
        public static void Debug(object obj)
        {
	        
        }
    }
}
