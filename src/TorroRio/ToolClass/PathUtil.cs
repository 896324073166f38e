/*
 * Exposes the engine's standard folder locations through static methods. Each method returns the
 * matching UnityEngine.Application property unchanged.
 */
using UnityEngine;

namespace TorroRio.ToolClass
{
    /// <summary>
    /// 路径
    /// </summary>
    public static class PathUtil
    {
        /// <summary>
        /// 资源包路径
        /// </summary>
        /// <returns></returns>
        public static string GetStreamingAssetsPath()
        {
            // Returns the folder shipped inside the build as-is. On some platforms it cannot be
            // read with plain file APIs.
            return Application.streamingAssetsPath;
        }

        /// <summary>
        /// 数据路径
        /// </summary>
        /// <returns></returns>
        public static string GetDataPath()
        {
            return Application.dataPath;
        }
        
        /// <summary>
        /// 持久化路径
        /// </summary>
        /// <returns></returns>
        public static string GetPersistentDataPath()
        {
            // Returns the folder kept between runs, which can be written at runtime.
            return Application.persistentDataPath;
        }
    }
}
