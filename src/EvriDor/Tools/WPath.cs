/*
 * Central paths for asset bundles and editor tools. Built bundles go under StreamingAssets/WAB in
 * one folder per platform, with editor and player on the same OS sharing a folder. Bundle source
 * settings sit under Assets/Res/WAB, and the module editor path is project-relative.
 */
using UnityEngine;

namespace EvriDor.Tools
{
    /// <summary>
    /// 存储路径的类
    /// </summary>
    public class WPath
    {

        public static string ABBuildOutPutDir(RuntimePlatform platform)
        {
            // Stays null for any platform not listed in the switch, so callers get null there.
            string output = null;
            switch (platform)
            {
                case RuntimePlatform.WindowsPlayer:
                    {
                        output = Application.streamingAssetsPath + "/WAB/Windows";
                        break;
                    }
                // Shares the Windows player folder, so bundles built in the editor are read from
                // the same place.
                case RuntimePlatform.WindowsEditor:
                    {
                        output = Application.streamingAssetsPath + "/WAB/Windows";
                        break;
                    }
                case RuntimePlatform.OSXPlayer:
                    {
                        output = Application.streamingAssetsPath + "/WAB/OSX";
                        break;
                    }
                // Shares the OSX player folder, so bundles built in the editor are read from the
                // same place.
                case RuntimePlatform.OSXEditor:
                    {
                        output = Application.streamingAssetsPath + "/WAB/OSX";
                        break;
                    }
                case RuntimePlatform.Android:
                    {
                        output = Application.streamingAssetsPath + "/WAB/Android";
                        break;
                    }
                case RuntimePlatform.IPhonePlayer:
                    {
                        output = Application.streamingAssetsPath + "/WAB/iOS";
                        break;
                    }
            }
            return output;
        }

        public static string SrcABDir
        {
            //原始资源 资源打资源包的配置文件的路径
            get
            {
                // Application.dataPath points at the Assets folder, so this resolves to
                // Assets/Res/WAB.
                return Application.dataPath + "/Res/WAB";
            }
        }

        public static string CreateModulesPath
        {
            //模块类编辑器路径
            get
            {
                // Relative to the project root, unlike the absolute paths above.
                return "Assets/EvriDor/Framework/Modules/";
            }
        }

        public static string CreateUIPath
        {
            get
            {
                return "";
            }
        }
    }

}
