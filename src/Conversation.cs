/*
 * Shows a timed speech bubble over a world position. conversation picks the dialogue set for the
 * current chapter's target type and the line for the given role. It fills one of two bubbles,
 * moves it over the position and plays the line's audio. After speakSecond, PlaneSpeak hides both
 * bubbles, sets Player.self.isCanShowDialogue and disables this object.
 */
using DG.Tweening;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class Conversation : MonoBehaviour
{
    public Dialoue[] PlayerDialogues;

    public GameObject XiongDa;
    public GameObject XiongEr;

    public Text TextXiongDa;
    public Text TextXiongEr;
    float speakTm;

    [System.Serializable]
    public class Dialoue
    {
        public ChapterTargetType kind;
        public TypeDia[] typeDias;
    }
    [System.Serializable]
    public class TypeDia
    {
        public RoleType type;
        public string word;
        public AudioClip speakAudio;
        public float speakSecond;
    }
    public void conversation(RoleType type, Vector3 position)
    {
        var temp = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
        Dialoue tempDialogue;//图鉴给Animal台词，所以要单独进行判定
        // Resuce_Animal_Mode chapters read the Resuce_Animal entry instead of looking up their
        // own.
        if (temp.chapterType == ChapterTargetType.Resuce_Animal_Mode)
        {
            tempDialogue = PlayerDialogues.Where(q => q.kind == ChapterTargetType.Resuce_Animal).FirstOrDefault();
        }
        else
        {
            tempDialogue = PlayerDialogues.Where(q => q.kind == temp.chapterType).FirstOrDefault();
        }

        // When several lines share a role, the first one in the array is used.
        var dia = tempDialogue.typeDias.Where(q => q.type == type).FirstOrDefault();
        // Any role other than T_Tank (XiongDa) uses the XiongEr bubble.
        if (dia.type == RoleType.T_Tank)
        {
            XiongDa.SetActive(true);
            XiongEr.SetActive(false);
            TextXiongDa.text = dia.word;
        }
        else
        {
            XiongEr.SetActive(true);           
            XiongDa.SetActive(false);           
            TextXiongEr.text = dia.word;
        }
           
        SetPos(position);
        Data.self.SetPlayEffectAC(dia.speakAudio);
        // Stored in a field that PlaneSpeak reads after its wait. WaitForSeconds uses scaled time,
        // so a pause delays the hiding.
        speakTm = dia.speakSecond;
        StartCoroutine(PlaneSpeak(dia));
    }
    IEnumerator PlaneSpeak(TypeDia typeDia)
    {
        yield return new WaitForSeconds(speakTm);
        XiongDa.SetActive(false);
        XiongEr.SetActive(false);
        Player.self.isCanShowDialogue = true;
        gameObject.SetActive(false);
    }

    private void SetPos(Vector3 pos)
    {
        // Same world → screen → UI camera projection as the health bars, with z fixed at 1.
        var v3 = Camera.main.WorldToScreenPoint(pos);
        v3 = UiMgr.self.UICamera.ScreenToWorldPoint(v3);
        v3.z = 1;
        transform.position = v3;
    }
}
