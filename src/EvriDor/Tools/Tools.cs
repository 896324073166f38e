/*
 * Holds the mode id passed to GameRank.getSelfGoods when diamonds are read.
 */
using UnityEngine;

namespace EvriDor.Tools
{
    public class Tools
    {
        public static string mode_id = "ytdd";

    }
}
