/*
 * In Awake, gives each pref entry a GraphicRaycaster if it lacks one. It also sets every Renderer
 * under it, inactive ones included, to its Canvas's sortingOrder plus one. Each entry must have a
 * Canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetFormOrderLayer : MonoBehaviour {

    public Transform[] pref;

    void Awake()
    {
        for (int i = 0; i < pref.Length; i++)
        {
            Canvas tempC=pref[i].GetComponent<Canvas>();
            if (pref[i].GetComponent<GraphicRaycaster>() == null)
            {
                pref[i].gameObject.AddComponent<GraphicRaycaster>();
            }

            Renderer[] trens = pref[i].GetComponentsInChildren<Renderer>(true);
            int tempI = tempC.sortingOrder + 1;
            for (int j = 0; j < trens.Length; j++)
            {
                trens[j].sortingOrder = tempI;
            }
        }
    }
}
