// Stand-in for the ranking server that naichilab.RankingLoader sends scores to (a game's online
// server): it keeps each board's scores in memory for this run and answers a board's best N.
using System.Collections.Generic;
using System.Linq;

namespace RankingService
{
    public static class RankingServer
    {
        private static readonly Dictionary<int, List<double>> boards = new Dictionary<int, List<double>>();

        public static void Send(int board, double score)
        {
            if (!boards.TryGetValue(board, out List<double> scores)) boards[board] = scores = new List<double>();
            scores.Add(score);
        }

        /// <summary>The board's best scores, highest first.</summary>
        public static List<double> Top(int board, int count)
        {
            return boards.TryGetValue(board, out List<double> scores) ? scores.OrderByDescending(s => s).Take(count).ToList() : new List<double>();
        }

        /// <summary>Empties every board, as a fresh server would be.</summary>
        public static void Clear() { boards.Clear(); }
    }
}
