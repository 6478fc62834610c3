/*
 * Runs one play field of clocks: it loads a level layout from a JSON resource into its pooled
 * child clocks, picks a starting clock, and counts down a timer while the point hops between
 * clocks. UiControl drives it through LoadScene, RestartScene and SuvivalGame. Pont reports each
 * hit back by raising the score, lowering CountClock and calling CheckWinGame. The timer coroutine
 * ticks every 0.1 s and ends the round through LoadGameOver, while LoadWinGame turns the remaining
 * time into stars.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.IO;

public class LevelControl : MonoBehaviour {
public GameObject clock;
 public Pont point;
 public int Level=1;
  public GameManagerData gameData;
 public UiControl uiControl;
 public SoundManager soundManager;
 public bool suvival;
 /// <summary>
 /// Clocks still to be hit; starts at the layout size and Pont lowers it by one per hit.
 /// </summary>
 [HideInInspector] public int CountClock;
     /// <summary>
     /// Clock count of the loaded layout, kept so RestartScene knows how many children to revive.
     /// </summary>
     private int CountClockConst;
 public float timeGame;
 public ClockControl currenClock;
 private  SpawmPoint spawmPoint;
 [HideInInspector] public int score=0;
 [HideInInspector] public int star=0;
 /// <summary>
 /// Star cost of continuing after a loss; UiControl doubles it on each paid continue and
 /// ResetButton sets it back to 5.
 /// </summary>
 [HideInInspector] public int restartStar=5;

 public Slider RLSlider;
 public Slider LRSlider;
 private Transform _transform;
 /// <summary>
 /// PlayerPrefs key under which UiControl stores and reads the high score.
 /// </summary>
 public string highScorePrefab ="HighScore";
 [ContextMenu("CreatData")]
 public void CreatData()
 {
   // Editor tool: saves the first N children as Resources/<Level>.json for GetData, N being the
   // active ClockControl components found below.
   int countClock= transform.GetComponentsInChildren<ClockControl>().Length;
   GameObject currentObj;
   var levelData = new LevelData[countClock];

   for(int i=0;i< countClock;i++)
   {
 currentObj = gameObject.transform.GetChild(i).gameObject;
          levelData [i]= new LevelData(currentObj.transform);
   }
        File.WriteAllText(Application.dataPath + "/Resources/"+Level.ToString()+".json", JsonMapper.ToJson(levelData));
 }

   

 [ContextMenu("GetData")]
 public void GetData()
 {
// Level 3 loads the TextAsset named "3"; the parsed root is a JSON array with one entry per clock.
var jsonData = Resources.Load<TextAsset>(Level.ToString()).text;
        var result = JsonMapper.ToObject(jsonData);
 
CountClock=result.Count;
      CountClockConst=   CountClock;
    if(result.Count > this.transform.childCount)
        {
            // Extra clocks are cloned when the layout needs more: 7 entries over 5 children
            // instantiates 2.
            InstantiateObject(result.Count - this.transform.childCount);
        }
    else if (result.Count < this.transform.childCount)
       {
       
           // With fewer entries, e.g. 4, children 4 onward are hidden rather than destroyed.
           DeActiveGameObject(result.Count);
       }
 
        DataObject myClock;
GameObject myobject;
        for (int i=0;i< result.Count;i++)
        {
            // Each entry holds four ints under "p" and four under "s", which DataObject turns into
            // the position and scale applied below.
            int p0 =(int) result[i]["p"][0]; 
            int p1 =(int) result[i]["p"][1];
            int p2 =(int) result[i]["p"][2];
            int p3 = (int) result[i]["p"][3];

            int s0 =(int) result[i]["s"][0];
            int s1 =(int) result[i]["s"][1];
            int s2 =(int) result[i]["s"][2];
            int s3 = (int) result[i]["s"][3];

            myClock = new DataObject(p0,p1,p2,p3,s0,s1,s2,s3);

            myobject = gameObject.transform.GetChild(i).gameObject;
            myobject.SetActive(true);
             myobject.transform.position = myClock.position;
             myobject.transform.localScale = myClock.scale;
          
            myobject.GetComponent<ClockControl>().Restart();
                 

           
        }
 



 }

 void InstantiateObject(int countObject)
    {
        for (int i=0;i<countObject;i ++)
        {
          
            // Clones are appended as the last children, so the index loop in GetData reaches them.
            var element = Instantiate(clock, transform.position, transform.rotation);
            element.transform.SetParent(this.transform);
        }
    }
    void DeActiveGameObject(int startChild)
    {
        // Children past the layout stay in the hierarchy inactive, so a later, larger layout can
        // reuse them.
        for (int i=startChild;i<this.transform.childCount;i++)
        {
             GameObject childClock=  gameObject.transform.GetChild(i).gameObject;
             if(childClock.activeSelf)
             {
             childClock.SetActive(false);
             }
        }


    }

public void InputControl()
{


// Fires only when no point is already flying, the field is shown and play is on; otherwise the
// input is ignored.
if(point.gameObject.activeSelf==false && gameObject.activeSelf && Globle.isPlaying)
{
point.gameObject.SetActive(true);
// SetPoint launches from currenClock along its hand and removes that clock.
point.SetPoint();

if(suvival)
{
    // In survival the launched clock reappears at a free spawn point; its sibling index names its
    // slot in SpawmPoint.Points.
    currenClock.gameObject.SetActive(true);
    currenClock.transform.position = spawmPoint.GetRandomPoint(currenClock.transform.GetSiblingIndex());
}
}
}


 void Awake()
 {
 _transform = this.transform;
 spawmPoint = GetComponent<SpawmPoint>();
 }
void Reset()
 {
 
  // Random.Range with ints excludes the top, so with CountClock 7 the start clock is one of
  // children 0 to 6.
  currenClock = _transform.GetChild(Random.Range(0,CountClock)).GetComponent<ClockControl>();
  point.currenClock= currenClock;
 currenClock.StartClock();
// Hiding the point marks it ready for the next InputControl.
point.gameObject.SetActive(false);
 }

 public void LoadScene()
 {
    suvival=false;
     Level =  gameData.currenLevel;
    // GetData must run before Reset, because Reset reads CountClock and the children GetData has
    // placed.
    GetData();
 Reset();
 // timeLevel is zero-based while levels start at 1, so level 1 uses timeLevel[0].
 timeGame = gameData.timeLevel[Level-1];
 RLSlider.maxValue =  timeGame;
 LRSlider.maxValue =  timeGame;

 uiControl.uiData.TimeGame.color=Color.green;
 RLSlider.transform.GetChild(0).GetComponent<Image>().color = Color.green;
 LRSlider.transform.GetChild(0).GetComponent<Image>().color = Color.green;
 StartCoroutine(UpdateTime());
 }



public void RestartScene()
{
     // Positions are not reread from JSON; the first CountClockConst children still hold the
     // layout GetData placed.
     for (int i=0;i<CountClockConst;i++)
        {
             GameObject childClock=  _transform.GetChild(i).gameObject;
             childClock.SetActive(true);
             childClock.GetComponent<ClockControl>().Restart();
        }
    

// Restores the remaining count first, so Reset picks the start clock among all the layout's clocks.
CountClock= CountClockConst;
Reset();
timeGame = gameData.timeLevel[Level-1];
 RLSlider.maxValue =  timeGame;
 LRSlider.maxValue =  timeGame;
  uiControl.uiData.TimeGame.color=Color.green;
 RLSlider.transform.GetChild(0).GetComponent<Image>().color = Color.green;
 LRSlider.transform.GetChild(0).GetComponent<Image>().color = Color.green;
StartCoroutine(UpdateTime());

}

public void LoadGameOver()
{

uiControl.GameOver();
// Only survival mode records a high score here.
if(suvival)
SetHighScore();
// Deactivating this object also stops its running UpdateTime coroutine.
gameObject.SetActive(false);
}

private void SetHighScore()
{
if(suvival && gameData.highScore< score)
{
    gameData.highScore = score;

}

}

 public void LoadWinGame()
 {
     // Half the remaining seconds, truncated and clamped: 5.3 s gives 2 stars, 0.8 s gives 1, and
     // 6 s or more gives 3.
     star = Mathf.Clamp((int)(timeGame/2),1,3);
   
     // star is set first because UiControl.WinGame adds control.star to its running total.
     uiControl.WinGame();

    gameData.star+=star;
    uiControl.uiData.Star.text = gameData.star.ToString();
 }

 public void CheckWinGame()
 {
   // Each hit lowers the count, so with 7 clocks the sixth hit brings it to 1 and wins.
   if(CountClock<=1)
   {
       
       LoadWinGame();
   }
 }
 public IEnumerator UpdateTime()
 {
     yield return new WaitForSeconds(0.1f);
      // Truncates to tenths and subtracts one tenth, so 20 becomes 19.9.
      timeGame= ((int)(timeGame*10-1))/10f;
     if(timeGame<=0)
     {
         point.gameObject.SetActive(false);
         uiControl.uiData.TimeGame.text = "0";
         StopAllCoroutines();
         LoadGameOver();
     }
     else
     {
         RLSlider.value = timeGame;
         LRSlider.value = timeGame;
         uiControl.uiData.TimeGame.text = timeGame.ToString();

         // Colour bands: yellow above 4 up to 10 seconds, red at 4 or less; only LoadScene and
         // RestartScene set green again.
         if(RLSlider.value<=10 && RLSlider.value>4)
         {
uiControl.uiData.TimeGame.color=Color.yellow;
RLSlider.transform.GetChild(0).GetComponent<Image>().color = Color.yellow;
 LRSlider.transform.GetChild(0).GetComponent<Image>().color = Color.yellow;
         }
         else if(RLSlider.value<=4)
         {
uiControl.uiData.TimeGame.color=Color.red;
RLSlider.transform.GetChild(0).GetComponent<Image>().color = Color.red;
 LRSlider.transform.GetChild(0).GetComponent<Image>().color = Color.red;
         }

         // Each tick starts a fresh coroutine instead of looping; the chain ends through
         // StopAllCoroutines or when this object is deactivated.
         StartCoroutine(UpdateTime());
     }
 }

public void SuvivalGame()
{
    // Ensures at least spawmPoint.active children; that many are placed on the shuffled front of
    // Points and the rest are hidden.
    if(_transform.childCount<spawmPoint.active)
    {
        InstantiateObject(spawmPoint.active-_transform.childCount);
    }
    for (int i=0;i<_transform.childCount;i++)
        {
           
             GameObject childClock=  _transform.GetChild(i).gameObject;
             if(i<spawmPoint.active)
             {
             childClock.SetActive(true);
            childClock.transform.position=spawmPoint.Points[i];
            childClock.GetComponent<ClockControl>().Restart();
             }
             else
             {
                 childClock.SetActive(false);
             }
           
        }
    // Set before Reset so the start clock is drawn among the active survival clocks.
    CountClock = spawmPoint.active;
 
Reset();
suvival=true;
    score=0;
    AddScore(0);
    // Survival starts no timer here, so the time label shows the best score instead.
    uiControl.uiData.TimeGame.text = gameData.highScore.ToString();

}


 public void AddScore(int addScore)
 {
     score += addScore;
     uiControl.uiData.Score.text= score.ToString();
 }
}
