// Stand-in for the Thunder and Lightning plug-in (DigitalRuby.ThunderAndLightning): the
// LightningBoltScript component and its LightningBoltParameters, as CallBolt uses them. It is a plain
// renderer: it keeps the tint colours and prints each bolt it is asked to draw as
// "bolt (x,y) -> (x,y)" (start and end, rounded to two decimals), drawing nothing.
using System.Globalization;
using UnityEngine;

namespace DigitalRuby.ThunderAndLightning
{
    public class LightningBoltScript : MonoBehaviour
    {
        public Color LightningTintColor;
        public Color GlowTintColor;

        public void CreateLightningBolt(LightningBoltParameters p)
        {
            Debug.Log("bolt " + Point(p.Start) + " -> " + Point(p.End));
        }

        static string Point(Vector3 v)
        {
            return "(" + v.x.ToString("0.##", CultureInfo.InvariantCulture) + "," + v.y.ToString("0.##", CultureInfo.InvariantCulture) + ")";
        }
    }

    public class LightningBoltParameters
    {
        public Vector3 Start;
        public Vector3 End;
        public int Generations;
        public float LifeTime;
        public float Delay;
        public float ChaosFactor;
        public float TrunkWidth;
        public float GlowIntensity;
        public float GlowWidthMultiplier;
        public float Forkedness;
        public System.Random Random;
        public float FadePercent;
        public float GrowthMultiplier;
    }
}
