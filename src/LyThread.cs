/*
 * Lets code on any thread run an action on Unity's main thread. init, called from the main thread,
 * records that thread and creates a hidden helper object whose coroutine drains a shared queue
 * every 0.2 real-time seconds. Other threads add actions to that queue under a mutex, while the
 * main thread runs them at once. Before init, or after setRunOnMainThreadFunc is given null,
 * runOnAppMainThread runs the action on the caller's thread.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Threading;
using System.Collections.Generic;

public class LyThread
{
    public delegate void RunOnMainThreadFunc(Action action);

    private static RunOnMainThreadFunc m_runOnMainThreadFunc;

    public static void init()
{ 
    MainThreadDispatcher.init();

    // From here on every runOnAppMainThread call goes through the dispatcher.
    m_runOnMainThreadFunc = MainThreadDispatcher.DispatchToMainThread;
}

    /// <summary>
    /// Replaces the dispatcher. Passing null makes actions run inline on the calling thread.
    /// </summary>
    public static void setRunOnMainThreadFunc(RunOnMainThreadFunc runOnMainThreadFunc)
    {
        m_runOnMainThreadFunc = runOnMainThreadFunc;
    }

public static void runOnAppMainThread(Action action)
{
    if (m_runOnMainThreadFunc == null)
    {
        action();
        return;
    }

    m_runOnMainThreadFunc(action);
}

    internal static class MainThreadDispatcher
    {
        private static List<Action> dispatchActions = new List<Action>();
        private static Mutex dispatchActionsMutex = new Mutex();

        private static Thread mainThread = null;
        private static bool helperCreated = false;

        public static int currentFrame = 0;

        public static void init()
        {
            if (mainThread == null)
            {
                Thread _curThread = Thread.CurrentThread;

                // A thread that is MTA, has an id above 1 or comes from the pool is rejected.
                // mainThread then stays null, and every action is queued, even one from the main
                // thread.
                if (_curThread.GetApartmentState() == ApartmentState.MTA || _curThread.ManagedThreadId > 1 || _curThread.IsThreadPoolThread)
                {
                    Debug.Log("Trying to Init a WorkerThread as the MainThread! ");
                }
                else
                {
                    mainThread = _curThread;
                }
            }

            if (!helperCreated)
            {
                createHelperGameObject();
            }
        }

        private static void createHelperGameObject()
        {
            GameObject go = new GameObject("MainThreadDispatchHelper");
            // The tag must be defined in the project's tag list, or Unity throws when it is
            // assigned.
            go.tag = "welvabex";

            // Hidden from both Hierarchy and Inspector, and kept across scene loads below.
            go.AddComponent<MainThreadDispatchHelper>().hideFlags = go.hideFlags = HideFlags.HideInInspector | HideFlags.HideInHierarchy;


            GameObject.DontDestroyOnLoad(go);

            helperCreated = true;
        }

        public static void update()
        {
            dispatchActionsIfPresent();
        }


        private static void dispatchActionsIfPresent()
        {
            // Count is checked without the lock. The list is then swapped under the mutex and run
            // outside it, so actions added during the run wait for the next tick and never change
            // the list being read.
            if (dispatchActions != null && dispatchActions.Count > 0)
            {
                dispatchActionsMutex.WaitOne();
                var dispatchCopy = dispatchActions;
                dispatchActions = new List<Action>();
                dispatchActionsMutex.ReleaseMutex();

                foreach (var action in dispatchCopy)
                {
                    // A failing action is logged, so the rest of the copy and the coroutine go on.
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        public static void DispatchToMainThread(Action action)
        {
            // Compared by thread identity, so an action from the main thread never waits in the
            // queue.
            if (Thread.CurrentThread == mainThread)
            {
                action();
                return;
            }

            dispatchActionsMutex.WaitOne();
            dispatchActions.Add(action);
            dispatchActionsMutex.ReleaseMutex();
        }


    }

    internal class MainThreadDispatchHelper : MonoBehaviour
    {
        Coroutine coroutine = null;

        float WaitForSecondsTime = 0.2f;

        void Awake()
        {
        if (coroutine != null)
            StopCoroutine(coroutine);

        coroutine = StartCoroutine(UpdateTime());
    }

    private IEnumerator UpdateTime()
    {
        while (true)
        {
            // A real-time wait ignores Time.timeScale, so the queue still drains while the game is
            // paused. Queued actions wait up to 0.2 seconds.
            yield return new WaitForSecondsRealtime(WaitForSecondsTime);

            UpdateMainThreadDispatcher();
        }
    }

    private void UpdateMainThreadDispatcher()
    {
        MainThreadDispatcher.update();
    }
    }
}

/*使用方法：
回调在其它线程中，如果需要执行UI相关的代码，则要在主线程中执行。调用下面的方法：
LyThread.runOnAppMainThread(()=>{
	Debug.Log("在unity主线程中调用的方法");
});
*/
