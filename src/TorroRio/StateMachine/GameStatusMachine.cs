/*
 * The snake game's UI state machine. It owns one instance of each game state and hands itself to
 * each; ChangeState leaves the current state and enters the asked one.
 */
using System;
using System.Collections.Generic;

namespace TorroRio.StateMachine
{
    public class GameStatusMachine
    {
        private static GameStatusMachine _instance;

        public static GameStatusMachine Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameStatusMachine();
                }
                return _instance;
            }
        }

        private readonly Dictionary<Type, GameStatusBase> _states = new Dictionary<Type, GameStatusBase>();
        private GameStatusBase _currentState;

        private GameStatusMachine()
        {
            AddState(new PlayerLeaderStatus());
            AddState(new MainPageStatus());
        }

        private void AddState(GameStatusBase state)
        {
            state.SetMachine(this);
            state.OnInit();
            _states.Add(state.GetType(), state);
        }

        public void ChangeState<TState>() where TState : IStatus
        {
            if (_currentState != null)
            {
                _currentState.OnLeave();
            }
            _currentState = _states[typeof(TState)];
            _currentState.OnEnter();
        }
    }
}
