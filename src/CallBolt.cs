/*
 * Fires a burst of five lightning bolts between start and end through the plugin's
 * LightningBoltScript, which must sit on the same object. Each call tints the script, then queues
 * bolts with staggered delays and randomized lifetimes.
 */
using UnityEngine;
using System;
using DigitalRuby.ThunderAndLightning;                        //NOTE: uses this lightning plugin that lets you generate different thunder and lightning beams

public class CallBolt : MonoBehaviour {
	public Vector3 start;
	public Vector3 end;
	public float trunkWidth;
	public float glowIntensity;
	public float chaosFactor;
	
	//Colors
	public Color myLightningTintColor;
	public Color myGlowTintColor;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public void CallLightning() {
		
		LightningBoltScript lightning = gameObject.GetComponent<LightningBoltScript> ();

		lightning.LightningTintColor = myLightningTintColor;
		lightning.GlowTintColor = myGlowTintColor;
		int count = 5;

		float duration = 0.25f;

		float delay = 0.0f;

		
		System.Random r = new System.Random ();
		

		int generations = 6;

		float glowWidthMultiplier = 4f;			

		float forkedness = 0.25f;

		// With duration 0.25 and count 5, this is max(1/30, 0.05) = 0.05 s per bolt.
		float minimumLifeTimePerCount = Mathf.Max(1.0f / 30.0f, (duration / (float)count));
		float fadePercent = 0.15f;		

		float growthMultiplier = 0.1904763f;

		
		// The body sees count 4, 3, 2, 1 and 0, so the fourth bolt gets exactly 0.05 s and the
		// rest get 0.04 to 0.06 s.
		while (count-- > 0)
		{
			LightningBoltParameters p = new LightningBoltParameters
			{

				Start = start,
				End = end,
				Generations = generations,

				LifeTime = (count == 1 ? minimumLifeTimePerCount : minimumLifeTimePerCount * ((float)r.NextDouble() * 0.4f + 0.8f)),
				Delay = delay,
				ChaosFactor = chaosFactor,
				TrunkWidth = trunkWidth,
				GlowIntensity = glowIntensity,
				GlowWidthMultiplier = glowWidthMultiplier,
				Forkedness = forkedness,
				Random = r,
				FadePercent = fadePercent,
				GrowthMultiplier = growthMultiplier

			};
			
			lightning.CreateLightningBolt (p);
			// Each following bolt starts 0.02 to 0.06 s after the previous one; the first starts
			// at once.
			delay += minimumLifeTimePerCount * ((float)r.NextDouble() * 0.8f + 0.4f);
		}
		
	}
}
