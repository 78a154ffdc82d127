/*
 * Two-valued setting choosing between the script's own quality and a limit set by the quality
 * setting.
 */
namespace DigitalRuby.ThunderAndLightning
{
    public enum LightningBoltQualitySetting
    {
        UseScript,
        LimitToQualitySetting
    }
}
