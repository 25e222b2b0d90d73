/*
 * Wraps a double as an IScore, formatting it for display with an optional .NET format string while
 * saving the unformatted default string.
 */
namespace naichilab
{

    /// <summary>
    ///　NumberのScore
    /// </summary>
    public class NumberScore : IScore
    {
        private double score;
        private string format;

        public NumberScore(double score, string format = "")
        {
            this.score = score;
            this.format = format;
        }

        public ScoreType Type { get { return ScoreType.Number; } }

        public string TextForDisplay
        {
            get
            {
                // A null or empty format falls back to plain ToString; with format "000" a score
                // of 42 displays as "042".
                if (!string.IsNullOrEmpty(format))
                {
                    return score.ToString(format);
                }
                else
                {
                    return score.ToString();
                }
            }
        }

        /// <summary>
        /// Save text ignores the format, so what is stored does not depend on how the score is
        /// displayed.
        /// </summary>
        public string TextForSave { get { return score.ToString(); } }

        public double Value { get { return score; } }
    }
}
