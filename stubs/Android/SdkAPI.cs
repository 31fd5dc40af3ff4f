// Stands in for the platform SDK's Java class com.joym.gamecenter.sdk.offline.api.SdkAPI, whose server can't be had.
using System.Collections.Generic;
using UnityEngine;

namespace com.joym.gamecenter.sdk.offline.api
{
    public static class SdkAPI
    {
        public const string JavaName = "com.joym.gamecenter.sdk.offline.api.SdkAPI";

        /// <summary> The object the SDK's callbacks go to (UnitySendMessage): the one holding AldeniaManager. </summary>
        public const string CallbackObject = "AldeniaManager";

        /// <summary> The calls that answer nothing (pages, counters), one line each, for tests to read. </summary>
        public static readonly List<string> Calls = new List<string>();

        internal static object CallStatic(string method, object[] args)
        {
            switch (method)
            {
                case "getCDKeyT":
                    // getCDKeyT(key, callback): every key is refused.
                    EngineHost.SendMessage(CallbackObject, (string)args[1], "{\"status\":0}");
                    return null;
                case "getChannelId":
                    return "0000000";
                case "getUid":
                    return "0";
            }
            // getPacksListT: no answer (no server config arrives). showKefu, getAdPage, getMailPage, getSignPage:
            // nothing. initAPIT and the setPlayer* counters: accepted. getNeverReadMailNum 0, getActivityPage false.
            // Each is written as one line, as the SDK's own log shows it.
            return JavaCallLog.Record(Calls, JavaName, method, args);
        }
    }
}
