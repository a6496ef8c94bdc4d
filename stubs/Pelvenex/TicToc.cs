// Part of the replacement of the Pelvenex library, written from the bench's calls.
using System.Diagnostics;

namespace Pelvenex
{
    public class TicToc
    {
        Stopwatch watch = new Stopwatch();

        /// <summary>
        /// Starts the timer again from zero.
        /// </summary>
        public void Tic()
        {
            watch.Restart();
        }

        /// <summary>
        /// The milliseconds since the last Tic.
        /// </summary>
        public long Toc()
        {
            return watch.ElapsedMilliseconds;
        }
    }
}
