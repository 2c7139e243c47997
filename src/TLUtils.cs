/*
 * Extension helpers: reading or replacing an image's alpha, and resolving a track's binding
 * through a GameObject's PlayableDirector while renaming the track after it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.Timeline;
using UnityEngine.Playables;

namespace Assets.Code
{
    public static class TLUtils
    {
        public static float Alpha(this Image image) => image.color.a;

        /// <summary>
        /// The whole colour is reassigned, keeping red, green and blue and replacing only alpha.
        /// </summary>
        public static void SetAlpha(this Image image, float alpha) => image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);

        public static bool PrepTrack<T>(this TrackAsset track, GameObject go, out T binding)
            where T : UnityEngine.Object
        {
            binding = default;

            if (go.TryGetComponent(out PlayableDirector director))
            {
                binding = director.GetGenericBinding(track) as T;
                if (binding != null && !string.IsNullOrEmpty(binding.name))
                {
                    // The type name is cut to its last dot-separated part, so a binding named Fade
                    // on a DissolveTrack names the track "Fade DissolveTrack".
                    string name = track.GetType().ToString();
                    if (name.Contains("."))
                    {
                        var pieces = name.Split('.');
                        name = pieces[pieces.Length - 1];
                    }

                    track.name = $"{binding.name} {name}";
                }
            }

            // False when the GameObject has no director, nothing is bound, or the binding is not a
            // T.
            return binding != null;
        }
    }
}
