// Stand-in for SciChart's XyDataSeries<TX, TY> (SciChart.Charting.Model.DataSeries): only the members
// 005_LanmeTix calls. It keeps the appended points in order, as the real series does; drawing them is
// the chart's work, which is not here.
using System;
using System.Collections.Generic;

namespace SciChart.Charting.Model.DataSeries
{
    public class XyDataSeries<TX, TY>
        where TX : IComparable
        where TY : IComparable
    {
        private readonly List<TX> mXValues = new List<TX>();
        private readonly List<TY> mYValues = new List<TY>();

        public void Append(TX x, TY y)
        {
            mXValues.Add(x);
            mYValues.Add(y);
        }

        public void Clear()
        {
            mXValues.Clear();
            mYValues.Clear();
        }
    }
}
