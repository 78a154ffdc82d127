/*
 * Serializable pair of integer bounds; nothing here makes Minimum stay at or below Maximum.
 */
using System;

namespace DigitalRuby.ThunderAndLightning
{
    [Serializable]
    public struct RangeOfIntegers
    {
        public int Minimum;
        public int Maximum;
    }
}
