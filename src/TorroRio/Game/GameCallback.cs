using UnityEngine;

namespace TorroRio.Game
{
    /// <summary>
    /// Declares a parameterless callback type that returns nothing.
    /// </summary>
    public delegate void GameCallback();
}
