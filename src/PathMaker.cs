/*
 * Stores a path as the world positions of this object's child transforms, read in Awake and again
 * by Recalcular. The first entry from GetComponentsInChildren, this object itself, is skipped, so
 * points[i] matches transformPoints[i + 1].
 */
using UnityEngine;

[System.Serializable]
public class PathMaker : MonoBehaviour
{

    /// <summary>
    /// Consecutive segments share an end point, so each segment adds three points after the first;
    /// e.g. 7 points give 2 segments, points 0 to 3 and 3 to 6.
    /// </summary>
    public int NumSegments { get { return points.Length / 3; } }
    public Vector3 posicionMarcador;
    [HideInInspector]
    public Vector3[] points;
    [HideInInspector]
    public Transform[] transformPoints;
    public float msToNextWave = 2000;
    public float speed = 1;
    public void Awake()
    {
        Recalcular();
    }
    public void ReiniciarY()
    {
        // The loop starts at 1, so the first point keeps its height; only the array changes, not
        // the transforms.
        for (int i = 1; i < points.Length; i++)
        {
            points[i].y = 0;
        }
    }
    public void Recalcular()
    {
        //Actualizar la matriz.
        transformPoints = GetComponentsInChildren<Transform>();
        points = new Vector3[transformPoints.Length - 1];
        for (int i = 1; i < transformPoints.Length; i++)
        {
            points[i - 1] = transformPoints[i].position;
        }

    }
    public void MovePoint(int index, Vector3 point)
    {
        points[index] = point;
        transformPoints[index + 1].position = point;
    }

    public Vector3[] GetPointsInSegment(int i)
    {
        return new Vector3[] { points[i * 3], points[i * 3 + 1], points[i * 3 + 2], points[i * 3 + 3] };
    }
}
