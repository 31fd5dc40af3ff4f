// Stands in for the Android log output (logcat) of the Java SDKs that only record calls: writes each call as one line to stdout.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary> Formats a Java call as one line, prints it and keeps it in the class's list. </summary>
internal static class JavaCallLog
{
    /// <summary>
    /// Prints "className.method(arg, ...)" (and " -> answer" where the call has one), adds the same line to calls, and
    /// answers null (void / the default).
    /// </summary>
    internal static object Record(List<string> calls, string className, string method, object[] args, string answer = null)
    {
        var parts = new List<string>();
        if (args != null)
        {
            foreach (object arg in args)
            {
                parts.Add(Format(arg));
            }
        }
        string line = className + "." + method + "(" + string.Join(", ", parts) + ")" + (answer == null ? "" : " -> " + Format(answer));
        lock (calls)
        {
            calls.Add(line);
        }
        System.Console.WriteLine(line);
        return null;
    }

    static string Format(object arg)
    {
        if (arg == null)
        {
            return "null";
        }
        if (arg is string)
        {
            return "\"" + arg + "\"";
        }
        if (arg is bool)
        {
            return (bool)arg ? "true" : "false";
        }
        var javaObject = arg as AndroidJavaObject;
        if (javaObject != null)
        {
            return javaObject.className;
        }
        return System.Convert.ToString(arg, CultureInfo.InvariantCulture);
    }
}
