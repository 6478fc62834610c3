/*
 * Moves the shot fired from a clock in a straight line; touching another clock makes that clock
 * current, scores and reports to LevelControl, then hides the shot so the next one can fire.
 * Leaving the camera view ends the game.
 */
using UnityEngine;

public class Pont : MonoBehaviour {
  public float speed =5;
  [HideInInspector]
  public ClockControl currenClock;
  public LevelControl control;
  public Animator longScore;
  public Animator quickScore;
  public SoundManager soungMana;
   private Vector3 _axis;
private Transform _transform;

private Vector3  beforeClock;
 void Awake()
 {
     _transform= this.transform;

 }

 void OnEnable() {

soungMana.PlayAudio(soungMana.gameData.pointClip);
 }

 void Update()
 {
     PointMove();
     CheckPoint();
 }



 public void SetPoint()
 {
    
     _transform.position = currenClock.transform.position;
      // The direction is captured once at launch, so later rotation of the hand does not steer the
      // shot.
      _axis = currenClock.clockData.kim.transform.up;

beforeClock =currenClock.gameObject.transform.position;
currenClock.DestroyClock();
 }

 void PointMove()
 {
     _transform.Translate(_axis*speed*Time.deltaTime);
 }

 void OnTriggerEnter2D(Collider2D coll)
 {
soungMana.PlayAudio(soungMana.gameData.clockClip);
 currenClock = coll.gameObject.GetComponent<ClockControl>();
control.currenClock = currenClock;
 currenClock.StartClock();
 control.AddScore(1);
 control.CountClock--;
 control.CheckWinGame();
 _transform.gameObject.SetActive(false);
 }

 void CheckPoint()
 {
     // Bounds are half the view: with orthographic size 5 on a 1080x1920 screen, |x| over 2.8125
     // or |y| over 5 is out.
     if(Mathf.Abs(_transform.position.x)> Camera.main.orthographicSize*Screen.width/Screen.height || Mathf.Abs(_transform.position.y)> Camera.main.orthographicSize)
     {
         control.LoadGameOver();
         this.gameObject.SetActive(false);
     }
 }

}
