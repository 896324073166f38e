/*
 * Singleton factory that maps each ActorType to a builder and hands creation requests to it. Init
 * registers one builder per snake type. CreateActorSyncByType looks the builder up by the enum's
 * int value; for a type without one, including None, it logs a warning and returns null.
 */
using System.Collections.Generic;
using UnityEngine;

// 角色工厂类
// 各种对象的生成, 初始化都应由角色工厂进行.
// 现阶段先单独制作蛇头类对象, 之后的接口设计方案尽量以CreateActorSyncByType为友好接口
// 该类管理各种class Builder
public class ActorFactory : Singleton<ActorFactory>
{
    // 角色类型声明. 
    public enum ActorType
    {
        None,
        PlayerSnake, // 玩家蛇
        AiSnake, // Ai蛇
    }
    
    // 构建类容器
    private readonly Dictionary<int, BuilderBase> _builderDict = new Dictionary<int, BuilderBase>();

	// 获取组件, 同时初始化组件各项数据, 并将new出来的对象统一管理
	protected override void Init()
	{
        _builderDict.Add((int) ActorType.PlayerSnake, new PlayerSnakeBuilder());
        _builderDict.Add((int) ActorType.AiSnake, new AiSnakeBuilder());
	}

	// 构建角色
	public T CreateActorSyncByType<T>(ActorType type, int actorConfigId) where T : ActorBase
	{
        // Keys are the enum cast to int, the same casts used in Init.
        if (_builderDict.ContainsKey((int) type))
        {
        	return _builderDict[(int) type].CreateActorSync<T>(actorConfigId);
        }
        else
        {
	        Debug.LogWarning("#" + this.GetType().Name + 
	                         "#. No specified builder. Type == " + type);
	        return null;
        }
	}
	
	// 释放资源，工厂关闭时调用
	protected override void UnInit()
	{
        
	}
}
