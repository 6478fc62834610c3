/*
 * Snaps a horizontally paged level menu, with pages 800 units apart, to the page a swipe points
 * to, and opens it on the page holding the current level.
 */
using UnityEngine;

public class ScrollViewControl : MonoBehaviour {
public GameManagerData gameData;
   RectTransform _rectTran;
   Vector3 positionBegin;
   float beginMouse;
    Vector3 newPosition;
    bool move;
   public float speedScroll=0.2f;
   int delta=800;

   void Awake()
   {
     _rectTran =  gameObject.GetComponent<RectTransform>();

   }

    void OnEnable()
    {
        // Integer division picks the page: level 45 gives 44/20 = 2, offset -1600, and level 20 page 0.
        _rectTran.localPosition = new Vector3(-(gameData.currenLevel-1)/20*delta,_rectTran.localPosition.y,_rectTran.localPosition.z);
    }

   void Update()
   {
       
if(Input.GetMouseButtonDown(0))
{
    beginMouse = Input.mousePosition.x;
    move =false;
}

if(Input.GetMouseButtonUp(0))
{
   // Snapping only happens on release with the content between 0 and -3200, both ends excluded.
   if(_rectTran.localPosition.x<0)
   {
       if(_rectTran.localPosition.x>-delta*4)
       {
           if(Input.mousePosition.x<beginMouse)
           {
   // The cast truncates toward zero: at x -900 a left swipe gives (int)(-2.125) = -2, target
   // -1600; a right swipe gives -1, target -800.
   newPosition = new Vector3((int)(_rectTran.localPosition.x/delta-1)*delta,_rectTran.localPosition.y,_rectTran.localPosition.z);

           }
           else
           {
   newPosition = new Vector3((int)(_rectTran.localPosition.x/delta)*delta,_rectTran.localPosition.y,_rectTran.localPosition.z);
           }
move =true;
       }
   }
}

if(move)
{
    MoveLerp();
    
}

   }

   void MoveLerp()
   {
       if( Mathf.Abs(newPosition.x-_rectTran.localPosition.x)>0.1f)
       {
             // Lerp by speedScroll*deltaTime eases toward the target and stops once within 0.1
             // units.
             _rectTran.localPosition = Vector3.Lerp(_rectTran.localPosition,newPosition,speedScroll*Time.deltaTime);
       }
       else
       {
           move=false;
       }

   }
}
