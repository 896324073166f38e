using UnityEngine;

namespace TorroRio.Game
{
    /// <summary>
    /// Holds a result as two strings, a code and its data.
    /// </summary>
    public struct ResultObj
    {
        public string code;
        public string data;

    }
}
