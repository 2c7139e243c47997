/*
 * Declares a timeline track that holds DissolveClips, binds to a DissolveManager, and blends its
 * clips through a DissolveMixer with one input per clip.
 */
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;

namespace Assets.Code.Rendering
{
    [TrackColor(0.1f, 0.1f, 0.1f)]
    [TrackClipType(typeof(DissolveClip))]
    [TrackBindingType(typeof(DissolveManager))]
    public class DissolveTrack : TrackAsset
    {
        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            return ScriptPlayable<DissolveMixer>.Create(graph, inputCount);
        }

        public override void GatherProperties(PlayableDirector director, IPropertyCollector driver)
        {
            base.GatherProperties(director, driver);
            // Only a bound DissolveManager adds its colour properties, so edit-mode preview
            // changes to them are recorded and restored.
            var binding = director.GetGenericBinding(this) as DissolveManager;
            if (binding is not null)
                binding.AddPlayableProperties(driver);
        }
    }
}
