// Stands in for Unity's Java bridge (UnityEngine.AndroidJavaObject / AndroidJavaClass): each call goes by the Java
// class name to that class's stand-in in stubs/Android/; any other class, method or field gives the default of the asked type.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary> Java class name, e.g. "com.dorteza.PaymentSdkV2.PaymentJoy". </summary>
        internal readonly string className;

        internal AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            StaticCall(methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return As<ReturnType>(StaticCall(methodName, args));
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            switch (className)
            {
                case com.unity3d.player.UnityPlayerActivity.JavaName:
                    return As<ReturnType>(com.unity3d.player.UnityPlayerActivity.Call(methodName, args));
            }
            return default(ReturnType);
        }

        /// <summary> No instance field has a stand-in (PackageInfo.versionCode is never reached: there is no package manager). </summary>
        public FieldType Get<FieldType>(string fieldName)
        {
            return default(FieldType);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            switch (className)
            {
                case com.unity3d.player.UnityPlayer.JavaName:
                    return As<FieldType>(com.unity3d.player.UnityPlayer.GetStatic(fieldName));
            }
            return default(FieldType);
        }

        public void Dispose()
        {
        }

        object StaticCall(string methodName, object[] args)
        {
            switch (className)
            {
                case com.dorteza.PaymentSdkV2.PaymentJoy.JavaName:
                    return com.dorteza.PaymentSdkV2.PaymentJoy.CallStatic(methodName, args);
                case com.joym.gamecenter.sdk.offline.api.SdkAPI.JavaName:
                    return com.joym.gamecenter.sdk.offline.api.SdkAPI.CallStatic(methodName, args);
                case com.joym.gamecenter.sdk.offline.api.LogAPI.JavaName:
                    return com.joym.gamecenter.sdk.offline.api.LogAPI.CallStatic(methodName, args);
                case com.dorteza.gamecenter.sdk.offline.api.LogAPI.JavaName:
                    return com.dorteza.gamecenter.sdk.offline.api.LogAPI.CallStatic(methodName, args);
                case com.joym.PaymentSdkV2.PaymentJoy.JavaName:
                    return com.joym.PaymentSdkV2.PaymentJoy.CallStatic(methodName, args);
                case com.dorteza.baidusdk.api.BaiDuSDKAPI.JavaName:
                    return com.dorteza.baidusdk.api.BaiDuSDKAPI.CallStatic(methodName, args);
                case com.dorteza.sdk360.api.SDK360API.JavaName:
                    return com.dorteza.sdk360.api.SDK360API.CallStatic(methodName, args);
                case com.dorteza.anzhisdk.AnZhiSDK.JavaName:
                    return com.dorteza.anzhisdk.AnZhiSDK.CallStatic(methodName, args);
            }
            return null;
        }

        /// <summary> The stand-in's answer when it is of the asked type, else the type's default. </summary>
        static T As<T>(object value)
        {
            if (value is T)
            {
                return (T)value;
            }
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
