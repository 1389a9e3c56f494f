/*
 * Runs the level selection screen. The player picks a mode (bus levels 0 to 4, or elevated levels
 * from 5) and then a level; the screen shows that level's image and objective text and hides the
 * Next button while the level is locked. The static current_level carries the choice. NextBtn
 * copies it to ScrollerHandler.LevelNumber and loads the Level1 scene, and when
 * GameController.FromGp is true, Start reopens the matching mode with the stored level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour
{
    public GameObject loading;
    /// <summary>
    /// Static, so it keeps its value across scene loads.
    /// </summary>
    public static int current_level;
    /// <summary>
    /// Highest unlocked index within the current mode, read from Locked or LockedNew. GetInt
    /// returns 0 for a missing key, so only the first level of each mode starts unlocked.
    /// </summary>
    int lockedLevels;
    public AudioSource source;
    public AudioClip buttonClick;
    public string[] ObjText;
    public Sprite[] LevelImgs;
    public Text TextAreaObj;
    public Image Img;
    public Animation[] GearAnim;
    public GameObject lockImg;
    public GameObject NexttBtn;
   
   
  
    public GameObject ModeScreen;
    bool isElevated;
    public GameObject ToolsBus;
    
    public GameObject ToolsElevated;

    AudioSource[] sources;

    void Start()
    {
        Debug.Log("Levelnumber " + current_level);
        source = GetComponent<AudioSource>();

        if (GameController.FromGp)
        {
            // Levels below 5 belong to the bus mode; for example, current_level 3 opens mode 0 and
            // 7 opens mode 1.
            if (current_level < 5)
            {
                ModeSelect(0);
            }
            else
            {
                ModeSelect(1);
            }
        }

        sources = FindObjectsOfType<AudioSource>();
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            foreach (AudioSource source in sources)
            {

                source.mute = true;
            }
        }


    }

    // Update is called once per frame
    void Update()
    {
        // Time.timeScale is static and persists across scenes, so forcing it here undoes any pause
        // left over from a game scene.
        Time.timeScale = 1f;
    }

    void ModeSettings()
    {
        if (!isElevated)
        {
            lockedLevels = PlayerPrefs.GetInt("Locked");

            CheckLockedLevels();
            if (GameController.FromGp)
            {
                TextAreaObj.text = ObjText[current_level];
            }
            else
            {
                TextAreaObj.text = ObjText[0];
                current_level = 0;
            }
        }
        else
        {
            lockedLevels = PlayerPrefs.GetInt("LockedNew");

            CheckLockedLevelsNew();
            if (GameController.FromGp)
            {
                TextAreaObj.text = ObjText[current_level];
                
            }
            else
            {
                TextAreaObj.text = ObjText[5];
                current_level = 5;
            }
        }

    }
    public void NextBtn()
    {
        source.PlayOneShot(buttonClick);
        ScrollerHandler.LevelNumber = current_level;
        SceneManager.LoadScene("Level1");
        loading.SetActive(true);
    }
    public void BackBtn()
    {
        source.PlayOneShot(buttonClick);
        SceneManager.LoadScene("MainMenu");
    }

   public void SelectLevel(int i)
    {

        // Restarts the previously selected gear's animation before stopping the new one; moving
        // from 2 to 4 restarts gear 2 and stops gear 4. GearAnim, LevelImgs and ObjText each need
        // an entry for every level index.
        GearAnim[current_level].enabled = true;
        current_level = i;
       
        if (!isElevated)
        {
            CheckLockedLevels();
        }
        else
        {
            CheckLockedLevelsNew();
        }
        source.PlayOneShot(buttonClick);
        GearAnim[i].enabled = false;
        Img.sprite = LevelImgs[i];
        TextAreaObj.text = ObjText[i];
        Debug.Log("coming for level selectionnnnn " + current_level);
    }

    void CheckLockedLevels()
    {
        if (current_level > lockedLevels)
        {
            lockImg.SetActive(true);
            NexttBtn.SetActive(false);
        }
        else
        {
            lockImg.SetActive(false);
            NexttBtn.SetActive(true);


        }
    }
    void CheckLockedLevelsNew()
    {
        // Elevated levels start at 5, so the saved count is compared with the offset index. Level
        // 7 with LockedNew 1 gives 2 > 1 and stays locked.
        if ((current_level - 5) > lockedLevels)
        {
            lockImg.SetActive(true);
            NexttBtn.SetActive(false);
        }
        else
        {
            lockImg.SetActive(false);
            NexttBtn.SetActive(true);


        }
    }

    public void ModeSelect(int i)
    {
        ModeScreen.SetActive(false);
        if (i==0)
        {
            
            isElevated = false;
            ToolsBus.SetActive(true);
            if (GameController.FromGp)
            {
                SelectLevel(current_level);
            }
            else
            {
                SelectLevel(0);
            }

        }
        else
        {
           
            isElevated = true;
            ToolsElevated.SetActive(true);
           

            if (GameController.FromGp)
            {
                SelectLevel(current_level);
            }
            else
            {
                SelectLevel(5);
            }
        }

        // Runs after SelectLevel, so the lock check is repeated with the count just read for the
        // chosen mode.
        ModeSettings();
    }
    public void BackModeBtn()
    {
        ModeScreen.SetActive(true);
        ToolsBus.SetActive(false);
        ToolsElevated.SetActive(false);
    }
}
