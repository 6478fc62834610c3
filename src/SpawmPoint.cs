/*
 * Keeps a 6x4 grid of 24 spawn positions; the first active entries hold the clocks in play and the
 * rest are free spots.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawmPoint : MonoBehaviour {
public const int Counts=24;
public List<Vector3> Points;
[Range(0f,10f)]
public float deltaPoint =5f;

public int active =9;
public float deltaCenter=0.1f;
[ContextMenu("Set List Point")]
public void SetPoint()
{
// Spacing is orthographic size over deltaPoint: size 5 and deltaPoint 5 give 1 unit, so x runs
// -2.5 to 2.5 and y -1.5 to 1.5.
float sizeX = Camera.main.orthographicSize/deltaPoint;
Points = new List<Vector3>();

for(int i=0;i<6;i++)
{
    for(int j=0;j<4;j++)
    {
        Vector3 component = new Vector3((i-2.5f)*sizeX,(j-1.5f)*sizeX,0);
    Points.Add(component);
    }
}

RandomBeginPoint();
}

public void RandomBeginPoint()
{
    for(int i=0;i<active;i++)
    {
        int index = Random.Range(i,Points.Count);
        Vector3 point = Points[index];
        Points[index] = Points[i];
        Points[i] = point;

    }
}

public Vector3 GetRandomPoint(int index)
{
    // Swaps a free point from the tail into slot index and returns it; the slot's old position
    // joins the free part.
    int num = Random.Range(active,Points.Count);
Vector3 point = Points[num];
        Points[num] = Points[index];
        Points[index] = point;
        return point;

}

void Start () {
		
	}
	
}
