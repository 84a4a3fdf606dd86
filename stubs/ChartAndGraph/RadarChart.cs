// Stand-in for the Graph And Chart asset's RadarChart: nothing is drawn; the values are kept per category and group.
using System.Collections.Generic;
using UnityEngine;

namespace ChartAndGraph
{
    public class RadarChart : MonoBehaviour
    {
        private RadarData m_dataSource;

        public RadarData DataSource { get { return m_dataSource ?? (m_dataSource = new RadarData()); } }
    }

    public class RadarData
    {
        public readonly Dictionary<(string category, string group), double> Values = new Dictionary<(string category, string group), double>();

        public void SetValue(string category, string group, double amount) { Values[(category, group)] = amount; }
    }
}
