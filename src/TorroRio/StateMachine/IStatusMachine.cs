using System;
using System.Collections.Generic;

namespace TorroRio.StateMachine
{
    /// <summary>
    /// Declares a state machine over IStatus that is started with a given state, driven through
    /// OnUpdate and ended with Shutdown, with flags for running and destroyed. States are looked up
    /// by generic type or Type, listed, and switched with ChangeState.
    /// </summary>
    public interface IStatusMachine
    {
        int StateCount { get; }
        bool IsRunning { get; }
        bool IsDestroyed { get; }
        string CurrentStateName { get; }

        void StartStatus<TStatus>() where TStatus : IStatus;
        void StartStatus(Type statusType);
        bool HasState<TStatus>() where TStatus : IStatus;
        bool HasState(Type stateType);
        IStatus GetState<TStatus>() where TStatus : IStatus;
        IStatus GetState(Type stateType);
        IStatus[] GetAllStates();
        /// <summary>
        /// This overload fills a list the caller supplies instead of returning an array.
        /// </summary>
        void GetAllStates(List<IStatus> results);
        bool IsCurrentState(Type stateType);

        void OnUpdate();
        void Shutdown();

        void ChangeState<TStatus>() where TStatus : IStatus;
        void ChangeState(Type stateType);
    }
}
