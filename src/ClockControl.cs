/*
 * Drives a clock's hand. Restart gives the hand a random angle and a spin rate and shows the
 * inactive look, Update turns it each frame, and StartClock fires the animator's start trigger and
 * switches to the active look.
 */
using UnityEngine;

public class ClockControl : MonoBehaviour {

    public ColorClockData clockData;

    public float speed = 4f;
    public Vector2 randomSpeed;
    public Vector2 randomScale;
    public Vector3 scaleBegin;
    private Animator anima;
    /// <summary>
    /// Stays 0 until RandomAngle runs, so the hand does not turn before Restart.
    /// </summary>
    float _speed;
    void Awake()
    {
        anima = GetComponent<Animator>();
    }

    void Update()
    {
        RotationClock();
    }

    public void Restart()
    {
        RandomAngle();
        clockData.DeActiveLock();
    }

    void RandomAngle() {
        clockData.kim.transform.eulerAngles = new Vector3(clockData.kim.transform.eulerAngles.x, clockData.kim.transform.eulerAngles.y, Random.Range(0, 360));
        // The sign picks the direction. For speed 4 and randomSpeed (10, 20), the hand turns at
        // between 40 and 80 degrees per second.
        _speed = speed * Mathf.Sign(Random.value - 0.5f) * Random.Range(randomSpeed.x, randomSpeed.y);
    }

    void RandomScale() {
        float scale = Random.Range(randomScale.x,randomScale.y);
       // Scales x and y by the same random factor and keeps z at scaleBegin.z.
       transform.localScale = new Vector3(scale*scaleBegin.x, scale * scaleBegin.y,scaleBegin.z);
    }

    void RotationClock(){
        clockData.kim.transform.Rotate(clockData.kim.transform.forward * _speed * Time.deltaTime);
    }

    public void DestroyClock(){
        gameObject.SetActive(false);
    }
    public void StartClock() {
        anima.SetTrigger("start");
        clockData.ActiveLock();
    }
}
