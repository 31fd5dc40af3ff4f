using System.Collections;
using UnityEngine;

public partial class StepLoggerManager
{
    /// <summary>
    /// 读取配置: takes the version, app id and channel id that Awake found no saved value for from
    /// Resources/StepLoggerConfig (key=value lines), and the device id as imei if there is none.
    /// The fields are set at once, so a step sent in the same frame carries them; they are saved a
    /// frame later, after the rest of Awake has read versionCode and imei from the Android device.
    /// </summary>
    private IEnumerator ReadConfig()
    {
        TextAsset config = Resources.Load("StepLoggerConfig") as TextAsset;
        if (config != null)
        {
            string[] lines = config.text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string[] keyValue = lines[i].Split('=');
                if (keyValue.Length != 2)
                {
                    continue;
                }
                string key = keyValue[0].Trim();
                string value = keyValue[1].Trim();
                if (key == "version" && version <= 0)
                {
                    int.TryParse(value, out version);
                }
                else if (key == "appId" && string.IsNullOrEmpty(appId))
                {
                    appId = value;
                }
                else if (key == "channelId" && string.IsNullOrEmpty(channelId))
                {
                    channelId = value;
                }
            }
        }
        if (string.IsNullOrEmpty(imei))
        {
            imei = SystemInfo.deviceUniqueIdentifier;
        }

        yield return null;

        PlayerPrefs.SetString("version", version.ToString());
        PlayerPrefs.SetString("appId", appId);
        PlayerPrefs.SetString("channelId", channelId);
        PlayerPrefs.SetString("imei", imei);
        PlayerPrefs.Save();
    }
}
