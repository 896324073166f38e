/*
 * Time helpers: GetBetweenSec gives the seconds from one DateTime to another, positive when the
 * second is later.
 */
using System;

namespace EvriDor
{
    public static class TimeTools
    {
        public static float GetBetweenSec(DateTime from, DateTime to)
        {
            return (float)(to - from).TotalSeconds;
        }
    }
}
