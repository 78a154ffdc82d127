namespace DigitalRuby.ThunderAndLightning
{
    /// <summary>
    /// Lightning bolt mesh render modes
    /// </summary>
    public enum LightningBoltRenderMode
    {
        /// <summary>
        /// MeshRenderer mode, render lightning using squares, billboarded to the main camera. For a soft-light glow,
        /// fade the light emitter pefectly in sync with the lightning.
        /// </summary>
        MeshRendererSquareBillboardGlow,

        /// <summary>
        /// MeshRenderer mode, render lightning using lines and a glow texture, fade the light emitter with noise to 
        /// create a blinking light emitter.
        /// </summary>
        MeshRendererLineGlow
    }
}
