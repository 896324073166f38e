/*
 * Gathers acts into one container, sorted by which lifecycle interfaces each one implements. The
 * container then fans each lifecycle call out to the matching list. AddAct files one object into
 * every list it qualifies for. Initialize and UnInitialize call every member in the order the
 * members were added. The three update methods run only while this container's IsEnable is true,
 * and they also skip any member whose own IsEnable is false.
 */
using System.Collections.Generic;

namespace HuHaiRaft
{
    /// <summary>
    /// <para>游戏行为器。</para>
    /// <para>用于初始化，执行，反初始化游戏行为器。</para>
    /// </summary>
    public class Acts : IInitializeAct, IExecuteAct, IFixedExecuteAct, ILateExecuteAct, IUnInitializeAct
    {
        public readonly List<IInitializeAct> _initializeActs = new List<IInitializeAct>();
        public readonly List<IExecuteAct> _executeActs = new List<IExecuteAct>();
        public readonly List<IFixedExecuteAct> _fixedExecuteActs = new List<IFixedExecuteAct>();
        public readonly List<ILateExecuteAct> _lateExecuteActs = new List<ILateExecuteAct>();
        public readonly List<ISteering> _steeringActs = new List<ISteering>();
        public readonly List<IUnInitializeAct> _unInitializeActs = new List<IUnInitializeAct>();

        public bool IsEnable { get; set; }

        public void Initialize(IEntity entity)
        {
            for (int i = 0; i < _initializeActs.Count; i++)
            {
                _initializeActs[i].Initialize(entity);
            }
        }

        /// <summary>
        /// The interface checks are independent rather than else-if, so an act that implements
        /// several interfaces lands in several lists. Adding the same act twice puts it into each
        /// list twice, so it would then run twice per call.
        /// </summary>
        public void AddAct(IAct act)
        {
            if (act is IInitializeAct initializeAct)
            {
                _initializeActs.Add(initializeAct);
            }

            if (act is IExecuteAct executeAct)
            {
                _executeActs.Add(executeAct);
                // Each execute act is switched off as it is added, so OnUpdate skips it until
                // other code sets its IsEnable to true. Fixed and late acts keep whatever IsEnable
                // value they already had.
                executeAct.IsEnable = false;
            }

            if (act is IFixedExecuteAct fixedExecuteAct)
            {
                _fixedExecuteActs.Add(fixedExecuteAct);
            }

            if (act is ILateExecuteAct lateExecuteAct)
            {
                _lateExecuteActs.Add(lateExecuteAct);
            }

            if (act is ISteering steeringAct)
            {
                _steeringActs.Add(steeringAct);
            }

            if (act is IUnInitializeAct unInitializeAct)
            {
                _unInitializeActs.Add(unInitializeAct);
            }
        }

        /// <summary>
        /// There are two gates: the container's IsEnable blocks the whole pass, and each act's own
        /// flag blocks just that act.
        /// </summary>
        public void OnUpdate()
        {
            if (IsEnable)
            {
                for (int i = 0; i < _executeActs.Count; i++)
                {
                    if (_executeActs[i].IsEnable)
                    {
                        _executeActs[i].OnUpdate();
                    }
                }
            }
        }

        public void OnFixedUpdate()
        {
            if (IsEnable)
            {
                for (int i = 0; i < _fixedExecuteActs.Count; i++)
                {
                    if (_fixedExecuteActs[i].IsEnable)
                    {
                        _fixedExecuteActs[i].OnFixedUpdate();
                    }
                }
            }
        }

        public void OnLateUpdate()
        {
            if (IsEnable)
            {
                for (var i = 0; i < _lateExecuteActs.Count; i++)
                {
                    if (_lateExecuteActs[i].IsEnable)
                    {
                        _lateExecuteActs[i].OnLateUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Teardown runs in add order, not in reverse.
        /// </summary>
        public void UnInitialize()
        {
            for (int i = 0; i < _unInitializeActs.Count; i++)
            {
                _unInitializeActs[i].UnInitialize();
            }
        }
    }
}
