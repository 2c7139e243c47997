/*
 * Defines the timeline clip asset for dissolves: each playable it creates is built from the
 * serialized template, and the clip keeps a handle to the most recently created behaviour.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Assets.Code.Rendering
{
    public class DissolveClip : PlayableAsset, ITimelineClipAsset
    {
        public DissolveBehavior template = new DissolveBehavior();

        public DissolveBehavior Behavior { get; private set; }

        public override double duration => 2.0;

        /// <summary>
        /// Blending lets overlapping clips crossfade through the mixer's input weights, and
        /// extrapolation lets a clip's value hold past its ends.
        /// </summary>
        public ClipCaps clipCaps => ClipCaps.Blending | ClipCaps.Extrapolation;

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var playable = ScriptPlayable<DissolveBehavior>.Create(graph, template);
            Behavior = playable.GetBehaviour();
            return playable;
        }

        public static implicit operator bool(DissolveClip exists) => exists != null;
    }
}
