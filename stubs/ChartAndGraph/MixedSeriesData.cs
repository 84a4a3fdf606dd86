// Stand-in for the Graph And Chart asset's mixed-series types that IdentityCategoryFilter derives from.
using System.Collections.Generic;

namespace ChartAndGraph
{
    public class MixedSeriesGenericValue
    {
    }

    public class MixedSeriesData
    {
        public abstract class CategoryFilter
        {
            public abstract void FilterCategory(IList<MixedSeriesGenericValue> input, List<MixedSeriesGenericValue> output);
        }
    }
}
