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

        /// <summary> The build's channel id (getChannelId): a host setting. </summary>
        public static string ChannelId = "0000000";

        /// <summary>
        /// The server's switches, the JSON that getPacksListT answers to its callback: a host setting. null: the server
        /// sends no answer.
        /// </summary>
        public static string PacksList;

        /// <summary> The calls that answer nothing (pages, counters), the packs list and the CD keys, one line each, for tests to read. </summary>
        public static readonly List<string> Calls = new List<string>();

        internal static object CallStatic(string method, object[] args)
        {
            switch (method)
            {
                case "getCDKeyT":
                    // getCDKeyT(key, callback): every key is refused.
                    JavaCallLog.Record(Calls, JavaName, method, args);
                    EngineHost.SendMessage(CallbackObject, (string)args[1], "{\"status\":0}");
                    return null;
                case "getPacksListT":
                    // getPacksListT(callback): the switches given, if any.
                    JavaCallLog.Record(Calls, JavaName, method, args);
                    if (PacksList != null)
                    {
                        EngineHost.SendMessage(CallbackObject, (string)args[0], PacksList);
                    }
                    return null;
                case "getChannelId":
                    return ChannelId;
                case "getUid":
                    return "0";
            }
            // showKefu, getAdPage, getMailPage, getSignPage: nothing. initAPIT and the setPlayer* counters: accepted.
            // getNeverReadMailNum 0, getActivityPage false. Each is written as one line, as the SDK's own log shows it.
            return JavaCallLog.Record(Calls, JavaName, method, args);
        }
    }
}
