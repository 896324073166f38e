/*
 * Resolves a resource config ID to its asset path through the kernel's binary config data.
 */
using UnityEngine;

// 角色Builder工具类
// 该类方法供Builder和ComponentBase使用(ComponentBase的文件热更新)
public class BuilderHelper
{
    // 根据角色 资源配置表ID 获取资源路径
    public static string GetAssetPath(int resConfigId)
    {
        return GameKernel.GetBinData().GetResConfigById(resConfigId).Path;
    }
}
