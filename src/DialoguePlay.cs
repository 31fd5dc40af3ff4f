using UnityEngine;
using UnityEngine.UI;

public class DialoguePlay : MonoBehaviour {

    public RectTransform    DialogueTF;
    public Text             dialogueText;

    string dialogueString;
    UiMgr.DialogueOfRole[]  dialogueStr;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Shows the dialogue box and pauses the game; the text buffer is cleared, and the argument is
    /// not used here.
    /// </summary>
    public void SetPlayDialogue(UiMgr.DialogueEnum diaEnum)
    {
        gameObject.SetActive(true);
        // Pausing here means whatever closes the dialogue has to unpause again.
        TimeScale.SetPause(true);

        dialogueString = string.Empty;
    }

    // Update is called once per frame
    void Update () {
	}
}
