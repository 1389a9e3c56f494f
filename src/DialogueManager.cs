/*
 * Shows the level objective at start with the game paused, plus info, final and review panels and
 * rate or link buttons; Close hides a panel and resumes time.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour {

	// Use this for initialization
    public GameObject DialogueScreen, InfoScreen, FinalScreen, ReviewScreen;
    public Text TextObj, TextInfo;
    public string[] ObjectiveText;
	void Start () {
        Time.timeScale = 0;
        DialogueScreen.SetActive(true);
        // ObjectiveText needs an entry for every level number ScrollerHandler can hold.
        TextObj.text = ObjectiveText[ScrollerHandler.LevelNumber];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Close(GameObject obj)
    {
        obj.SetActive(false);
        // Time resumes whichever panel is closed, even if another pausing screen is still open.
        Time.timeScale = 1;
    }
    public void ShowInfo(int i)
    {
        InfoScreen.SetActive(true);
        // Any i other than 0, 1 or 2 shows the screen with its previous text.
        if(i==0)
        { TextInfo.text="Operate crane with the help of controls to place highlighted spot on ground level"; }
        else if(i==1)
        {
            TextInfo.text = "Operate crane with the help of controls to place vehicle which is to be drive out on ground level ";
        }
        else if(i==2)
        {
            TextInfo.text = "Drive Crane and take it to specified position ";
        }

    }
    public void Likeit()
    {
        AGameUtils.rateUsLink();
    }
    public void OpenLink(string str)
    {
        Application.OpenURL(str);
    }
    public void FinalScreenShow()
    { FinalScreen.SetActive(true); }

    public void ReviewScreenShow()
    {  ReviewScreen.SetActive(true); }
}
