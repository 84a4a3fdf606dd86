// Stand-in for the drawing-pad asset's DrawingCanvas: nothing is drawn, so clearing has nothing to do.
using UnityEngine;

public class DrawingCanvas : MonoBehaviour
{
    public void ClearCanvas()
    {
    }
}
