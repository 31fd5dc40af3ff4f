using UnityEngine;

/// <summary>
/// Keeps a road prefab's baked lightmaps with the prefab. WeatherMgr swaps m_Lightmaps[0] for the
/// weather's lightmap and calls doApply, which makes them the scene's lightmaps.
/// </summary>
public class PrefabLightmapData : MonoBehaviour
{
    public Texture2D[] m_Lightmaps;

    /// <summary>
    /// 应用烘焙贴图: replaces the scene's lightmaps with this prefab's, index for index.
    /// </summary>
    public void doApply()
    {
        LightmapData[] lightmaps = new LightmapData[m_Lightmaps.Length];
        for (int i = 0; i < m_Lightmaps.Length; i++)
        {
            lightmaps[i] = new LightmapData();
            lightmaps[i].lightmapFar = m_Lightmaps[i];
        }
        LightmapSettings.lightmaps = lightmaps;
    }
}
