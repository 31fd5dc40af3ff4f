// Stands in for the log SDKs' Java classes (com.dorteza...LogAPI, com.joym...LogAPI, com.joym.PaymentSdkV2.PaymentJoy.setMapid):
// each call is accepted, written as one line to stdout and kept in the class's Calls list.
using System.Collections.Generic;

namespace com.dorteza.gamecenter.sdk.offline.api
{
    public static class LogAPI
    {
        public const string JavaName = "com.dorteza.gamecenter.sdk.offline.api.LogAPI";

        /// <summary> Every call received, one line each ("class.method(args)"), for tests to read. </summary>
        public static readonly List<string> Calls = new List<string>();

        internal static object CallStatic(string method, object[] args)
        {
            return JavaCallLog.Record(Calls, JavaName, method, args);
        }
    }
}

namespace com.joym.gamecenter.sdk.offline.api
{
    public static class LogAPI
    {
        public const string JavaName = "com.joym.gamecenter.sdk.offline.api.LogAPI";

        /// <summary> Every call received, one line each ("class.method(args)"), for tests to read. </summary>
        public static readonly List<string> Calls = new List<string>();

        internal static object CallStatic(string method, object[] args)
        {
            return JavaCallLog.Record(Calls, JavaName, method, args);
        }
    }
}

namespace com.joym.PaymentSdkV2
{
    public static class PaymentJoy
    {
        public const string JavaName = "com.joym.PaymentSdkV2.PaymentJoy";

        /// <summary> Every call received (setMapid), one line each, for tests to read. </summary>
        public static readonly List<string> Calls = new List<string>();

        internal static object CallStatic(string method, object[] args)
        {
            return JavaCallLog.Record(Calls, JavaName, method, args);
        }
    }
}
