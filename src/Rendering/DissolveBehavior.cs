/*
 * Carries one clip's dissolve amount, limited to 0–1 in the inspector, which the track mixer reads
 * and weights each frame.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Assets.Code.Rendering
{
    [Serializable]
    public class DissolveBehavior : PlayableBehaviour
    {
        [Range(0, 1)]
        public float dissolve;

        public static implicit operator bool(DissolveBehavior exists) => exists != null;
    }
}
