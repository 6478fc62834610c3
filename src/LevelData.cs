/*
 * Encodes a transform's x and y position and scale as integer pairs, whole part plus two decimal
 * digits, and DataObject decodes them back into vectors. The z values are dropped.
 */
using UnityEngine;

public class LevelData  {

    public int[] p = new int[4];
    public int[] s = new int[4];
    public LevelData(Transform _transform)
    {
        p = SetVectorToInt(_transform.position);
        s = SetVectorToInt(_transform.localScale);

    }

    /// <summary>
    /// Keeps two decimal digits, rounded and with the sign kept. 3.456 gives 46, and -1.25 gives
    /// -25.
    /// </summary>
    int SetFloatToInt(float val) {
        return Mathf.RoundToInt((val - (int)val)*100);
    }

    int[] SetVectorToInt(Vector3 vector){
        // Layout is x whole, x hundredths, y whole, y hundredths: x 3.456 gives 3 and 46.
        return new int[4] { (int)vector.x, SetFloatToInt(vector.x), (int)vector.y, SetFloatToInt(vector.y) };
    }
}

public class DataObject
{
    public Vector3 position;
    public Vector3 scale;

    public DataObject(int p0, int p1, int p2, int p3,
                        int s0, int s1, int s2, int s3)
    {
        // Reverses the encoding: 3 and 46 give 3.46. Position z is always 0 and scale z is always
        // 1.
        position = new Vector3(p0 + p1 / 100f, p2 + p3 / 100f, 0);

        scale = new Vector3(s0 + s1 / 100f, s2 + s3 / 100f, 1);
    }
}
