/*
 * Serializable pair of float bounds; nothing here makes Minimum stay at or below Maximum.
 */
using System;

namespace DigitalRuby.ThunderAndLightning
{
    [Serializable]
    public struct RangeOfFloats
    {
        public float Minimum;
        public float Maximum;
    }
}
