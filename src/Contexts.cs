/*
 * Gives one shared entry point that maps a numeric character id to its context and spawns the
 * character there. The first request for each id also creates that context's singleton host
 * object.
 */
using UnityEngine;
using DataBase;

/// <summary>
/// 多上下文管理，无继承，提供对外公开的实体的创建，支持多上下文
/// 提供的内容有单例模式
/// </summary>
public class Contexts
{
    #region 单例
    private static Contexts _instance;
    public static Contexts Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Contexts();
            }
            return _instance;
        }

        // The setter lets the shared instance be replaced or cleared. A null value makes the next
        // read create a fresh instance.
        set { _instance = value; }
    }

    #endregion

    public IEntity CreateEntityById(int id, Vector3 pos, Vector3 rotate) // 创建实体
    {
        IEntity entity = null;
        switch (id)
        {
            case 1001:
                //不赋值，通过gopool赋值
                entity = People1001Context.Instance.CreateEntity(pos, rotate);

                break;
            case 1002:
                entity = People1002Context.Instance.CreateEntity(pos, rotate);
                break;
            case 1003:
                entity = People1003Context.Instance.CreateEntity(pos, rotate);
                break;
            case 1004:
                entity = People1004Context.Instance.CreateEntity(pos, rotate);
                break;
            case 1005:
                entity = People1005Context.Instance.CreateEntity(pos, rotate);
                break;
            // Ids outside 1001–1005 return null, so callers must check the result.
            default:
                entity = null;
                break;
        }
        return entity;
    }
}
