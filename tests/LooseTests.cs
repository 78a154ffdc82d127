// The Connect button, the click-to-spawn particle and the loose scripts, added as a user does with Add Component.
using Xunit;

namespace Tests
{
    public class LooseTests
    {
        [Fact]
        public void ConnectButtonReachesPlayServiceAndClickSpawnsParticle()
        {
            // The last argument names the starting scene. Each "add" attaches its script before
            // the tap that must reach it, and only the final show prints the clone state checked
            // below.
            var h = new Host().Run("add JSUseExample;tap 100 620;add instantiate;tap 640 360;show SpawnedParticle(Clone)", "Title");
            Assert.Contains("Player Connected Event received", h.Output);
            Assert.Contains("SpawnedParticle(Clone) at (0, 0, 2.483) active", h.Output);   // camera at z -10
        }

        [Fact]
        public void LoadersRouteToTheirScenes()
        {
            // Scenes() keeps only the output lines starting with "scene ", so the expected array
            // lists the scenes loaded in order, beginning with the one passed as the starting
            // scene.
            Assert.Equal(new[] { "Title", "Stage_0" }, new Host().Run("add WorldMap;wait 0.1", "Title").Scenes());
            // The bare show comes 0.3 s after the key press, while the Loading scene is up. It
            // prints the scrollbar value that the pattern below needs to have reached at least
            // 0.1.
            var h = new Host().Run("add LoadLevel;wait 0.1;key A;wait 0.3;show;wait 3", "Title");
            Assert.Equal(new[] { "Title", "Loading", "Stage_22" }, h.Scenes());
            Assert.Matches("scrollbar 0\\.[1-9]", h.Output);
            // Removing "\r" lets "\n5\n" match whatever line ends the host writes; the 5 must fill
            // a whole line.
            Assert.Contains("\n5\n", new Host().Run("add test;wait 0.1", "Title").Output.Replace("\r", ""));
        }

        [Fact]
        public void LooseScriptsSetWhatTheySet()
        {
            var h = new Host().Run("add KnightsWalkingScript;add flickering;add LayerOrderSprite;add ParticleSorting;add TextSorting;add ActRotatorExample;" +
                "add StateText;add CFX_ShurikenThreadFix;add BestFitOutline;wait 0.5;show KnightsWalkingScript;show flickering;show LayerOrderSprite;" +
                "show ParticleSorting;show TextSorting;show ActRotatorExample;show Particle;show StateText;wait 2;show StateText", "Title");
            Assert.Contains("Animator walk", h.Output);
            Assert.DoesNotContain("intensity=2\n", h.Output.Replace("\r", ""));
            Assert.Contains("layer=FX order=50", h.Output);
            Assert.Contains("ParticleSystemRenderer layer=Default order=35", h.Output);
            Assert.Contains("Canvas override layer= order=35", h.Output);      // a UI text has no Renderer
            Assert.Matches("rotation=\\(0\\.0, 2\\.[0-9], 0\\.0\\)", h.Output);
            Assert.Contains("ParticleSystem playing", h.Output);
            Assert.Matches("StateText at \\([^)]*\\) active", h.Output);
            Assert.Matches("StateText at \\([^)]*\\) inactive", h.Output);
            // Host.Run appends standard error to Output, so any error text written there fails the
            // test as well.
            Assert.DoesNotContain("error", h.Output);
        }
    }
}
