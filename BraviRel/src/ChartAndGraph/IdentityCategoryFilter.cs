/*
 * A category filter that appends every input value, in order, to output without clearing what
 * output already holds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChartAndGraph
{
internal class IdentityCategoryFilter : MixedSeriesData.CategoryFilter
{
    public override void FilterCategory(IList<MixedSeriesGenericValue> input, List<MixedSeriesGenericValue> output)
    {

        for (int i = 0; i < input.Count; ++i)
        {
            output.Add(input[i]);
        }
    }


    
}
}
