/*
 * Switches the game between home, level play, survival, win and game-over screens by toggling HUD
 * objects and the LevelControl object. It also sets Globle.isPlaying, which gates firing. It keeps
 * the star price of continuing, the high score saved in PlayerPrefs, the sound toggle and the
 * Escape exit panel. The LevelControl object is activated before calls that need its Awake fields
 * or start its timer coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[System.Serializable]
public class UiDataBase
{

 public Button LevelMenu;
 public GameObject Gameover;
 public GameObject TitGameHome;
 public Text TimeGame;
 public Text Score;
 public Text Star;
 public Image SoundButton;
 public Sprite Sound;
 public Sprite UnSound;
 public Button imaRestart1;
 public Button imaRestart2;
 public Button imaNext;
 public Button imaNext2;


 public Text ScoreOver;
 public Text StarOver;
 public Text BestOver;

public GameObject setting;

 public GameObject howToPlay;

}
public class UiControl : MonoBehaviour {
  public static UiControl inst;
 public UiDataBase uiData;
 public LevelControl control;
 public GameManagerData gameData;
 public TipData tipData;
 public ParticleSystem particleWin;
 public SoundManager soungMana;
  int star=0;

  public Animator addStar;

     public GameObject exitPanel;
 void Awake()
 {
     // Static handle to the last awakened instance; the run starts at the highest unlocked level,
     // and a saved high score replaces the default.
     inst = this;
     
        gameData.currenLevel = gameData.levelUnlock;
          if (PlayerPrefs.HasKey(control.highScorePrefab))
         {
     
         gameData.highScore = PlayerPrefs.GetInt(control.highScorePrefab);
         }
 }

 void Start()
 {

     gameData.ClockBorder = gameData.BackGround[0];
  gameData.Clock = gameData.ClockBackGround[0];
 uiData.LevelMenu.transform.GetChild(0).GetComponent<Image>().color = gameData.Clock;
 uiData.Star.text = gameData.star.ToString();

   // On the very first launch a PlayerPrefs flag is set and sound is switched on; afterwards
   // gameData.sound is left as it is.
   if(PlayerPrefs.GetInt("isFirstTime", 0) == 0)
   {
     PlayerPrefs.SetInt("isFirstTime", 1);
     gameData.sound=true;
  }


 if(gameData.sound)
 {
     uiData.SoundButton.sprite = uiData.Sound;
 }
 else
 {
     uiData.SoundButton.sprite = uiData.UnSound;
 }
 }

 void Update () {
   if(Input.GetKeyDown (KeyCode.Escape)){


     // Escape freezes time; OnExitPanelNo, or OnExitPanelYes outside home, sets it back to 1.
     Time.timeScale = 0;
     if(!(uiData.TitGameHome.activeSelf || uiData.Gameover.activeSelf))
     {
        exitPanel.transform.GetChild(1).GetChild(0).GetComponent<TextMeshProUGUI> ().text = "You Are Tired ??";
        exitPanel.SetActive (true);
     }

      exitPanel.SetActive(true);
    }
	}

void AddStarWin()
{
 addStar.transform.GetComponentInChildren<Text>().text = "+" +control.star.ToString();
}
void ShowGamePlay(bool bol)
{

  // InputControl fires only while this flag is true.
  Globle.isPlaying = bol;
  uiData.TimeGame.gameObject.SetActive(bol);
  uiData.Score.gameObject.SetActive(bol);
  uiData.Star.gameObject.SetActive(bol);

 
  control.gameObject.SetActive(bol);
  if(bol)
  {
  uiData.Score.text = control.score.ToString();
  // Colours cycle with the level: with 5 palette entries, level 7 uses index (7-1)%5 = 1.
  gameData.ClockBorder = gameData.BackGround[(gameData.currenLevel-1 )% gameData.BackGround.Length];
  gameData.Clock= gameData.ClockBackGround[(gameData.currenLevel-1 )% gameData.ClockBackGround.Length];
  }

}

void ShowHome(bool bol)
{
 uiData.TitGameHome.SetActive(bol);
 
 uiData.LevelMenu.gameObject.SetActive(bol);

uiData.Score.gameObject.SetActive(bol);
  uiData.Star.gameObject.SetActive(bol);
   uiData.setting.gameObject.SetActive(bol);
    uiData.howToPlay.gameObject.SetActive(bol);

 uiData.Score.gameObject.SetActive(!bol);
 if(bol)
 control.gameObject.SetActive(false);

}

void ShowWin(bool bol)
{
uiData.TimeGame.gameObject.SetActive(bol);
      
}
void ShowGameOver(bool bol)
{
 
    uiData.Gameover.SetActive(bol);
     uiData.setting.gameObject.SetActive(bol);
                uiData.Star.gameObject.SetActive(bol);
         if(bol)
         {
             // The high score is written to PlayerPrefs only when beaten.
             if(control.score> gameData.highScore)
             {
                 gameData.highScore = control.score;
                 PlayerPrefs.SetInt(control.highScorePrefab,gameData.highScore);
             }

            // With enough stars the paid continue is offered with its cost shown as "-N";
            // otherwise a rewarded ad is requested and only the plain restart button shows.
            if(gameData.star>=control.restartStar)
            {
                ShowButtonStar(true);
        uiData.imaRestart2.gameObject.transform.GetChild(0).GetComponent<Image>().color=gameData.Clock;
        uiData.imaNext.gameObject.transform.GetChild(0).GetComponent<Image>().color=gameData.Clock;
           uiData.imaNext.gameObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "-"+ control.restartStar.ToString();
            }
            else
            {
                UnityAdsManager.Instance.ShowRewardedAd();
                ShowButtonStar(false);
                 uiData.imaRestart1.gameObject.transform.GetChild(0).GetComponent<Image>().color=gameData.Clock;
            }
                 uiData.ScoreOver.text = uiData.Score.text;
                 // Shows the stars gathered this session, which WinGame adds up and ResetButton
                 // clears.
                 uiData.StarOver.text = "+"+star.ToString();
                 uiData.BestOver.text = "BEST:"+ gameData.highScore.ToString();
                    soungMana.PlayAudio(soungMana.gameData.gameoverClup);
         }
}

void ShowButtonStar(bool bol)
{
   // Either the plain restart button or the three star buttons are shown, never both sets.
   uiData.imaRestart1.gameObject.SetActive(!bol);
             uiData.imaRestart2.gameObject.SetActive(bol);
             uiData.imaNext.gameObject.SetActive(bol);
             uiData.imaNext2.gameObject.SetActive(bol);
}

void ShowSuvival(bool bol)
{
 Globle.isPlaying = bol;
 uiData.TimeGame.gameObject.SetActive(bol);
 uiData.Score.gameObject.SetActive(bol);
 uiData.Star.gameObject.SetActive(bol);
 
  control.gameObject.SetActive(bol);
  if(bol)
  {
 // One index for both arrays keeps the border and clock colours a matching pair.
 int colorIndex =   Random.Range(0,gameData.BackGround.Length);
  gameData.ClockBorder = gameData.BackGround[colorIndex];
  gameData.Clock= gameData.ClockBackGround[colorIndex];
  // The field is activated first, so its Awake has already cached the transform and SpawmPoint
  // that SuvivalGame uses.
  control.SuvivalGame();
  }
}

public void ResetStarButton()
{
// Each paid continue costs the current price and doubles it: 5, then 10, then 20.
gameData.star-=control.restartStar;
 control.restartStar *=2;
  uiData.Star.text = gameData.star.ToString();
        // ReStartGame activates the field before RestartScene starts its timer coroutine, which
        // needs an active object.
        ReStartGame();
        control.RestartScene();

}

public void ResetStarButtonWatchAds(){
    ReStartGame();
      control.RestartScene();
}

public void ReStartGame()
{
        ShowGameOver(false);
        ShowGamePlay(true);
        particleWin.Stop();
}
public void ResetButton()
{
        // Full reset to level 1, clearing the score and session stars and resetting the continue
        // price.
        control.score = 0;
         star = 0;
        control.Level = 1;
            gameData.currenLevel = 1;
          control.restartStar =5;
        ReStartGame();
        control.LoadScene();
}

public void ButtonMute()
{
    if(gameData.sound)
    {
        uiData.SoundButton.sprite = uiData.UnSound;
        gameData.sound=false;
    }
    else
    {
        
          uiData.SoundButton.sprite = uiData.Sound;
         gameData.sound=true;
    }
}

public void NextButton()
{
            ShowWin(false);
        ShowGamePlay(true);
        control.LoadScene();
        particleWin.Stop();
}

public void WinGame()
{
    // control.star was set by LoadWinGame just before this call.
    star+=control.star;
// Hiding the field stops its timer and blocks input during the win effects.
control.gameObject.SetActive(false);
      AddStarWin();
      addStar.SetTrigger("setstar");
      soungMana.PlayAudio(soungMana.gameData.winClip);
      // Stop then Play restarts the particles even if they are still running.
      particleWin.Stop();
      particleWin.Play();

  gameData.currenLevel ++;
  // Unlock progress only grows, so replaying an earlier level never lowers it.
  gameData.levelUnlock = Mathf.Max(gameData.levelUnlock, gameData.currenLevel);
 
 // The next level loads by method name after one second of scaled time.
 Invoke("LoadGamePlay",1);
 
}

public void GameOver()
{
            // Play is hidden first, which clears isPlaying and deactivates the field before the
            // game-over panel appears.
            ShowGamePlay(false);
          ShowGameOver(true);
}

public void LoadGamePlay()
{
 // Activating the field before LoadScene lets it start its timer coroutine.
 ShowGamePlay(true);
        control.LoadScene();
}

public void LoaHome()
{
    ShowGameOver(false);
    ShowHome(true);
     uiData.LevelMenu.transform.GetChild(0).GetComponent<Image>().color = gameData.Clock;
}

public void RestartSave()
{
     
                   ShowGameOver(false);
                    uiData.Score.gameObject.SetActive(true);
                    uiData.Star.gameObject.SetActive(true);
                      uiData.TimeGame.gameObject.SetActive(true);
                    control.gameObject.SetActive(true);

                    // Continues the same round without reloading: the point's last clock is
                    // re-enabled and the timer resumes from the remaining timeGame.
                    control.point.currenClock.gameObject.SetActive(true);
                    Globle.isPlaying = true;
                    StartCoroutine(control.UpdateTime());
}

public void ButtonLevel()
{
    ShowHome(false);
   ShowGamePlay(false);
    ShowWin(false);
    ShowGameOver(false);
    
    // Always starts the highest unlocked level, whatever level was last played.
    gameData.currenLevel=gameData.levelUnlock;
    LoadGamePlay();
}

public void ButtonSuvival()
{
    ShowHome(false);
    ShowSuvival(true);
}

public void GotoHome()
{
 ShowGamePlay(true);
 ShowGameOver(false);
}
    
    public void OpenInstaLink()
    {
        // These handlers open fixed external pages or a mail client through Application.OpenURL.
        Application.OpenURL("https://www.instagram.com/example_studio/");
    }
    
    
    public void OpenFBLink()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }
    
    public void OpenPlayStoreLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio&hl=en");
    }
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.clockgame&hl=en");
    }
    public void ReportBug()
    {
        Application.OpenURL("mailto:support@studio.example");
    }
    public void OpenWebSite()
    {
        Application.OpenURL("http://studio.example/");
    }
    public void OpenYouTube()
    {
        Application.OpenURL("http://studio.example/");
    }
    
    public void OnExitPanelYes()
    {
        // Outside the home screen, Yes reloads scene 1 and resumes time; on the home screen it
        // quits the application.
        if(!uiData.TitGameHome.activeSelf)
        {
        Globle.isPlaying=false;
        Application.LoadLevel (1);
      Time.timeScale = 1f;
        }
        
        else
        {
            print ("Quitting..");
        Application.Quit ();
        }
    }
    public void OnExitPanelNo()
    {
        Time.timeScale = 1f;
    }
}
