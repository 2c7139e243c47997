using System;
using System.Collections.Generic;
using Assets.Code.Rendering;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.UI;
using Xunit;

namespace Assets.Code.Tests
{
    public class DissolveTests
    {
        /// <summary>
        /// Records each AddFromName request as a (component type, object, property name) tuple, in
        /// call order.
        /// </summary>
        private class Collector : IPropertyCollector
        {
            public readonly List<(Type, GameObject, string)> m_Added = new List<(Type, GameObject, string)>();

            public void AddFromName<T>(GameObject obj, string name) where T : Component => m_Added.Add((typeof(T), obj, name));
        }

        [Fact]
        public void ClipGivesEachPlayableACopyOfItsTemplate()
        {
            var clip = new DissolveClip();
            clip.template.dissolve = 0.3f;
            var graph = PlayableGraph.Create();
            // Each CreatePlayable call clones the template, so the two behaviours are separate
            // objects that both start with dissolve 0.3.
            var first = ((ScriptPlayable<DissolveBehavior>)clip.CreatePlayable(graph, null)).GetBehaviour();
            var second = ((ScriptPlayable<DissolveBehavior>)clip.CreatePlayable(graph, null)).GetBehaviour();

            Assert.Equal(0.3f, first.dissolve);
            Assert.NotSame(first, second);
            Assert.NotSame(clip.template, second);
            // Behavior refers to the behaviour of the most recent CreatePlayable call, here the
            // second one.
            Assert.Same(second, clip.Behavior);
        }

        [Fact]
        public void MixerBlendsClipsOverTheDefaultAndRestoresIt()
        {
            var manager = new GameObject("Ink").AddComponent<DissolveManager>();
            manager.Blend = 0.5f;
            var graph = PlayableGraph.Create();
            var mixer = new DissolveTrack().CreateTrackMixer(graph, null, 1);
            var clip = new DissolveClip();
            clip.template.dissolve = 1;
            graph.Connect(clip.CreatePlayable(graph, null), 0, mixer, 0);
            mixer.SetInputWeight(0, 0.4f);
            var behaviour = ((ScriptPlayable<DissolveMixer>)mixer).GetBehaviour();

            // With null player data the mixer writes nothing, so the preset 0.5 survives.
            behaviour.ProcessFrame(mixer, new FrameData(), null);
            Assert.Equal(0.5f, manager.Blend);
            behaviour.ProcessFrame(mixer, new FrameData(), manager);
            // Blend moves from 0.5 toward the clip's 1 by its weight 0.4: 0.5 × 0.6 + 1 × 0.4 =
            // 0.7, compared to five digits because of float rounding.
            Assert.Equal(0.7f, manager.Blend, 5);
            // Destroying the graph triggers OnPlayableDestroy, which restores the 0.5 that was in
            // place before mixing.
            graph.Destroy();
            Assert.Equal(0.5f, manager.Blend);
        }

        [Fact]
        public void ManagerCarriesTheBlendInItsImageColour()
        {
            var go = new GameObject("Ink");
            var rect = (RectTransform)go.transform;
            // The non-zero offsets set here must be reset to zero by the manager, which also
            // stretches the rect to its parent with anchorMax (1, 1).
            rect.offsetMin = rect.offsetMax = new Vector2(5, 5);
            var manager = go.AddComponent<DissolveManager>();
            var image = go.GetComponent<Image>();
            Assert.Equal(new Vector2(1, 1), rect.anchorMax);
            Assert.Equal(new Vector2(0, 0), rect.offsetMin);
            Assert.Equal(new Vector2(0, 0), rect.offsetMax);
            Assert.Equal("VFX/UI/UIInkDissolve", image.material.shader.name);

            manager.m_TMP = go.AddComponent<TMP_Text>();
            manager.m_Invert = true;
            image.SetAlpha(0.6f);
            manager.Blend = 0.25f;
            // With m_Invert set, a blend of 0.25 puts 1 − 0.25 = 0.75 in red, while green and blue
            // stay 1 and the alpha of 0.6 set earlier is kept.
            Assert.Equal(new Color(0.75f, 1, 1, 0.6f), image.color);
            Assert.Equal(0.6f, image.Alpha());
            // The text colour mirrors the image colour.
            Assert.Equal(image.color, manager.m_TMP.color);
            manager.m_Invert = false;
            manager.enabled = false;
            // Disabling the manager drops the blend to 0; with m_Invert now false, red is 0 too.
            Assert.Equal(0, manager.Blend);
            Assert.Equal(0, image.color.r);

            var own = new GameObject("Own");
            var material = new Material(null);
            own.AddComponent<Image>().material = material;
            own.AddComponent<DissolveManager>();
            // An Image that already has a material keeps it when a DissolveManager is added.
            Assert.Same(material, own.GetComponent<Image>().material);
        }

        [Fact]
        public void TrackGathersTheImageColourOfItsBinding()
        {
            var director = new GameObject("Director").AddComponent<PlayableDirector>();
            var track = new DissolveTrack();
            var collector = new Collector();
            track.GatherProperties(director, collector);
            // Without a binding on the director, the track requests nothing.
            Assert.Empty(collector.m_Added);

            var manager = new GameObject("Ink").AddComponent<DissolveManager>();
            director.SetGenericBinding(track, manager);
            track.GatherProperties(director, collector);
            // Once bound, the track requests exactly one property, m_Color of the Image on the
            // manager's GameObject; Assert.Single returns that sole entry.
            Assert.Equal((typeof(Image), manager.gameObject, "m_Color"), Assert.Single(collector.m_Added));
        }

        [Fact]
        public void PrepTrackNamesTheTrackAfterItsBinding()
        {
            var track = new DissolveTrack { name = "Track" };
            var go = new GameObject("Director");
            // Without a PlayableDirector on the object, PrepTrack fails.
            Assert.False(track.PrepTrack(go, out DissolveManager binding));

            var director = go.AddComponent<PlayableDirector>();
            director.SetGenericBinding(track, new GameObject("Other").AddComponent<Image>());
            Assert.False(track.PrepTrack(go, out binding));
            // A binding that is not a DissolveManager also fails and leaves the track's name
            // unchanged.
            Assert.Equal("Track", track.name);

            var manager = new GameObject("Ink").AddComponent<DissolveManager>();
            director.SetGenericBinding(track, manager);
            Assert.True(track.PrepTrack(go, out binding));
            Assert.Same(manager, binding);
            // A DissolveManager binding succeeds, is returned through the out parameter, and
            // renames the track to the bound object's name followed by " DissolveTrack".
            Assert.Equal("Ink DissolveTrack", track.name);
        }
    }
}
