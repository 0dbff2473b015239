// Stand-ins for image effects (Kino's glitches and the frost effect): they belong to a renderer,
// which is not rebuilt, so each is a plain component that tells the trace when it is switched.
using UnityEngine;

namespace Kino
{
    public class AnalogGlitch : MonoBehaviour
    {
        public float verticalJump;
        public float horizontalShake;

        internal override void EnabledChanged()
        {
            Engine.Trace("[effect] AnalogGlitch " + (enabled ? "on" : "off"));
        }
    }

    public class DigitalGlitch : MonoBehaviour
    {
        internal override void EnabledChanged()
        {
            Engine.Trace("[effect] DigitalGlitch " + (enabled && gameObject.activeInHierarchy ? "on" : "off"));
        }
    }
}

public class FrostEffect : MonoBehaviour
{
    internal override void EnabledChanged()
    {
        Engine.Trace("[effect] FrostEffect " + (enabled ? "on" : "off"));
    }
}
