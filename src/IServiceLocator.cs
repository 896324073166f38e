/*
 * Registers a service object under an interface type parameter and looks services up by Type.
 */
using System;

public interface IServiceLocator
{
    /// <summary>
    /// 绑定服务
    /// </summary>
    void BindService<TServiceInterface>(object service) where TServiceInterface : class;

    object GetService(Type serviceType);
}
