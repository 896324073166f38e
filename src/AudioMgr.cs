/*
 * Wraps FMOD playback: one-shot calls play and are forgotten, while the StartAudioEvent methods
 * create instances and keep them in eventList, so later calls can check for duplicates and release
 * them together. Initialize must run first, because it creates eventList and the start and release
 * methods use it directly. The pause, bus and VCA calls go straight to FMOD and act on everything
 * it plays, whether the instance is tracked or not.
 */
using System.Collections.Generic;
using UnityEngine;
using FMOD.Studio;
using FMODUnity;
public class AudioMgr : IInitializeable
    {
        /// <summary>
        /// These bus paths are meant for PauseAudioBus; volume is set through separate VCA paths
        /// further down.
        /// </summary>
        public const string BUS_MUSIC = "bus:/Music";
        public const string BUS_SFX = "bus:/SFX";
        public const string BUS_UI = "bus:/UI";

        List<EventInstance> eventList;

        Vector3 listenerPos;

        

        /// <summary>
        /// The default position is the origin. The instance is not tracked, so neither the
        /// soleEvent check nor ReleaseAllEvents ever sees it.
        /// </summary>
        public void PlayAudioOneShot(string eventPath, Vector3 position = new Vector3())
        {
            RuntimeManager.PlayOneShot(eventPath, position);
        }

        public void PlayAudioOneShotAttached(string eventPath, GameObject gameObject)
        {
            RuntimeManager.PlayOneShotAttached(eventPath, gameObject);
        }

        public void StartAudioEvent(string eventPath, Vector3 position = new Vector3(), bool soleEvent = false)
        {
            // With soleEvent, a start is skipped when an instance with the same path is already in
            // eventList. For example, two calls with the same path and soleEvent true create only
            // one instance.
            if (soleEvent && CheckEventInstanceExist(eventPath)) return;

            EventInstance instance = RuntimeManager.CreateInstance(eventPath);
            instance.set3DAttributes(RuntimeUtils.To3DAttributes(position));
            instance.start();
            eventList.Add(instance);
            Debug.Log("#AudioMgr#AudioEvent " + eventPath + " started.");
        }

        public void StartAudioEventAttached(string eventPath, GameObject gameObject, bool soleEvent = false)
        {
            if (soleEvent && CheckEventInstanceExist(eventPath)) return;

            EventInstance instance = RuntimeManager.CreateInstance(eventPath);
            RuntimeManager.AttachInstanceToGameObject(instance, gameObject.transform, gameObject.GetComponent<Rigidbody>());
            instance.start();
            eventList.Add(instance);
        }

        bool CheckEventInstanceExist(string targetEventPath)
        {
            EventDescription tempDesc;
            string tempPath;

            // A linear scan that reads each tracked instance's description path, so its cost grows
            // with the number of instances in eventList.
            for (int i = 0, length = eventList.Count; i < length; i++)
            {
                eventList[i].getDescription(out tempDesc);
                tempDesc.getPath(out tempPath);
                
                if (tempPath == targetEventPath)
                {
                    return true;
                }
            }
            return false;
        }

        public void PauseAllEvents(bool paused)
        {
            // The empty-list message is only a log; the global pause below runs either way.
            if (eventList.Count == 0)
            {
                Debug.Log("[AudioMgr]There is no event to pause.");
            }

            RuntimeManager.PauseAllEvents(paused);
        }

        public void PauseAudioBus(string busPath, bool paused)
        {
            Bus bus = RuntimeManager.GetBus(busPath);
            bus.setPaused(paused);
        }

        public void ReleaseAllEvents()
        {
            if(eventList.Count == 0)
            {
                Debug.Log("[AudioMgr]There is no event to release.");
            }

            for (int i = 0, length = eventList.Count; i < length; i++)
            {
                // Release marks each instance to be freed once it has stopped, so calling it
                // before stop still lets the fade-out play.
                eventList[i].release();
                eventList[i].stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            }
            eventList.Clear();
        }

        public void SetGlobalSfxVolume(float volume)
        {
            // This uses VCA paths rather than the bus constants above. The value goes to FMOD
            // unchanged as a linear volume level, where 1 is full volume.
            RuntimeManager.GetVCA("vca:/SFX").setVolume(volume);
        }

        public void SetGlobalMusicVolume(float volume)
        {
            RuntimeManager.GetVCA("vca:/Music").setVolume(volume);
        }

        #region
        public  void Initialize()
        {
            eventList = new List<EventInstance>();

            Debug.Log("AudioMgr initialized.");
        }

        public  void UnInitialize()
        {
            
        }
        #endregion
    }
