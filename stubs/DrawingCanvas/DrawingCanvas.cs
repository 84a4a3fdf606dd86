// Stand-in for the drawing-pad asset's DrawingCanvas: nothing is drawn; strokes are kept as lists of points.
using System.Collections.Generic;
using UnityEngine;

public class DrawingCanvas : MonoBehaviour
{
    public List<Vector2[]> Strokes = new List<Vector2[]>();

    public void ClearCanvas()
    {
        Strokes.Clear();
    }
}
