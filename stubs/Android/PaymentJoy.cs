// Stands in for the billing SDK's Java class com.dorteza.PaymentSdkV2.PaymentJoy, as on a device where no payment can be made.
// Its charges, exits and more-games calls are written as one line to stdout and kept in Calls.
using System.Collections.Generic;
using UnityEngine;

namespace com.dorteza.PaymentSdkV2
{
    public static class PaymentJoy
    {
        public const string JavaName = "com.dorteza.PaymentSdkV2.PaymentJoy";

        /// <summary>
        /// For tests only: a test sets it to true in its own code to make doCharge answer "1" (paid), and sets it back
        /// to false. Nothing else sets it; by default every charge answers "2" (unpaid).
        /// </summary>
        public static bool AnswerPaid = false;

        /// <summary> The device's SIM card as getPcardType answers it ("CM", "CU", "CT", "NOSIM"): a host setting. </summary>
        public static string PcardType = "NOSIM";

        /// <summary> doCharge (with its answer), exitGame and startMoreGame, one line each, for tests to read. </summary>
        public static readonly List<string> Calls = new List<string>();

        /// <summary> The object named by setHandleName ("JavaInterface"), which gets handleResult. </summary>
        static string handleName;

        internal static object CallStatic(string method, object[] args)
        {
            switch (method)
            {
                case "setHandleName":
                    handleName = (string)args[0];
                    return null;
                case "doCharge":
                    // The answer goes by UnitySendMessage, as the device's. Payment.SetBuy has stored its callbacks and
                    // charge point before calling doCharge, so it is sent at once.
                    string answer = AnswerPaid ? "1" : "2";
                    JavaCallLog.Record(Calls, JavaName, method, args, answer);
                    EngineHost.SendMessage(handleName, "handleResult", answer);
                    return null;
                case "exitGame":
                    JavaCallLog.Record(Calls, JavaName, method, args);
                    EngineHost.Quit();
                    return null;
                case "startMoreGame":
                    return JavaCallLog.Record(Calls, JavaName, method, args);
                case "getPcardType":
                    return PcardType;
                case "IsHaveInternet":
                    return EngineHost.InternetReachable;
                case "isMusicon":
                    return true;
                case "getPayType":
                    return string.Empty;
                case "getaboutstr":
                    return "关于本游戏（计费SDK替身的文本）";
                case "gethelpstr":
                    return "游戏帮助（计费SDK替身的文本）";
            }
            // onCreate, pause, initOperator, setMobileNet: accepted.
            // haveMoreGame, isCT, isCMuser, getBwc: false; getResult: 0 (the bridge gives the type's default).
            return null;
        }
    }
}
