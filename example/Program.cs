// Plays the Timeline's part for a Dissolve track: each argument is one clip's dissolve amount.
using System;
using System.Globalization;
using System.Linq;
using Assets.Code;
using Assets.Code.Rendering;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

// Runs a Dissolve track outside the Timeline. It binds a DissolveManager to the track through a
// PlayableDirector and builds a mixer with one clip playable per dissolve value. It then feeds
// each clip alone at weights 0.4 and 1, printing the resulting blend and colours, and finally
// prints the blend left after the graph is destroyed.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// Parsing runs under the invariant culture set above, so "0.5" reads as one half on any machine;
// with no arguments, two clips of 1 and 0.5 are used.
float[] dissolves = args.Length > 0 ? args.Select(float.Parse).ToArray() : new[] { 1f, 0.5f };

var ink = new GameObject("Ink");
var manager = ink.AddComponent<DissolveManager>();
manager.m_TMP = ink.AddComponent<TMP_Text>();
// The Image is read only after AddComponent<DissolveManager>, which gives the object an Image
// using the dissolve shader.
var image = ink.GetComponent<Image>();
var directorObject = new GameObject("Director");
var track = new DissolveTrack();
directorObject.AddComponent<PlayableDirector>().SetGenericBinding(track, manager);
// PrepTrack names the track after its bound object, here "Ink DissolveTrack", which the next line
// prints.
track.PrepTrack(directorObject, out DissolveManager _);
Console.WriteLine($"Track: {track.name}, shader: {image.material.shader.name}");

var graph = PlayableGraph.Create();
var mixer = track.CreateTrackMixer(graph, directorObject, dissolves.Length);
for (int i = 0; i < dissolves.Length; i++)
{
    var clip = new DissolveClip();
    clip.template.dissolve = dissolves[i];
    graph.Connect(clip.CreatePlayable(graph, directorObject), 0, mixer, i);
}

var mixerBehaviour = ((ScriptPlayable<DissolveMixer>)mixer).GetBehaviour();
for (int i = 0; i < dissolves.Length; i++)
{
    foreach (float weight in new[] { 0.4f, 1f })
    {
        for (int input = 0; input < dissolves.Length; input++)
            mixer.SetInputWeight(input, input == i ? weight : 0);
        // The manager must be passed as player data; with null, the mixer leaves Blend untouched.
        mixerBehaviour.ProcessFrame(mixer, new FrameData(), manager);
        var weights = string.Join(" ", Enumerable.Range(0, dissolves.Length).Select(mixer.GetInputWeight));
        Console.WriteLine($"Weights {weights}: blend {manager.Blend}, image {image.color}, text {manager.m_TMP.color}");
    }
}

// Destroying the graph calls OnPlayableDestroy on each behaviour, which puts Blend back to its
// value from before mixing.
graph.Destroy();
Console.WriteLine($"Graph destroyed: blend {manager.Blend}");
