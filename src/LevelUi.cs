/*
 * Shows one level button in the level menu and colours it by progress: earlier levels look
 * completed, the unlocked one is active and later ones are locked and dimmed. Clicking sets the
 * current level and starts play.
 */
using UnityEngine;
using UnityEngine.UI;



[System.Serializable]
public class LevelUiData
{
    public GameManagerData data;
    public Image levelIma;
    public Image StarBackGround;
    public Image starIma;
    public Text textLevel;
    public Button button;

    public void LockLevel()
    {

        // Disabling the Button component blocks clicks while leaving the image visible.
        button.enabled = false;
        levelIma.color = data.colorUiLock;

    }
    public void UnLockLevel()
    {

        button.enabled = true;
        levelIma.color = data.colorUiUnlock;

    }
    public void ActiveLevel()
    {

        button.enabled=true;
        levelIma.color = data.colorUiActive;
    }
}
public class LevelUi : MonoBehaviour {
   public int chapter;
   [HideInInspector]
   public int level;

   public LevelUiData uiData;
   public UiControl uiControl;



   private void Awake()
   {
       // Ten levels per chapter, numbered by sibling order: chapter 2, third child gives
       // (2-1)*10+2+1 = 13.
       level = (chapter-1)*10+transform.GetSiblingIndex()+1;
       uiData.textLevel.text =level.ToString();

   }


   void OnEnable()
   {
        uiData.textLevel.color = FindObjectOfType<GameManagerData>().Clock;
        // Runs on every enable, so the menu reflects levelUnlock each time it is shown.
        if(level< uiData.data.levelUnlock)
        {
           uiData.UnLockLevel();
          uiData.StarBackGround.gameObject.SetActive(true);
        uiData.starIma.color =uiControl.gameData.Clock;
        uiData.StarBackGround.color =FindObjectOfType<GameManagerData>().Clock;
        }
       else if(level == uiData.data.levelUnlock)
       {
           uiData.ActiveLevel();
          uiData.StarBackGround.gameObject.SetActive(false);
       }
       else
       {
        uiData.LockLevel();
         
        uiData.StarBackGround.gameObject.SetActive(false);
        // Keeps the text colour but replaces its alpha with gameData.Alpha.
        uiData.textLevel.color = new Vector4(uiData.textLevel.color.r, uiData.textLevel.color.g, uiData.textLevel.color.b, uiControl.gameData.Alpha);
       };



   }

   public void ButtonLevel()
   {
       uiData.data.currenLevel = level;
       uiControl.LoadGamePlay();
   }
}
