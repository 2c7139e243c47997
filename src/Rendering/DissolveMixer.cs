/*
 * Mixes the dissolve amounts of a track's clips into its bound DissolveManager each frame. On the
 * first frame with a binding it records the manager's current blend as a default. It fills any
 * weight the clips leave uncovered with that default, and writes the default back when the graph
 * destroys the playable.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Assets.Code.Rendering
{
    public class DissolveMixer : PlayableBehaviour
    {
        private float m_DefaultBlend;
        private DissolveManager m_Binding;
        private bool m_FirstFrameHappened;

        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            m_Binding = playerData as DissolveManager;

            if (!m_Binding)
                return;

            if (!m_FirstFrameHappened)
            {
                m_DefaultBlend = m_Binding.Blend;
                m_FirstFrameHappened = true;
            }

            int inputCount = playable.GetInputCount();
            float blend = 0;
            float totalWeight = 0;

            for (int i = 0; i < inputCount; i++)
            {
                float inputWeight = playable.GetInputWeight(i);
                ScriptPlayable<DissolveBehavior> inputPlayable = (ScriptPlayable<DissolveBehavior>)playable.GetInput(i);
                var input = inputPlayable.GetBehaviour();
                blend += input.dissolve * inputWeight;
                totalWeight += inputWeight;
            }

            // Example: one clip at 0.8 with weight 0.5 and a default of 0.2 gives 0.4 + 0.2 × 0.5
            // = 0.5; with no active clip only the default is written.
            m_Binding.Blend = blend + m_DefaultBlend * (1 - totalWeight);
        }

        public override void OnPlayableDestroy(Playable playable)
        {
            if (m_FirstFrameHappened)
            {
                m_FirstFrameHappened = false;

                if (!m_Binding)
                    return;

                m_Binding.Blend = m_DefaultBlend;
            }
        }

    }
}
