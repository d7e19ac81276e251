/*
 * Declares a meteor collision callback type and two serializable minimum and maximum pairs, one of
 * integers and one of floats, that Unity can store and edit in the inspector; nothing here
 * enforces Minimum <= Maximum.
 */
using System;
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    public delegate void MeteorSwarmCollisionDelegate(MeteorSwarmScript script, GameObject meteor);

    [System.Serializable]
    public struct RangeOfIntegers
    {
        public int Minimum;
        public int Maximum;
    }

    [System.Serializable]
    public struct RangeOfFloats
    {
        public float Minimum;
        public float Maximum;
    }
}
