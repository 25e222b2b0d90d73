/*
 * Wraps a TimeSpan as an IScore, displaying it as a DateTime counted from tick zero and saving and
 * comparing it as a tick count.
 */
using System;

namespace naichilab
{

    /// <summary>
    ///　TimeのScore
    /// </summary>
    public class TimeScore : IScore
    {
        private TimeSpan time;
        private string format;

        public TimeScore(TimeSpan time, string format = "")
        {
            this.time = time;
            this.format = format;
        }

        public ScoreType Type { get { return ScoreType.Time; } }

        public string TextForDisplay
        {
            get
            {
                if (!string.IsNullOrEmpty(format))
                {
                    // Adding the span to tick zero lets DateTime formatting render it: 90 seconds
                    // with "mm:ss" shows "01:30", while a negative span makes Add throw
                    // ArgumentOutOfRangeException.
                    var d = new DateTime(0);
                    d = d.Add(time);
                    return d.ToString(format);
                }
                else
                {
                    var d = new DateTime(0);
                    d = d.Add(time);
                    return d.ToString();
                }
            }
        }

        /// <summary>
        /// One tick is 100 ns, so 1.5 seconds saves as "15000000".
        /// </summary>
        public string TextForSave { get { return time.Ticks.ToString(); } }

        public double Value { get { return time.Ticks; } }
    }
}
