// The scene table: the Loading scene, and what `add TYPE` puts beside the loose scripts (the
// components and objects their code reaches for, as their scenes would have them).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Puts a main camera in the scene first, then an object named "Loading" that carries the
        /// Loading component.
        /// </summary>
        static void Build_Loading()
        {
            MainCamera();
            Obj("Loading").With<Loading>();
        }

        /// <summary>
        /// Picks the extras by the script type's name; a name with no case adds nothing beyond the
        /// object itself.
        /// </summary>
        static partial void AddExtras(GameObject g, Type type)
        {
            switch (type.Name)
            {
                case "JSUseExample": g.With<PlayServiceConnection>(); break;
                case "instantiate":
                    // The spawned-particle prefab gets its ParticleSystem before the instantiate
                    // component is added, so SpawnedParticle refers to a complete prefab.
                    GameObject particle = Prefab("SpawnedParticle");
                    particle.With<ParticleSystem>();
                    g.With<instantiate>(i => i.SpawnedParticle = particle);
                    break;
                // The rename lets FuncAdsBtn find this object by name, so it adds a second AdsTest
                // only when no "AdsTwoCap" object exists yet.
                case "AdsTest": g.name = "AdsTwoCap"; break;
                case "FuncAdsBtn": if (GameObject.Find("AdsTwoCap") == null) Obj("AdsTwoCap").With<AdsTest>(); break;
                case "AdsStateLogScript": g.With<Text>(); break;
                case "AdManager":
                    // Takes the first GuiFreeCoin found among all objects; when there is none,
                    // guiFreeCoinObj stays null.
                    GuiFreeCoin free = Engine.AllObjects().Select(o => o.GetComponent<GuiFreeCoin>()).FirstOrDefault(c => c != null);
                    g.With<AdManager>(a => a.guiFreeCoinObj = free == null ? null : free.gameObject);
                    break;
                case "KnightsWalkingScript": g.With<Animator>(); break;
                case "flickering": g.With<Light>(l => l.intensity = 2); break;
                case "StarSound": g.With<StarSound>(s => s.Game = UnityEngine.Object.FindObjectOfType<GameManager>()); break;
                // The particle system goes on a new child named "Particle", not on g itself.
                case "CFX_ShurikenThreadFix": Obj("Particle", g).With<ParticleSystem>(); break;
                case "LayerOrderSprite": g.With<SpriteRenderer>(); break;
                case "ParticleRenderTop":
                case "ParticleSorting":
                case "GUITextSorting": g.With<ParticleSystem>(); g.With<ParticleSystemRenderer>(); break;
                case "TextSorting": g.With<CanvasRenderer>(); g.With<Text>(); break;
                case "SpriteRotator":
                    // A turret: it sees monsters in its trigger circle and fires shots that follow them.
                    // In a stage it stands by gate 1, a tile above its corridor and two tiles in.
                    GameObject gate = GameObject.Find("monGate1");
                    // Without a monGate1 in the scene, the turret keeps whatever position it
                    // already had.
                    if (gate != null) g.transform.position = gate.transform.position + new Vector3(-1.74f, 0.87f, 0);
                    g.With<SpriteRenderer>();
                    g.With<CircleCollider2D>(c => { c.isTrigger = true; c.radius = 4; });
                    // The kinematic body lets the trigger circle report monsters without gravity
                    // moving the turret.
                    g.With<Rigidbody2D>(r => r.isKinematic = true);
                    GameObject fire = Prefab("Fire");
                    fire.With<SpriteRenderer>();
                    fire.With<FireFollow>(f => f.speed = 4);
                    g.With<SpriteRotator>(r =>
                    {
                        // The array has eight slots, one for each entry in angleOfSprites, at
                        // 45-degree steps running from 0 to 180 and then from -135 to -45.
                        r.sprites = new Sprite[8];
                        r.angleOfSprites = new float[] { 0, 45, 90, 135, 180, -135, -90, -45 };
                        r.speed = 1;
                        r.fireObject = fire;
                    });
                    break;
            }
        }
    }
}
