// Stand-in for FMOD Studio's event API (namespaces FMOD and FMOD.Studio): event instances with their
// description, 3D attributes and playback state, buses that pause and VCAs that hold a volume. Nothing is played.
using UnityEngine;

namespace FMOD
{
    public struct ATTRIBUTES_3D
    {
        public Vector3 position;
    }
}

namespace FMOD.Studio
{
    public enum STOP_MODE
    {
        ALLOWFADEOUT,
    }

    public class EventDescription
    {
        readonly string path;

        internal EventDescription(string path) { this.path = path; }

        public void getPath(out string path) { path = this.path; }
    }

    public class EventInstance
    {
        readonly EventDescription description;

        internal ATTRIBUTES_3D Attributes { get; private set; }
        internal Transform AttachedTo { get; set; }
        internal bool Playing { get; private set; }
        internal bool Released { get; private set; }

        internal EventInstance(EventDescription description) { this.description = description; }

        public void getDescription(out EventDescription description) { description = this.description; }
        public void set3DAttributes(ATTRIBUTES_3D attributes) { Attributes = attributes; }
        public void start() { Playing = true; }

        // A released instance is freed once it has stopped, so it leaves the live list then.
        public void stop(STOP_MODE mode)
        {
            Playing = false;
            if (Released) FMODUnity.RuntimeManager.Instances.Remove(this);
        }

        public void release()
        {
            Released = true;
            if (!Playing) FMODUnity.RuntimeManager.Instances.Remove(this);
        }
    }

    public class Bus
    {
        internal bool Paused { get; private set; }

        public void setPaused(bool paused) { Paused = paused; }
    }

    public class VCA
    {
        internal float Volume { get; private set; } = 1f;

        public void setVolume(float volume) { Volume = volume; }
    }
}
