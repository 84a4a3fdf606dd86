// Stand-in for the Graph And Chart asset's GraphChart: nothing is drawn; the points are kept per category.
using System.Collections.Generic;
using UnityEngine;

namespace ChartAndGraph
{
    public class GraphChart : MonoBehaviour
    {
        private GraphData m_dataSource;

        public GraphData DataSource { get { return m_dataSource ?? (m_dataSource = new GraphData()); } }
    }

    public class GraphData
    {
        // Each point is { x, y } (a third value is the point size, when given).
        public readonly Dictionary<string, List<double[]>> Points = new Dictionary<string, List<double[]>>();

        public double HorizontalViewSize { get; set; }

        public void StartBatch() { }

        public void EndBatch() { }

        public void ClearCategory(string category) { Points.Remove(category); }

        public void AddPointToCategory(string category, double x, double y) { AddPoint(category, new[] { x, y }); }

        public void AddPointToCategory(string category, double x, double y, double pointSize) { AddPoint(category, new[] { x, y, pointSize }); }

        private void AddPoint(string category, double[] point)
        {
            if (!Points.ContainsKey(category)) Points[category] = new List<double[]>();
            Points[category].Add(point);
        }
    }
}
