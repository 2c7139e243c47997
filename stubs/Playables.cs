// A stand-in for Unity's Playables and Timeline: only the members these scripts call and those
// the Timeline's part needs to connect them.
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Playables
{
    public class PlayableGraph
    {
        private readonly List<Playable> m_Playables = new List<Playable>();

        public static PlayableGraph Create() => new PlayableGraph();

        internal void Add(Playable playable) => m_Playables.Add(playable);

        /// <summary>
        /// Returns nothing and ignores the source port, whereas Unity's Connect returns whether the
        /// connection succeeded.
        /// </summary>
        public void Connect(Playable source, int sourceOutputPort, Playable destination, int destinationInputPort) => destination.m_Inputs[destinationInputPort] = source;

        /// <summary>
        /// Calls OnPlayableDestroy on each playable the graph created, in creation order, but
        /// leaves the playables usable afterwards, unlike Unity, where they become invalid.
        /// </summary>
        public void Destroy() => m_Playables.ForEach(playable => playable.m_Behaviour.OnPlayableDestroy(playable));
    }

    public class Playable
    {
        internal PlayableBehaviour m_Behaviour;
        internal Playable[] m_Inputs;
        internal float[] m_Weights;

        public int GetInputCount() => m_Inputs.Length;

        public Playable GetInput(int inputPort) => m_Inputs[inputPort];

        public float GetInputWeight(int inputPort) => m_Weights[inputPort];

        public void SetInputWeight(int inputPort, float weight) => m_Weights[inputPort] = weight;
    }

    public class ScriptPlayable<T> : Playable where T : PlayableBehaviour, new()
    {
        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0) => Create(graph, new T(), inputCount);

        /// <summary>
        /// The playable gets its own copy of the template.
        /// </summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            var playable = new ScriptPlayable<T> { m_Behaviour = template.Clone(), m_Inputs = new Playable[inputCount], m_Weights = new float[inputCount] };
            graph.Add(playable);
            return playable;
        }

        public T GetBehaviour() => (T)m_Behaviour;
    }

    public class PlayableBehaviour
    {
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
        }

        public virtual void OnPlayableDestroy(Playable playable)
        {
        }

        internal PlayableBehaviour Clone() => (PlayableBehaviour)MemberwiseClone();
    }

    /// <summary>
    /// Carries no data in this stub, unlike Unity's FrameData, which reports values such as the
    /// frame's effective weight and delta time.
    /// </summary>
    public struct FrameData
    {
    }

    public abstract class PlayableAsset : Object
    {
        public virtual double duration => 0;

        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    public class PlayableDirector : Behaviour
    {
        private readonly Dictionary<Object, Object> m_Bindings = new Dictionary<Object, Object>();

        public Object GetGenericBinding(Object key) => m_Bindings.TryGetValue(key, out var value) ? value : null;

        public void SetGenericBinding(Object key, Object value) => m_Bindings[key] = value;
    }
}

namespace UnityEngine.Timeline
{
    [Flags]
    public enum ClipCaps
    {
        Extrapolation = 1,
        Blending = 2
    }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }

    public interface IPropertyCollector
    {
        void AddFromName<T>(GameObject obj, string name) where T : Component;
    }

    public abstract class TrackAsset : PlayableAsset
    {
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) => CreateTrackMixer(graph, owner, 0);

        public abstract Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount);

        public virtual void GatherProperties(PlayableDirector director, IPropertyCollector driver)
        {
        }
    }

    public class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b)
        {
        }
    }

    public class TrackClipTypeAttribute : Attribute
    {
        public TrackClipTypeAttribute(Type clipClass)
        {
        }
    }

    public class TrackBindingTypeAttribute : Attribute
    {
        public TrackBindingTypeAttribute(Type type)
        {
        }
    }
}
