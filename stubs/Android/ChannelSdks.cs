// Stands in for the channel SDKs' Java classes (Baidu BaiDuSDKAPI, 360 SDK360API, AnZhi AnZhiSDK): each call is accepted,
// written as one line to stdout and kept in the class's Calls list.
using System.Collections.Generic;

namespace com.dorteza.baidusdk.api
{
    public static class BaiDuSDKAPI
    {
        public const string JavaName = "com.dorteza.baidusdk.api.BaiDuSDKAPI";

        /// <summary> Every call received, one line each, for tests to read. </summary>
        public static readonly List<string> Calls = new List<string>();

        internal static object CallStatic(string method, object[] args)
        {
            return JavaCallLog.Record(Calls, JavaName, method, args);
        }
    }
}

namespace com.dorteza.sdk360.api
{
    public static class SDK360API
    {
        public const string JavaName = "com.dorteza.sdk360.api.SDK360API";

        /// <summary> Every call received, one line each, for tests to read. </summary>
        public static readonly List<string> Calls = new List<string>();

        internal static object CallStatic(string method, object[] args)
        {
            return JavaCallLog.Record(Calls, JavaName, method, args);
        }
    }
}

namespace com.dorteza.anzhisdk
{
    public static class AnZhiSDK
    {
        public const string JavaName = "com.dorteza.anzhisdk.AnZhiSDK";

        /// <summary> Every call received, one line each, for tests to read. </summary>
        public static readonly List<string> Calls = new List<string>();

        internal static object CallStatic(string method, object[] args)
        {
            return JavaCallLog.Record(Calls, JavaName, method, args);
        }
    }
}
