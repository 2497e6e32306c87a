using static Zalrevel.ScenarioFileLib.Enumerations;

namespace Legacy
{
    /// <summary>
    /// Sound preset parts and groups. The preset-name responses and the sound groups carry the
    /// value of their response id, so a response id can be tested and cast to this enum. The parts
    /// read from legacy preset files (Heart, lungs, Bowel) are negative so they never match a
    /// response id; Group gives the noise group they belong to.
    /// </summary>
    public enum SoundPresetEnum
    {
        Heart = -1,
        LungLeft = -2,
        LungRight = -3,
        Bowel = -4,
        HEART_NOISE = AllResponsesEnum.HEART_NOISE,
        LUNG_NOISE = AllResponsesEnum.LUNG_NOISE,
        BOWEL_NOISE = AllResponsesEnum.BOWEL_NOISE,
        PA = AllResponsesEnum.SPEECH,
        BloodPressureSounds = AllResponsesEnum.ZalrevelResponseBloodPressureSoundsPresetName,
        HeartSoundsType = AllResponsesEnum.ZalrevelResponseHeartSoundPresetName,
        LungSoundsType = AllResponsesEnum.ZalrevelResponseLungSoundPresetName,
        RhythmSoundsType = AllResponsesEnum.ZalrevelResponseRhythmSoundPresetName,
    }

    public static class SoundPresetParts
    {
        /// <summary>
        /// The group a preset of this part is edited and chosen in: heart, both lungs and bowel
        /// belong to their noise; any other part is its own group.
        /// </summary>
        public static SoundPresetEnum Group(this SoundPresetEnum part) =>
            part == SoundPresetEnum.Heart ? SoundPresetEnum.HEART_NOISE :
            part == SoundPresetEnum.LungLeft || part == SoundPresetEnum.LungRight ? SoundPresetEnum.LUNG_NOISE :
            part == SoundPresetEnum.Bowel ? SoundPresetEnum.BOWEL_NOISE : part;
    }

    /// <summary>
    /// The auscultation areas a sound preset plays on.
    /// </summary>
    public enum SoundAreaEnum
    {
        Heart,
        HeartWhole,
        HeartAortic,
        HeartPulmonary,
        HeartTricuspid,
        HeartMitral,
        HeartApex,
        Lungs,
        LungsLeft,
        LungsRight,
        LungsCenterLeft,
        LungsCenterRight,
        LungsLowerLeft,
        LungsLowerRight,
        LungsLowerCenterLeft,
        LungsLowerCenterRight,
        LungLeftUpperAnterior,
        LungLeftLowerAnterior,
        LungLeftUpperPosterior,
        LungLeftLowerPosterior,
        LungRightUpperAnterior,
        LungRightMiddleAnterior,
        LungRightLowerAnterior,
        LungRightUpperPosterior,
        LungRightLowerPosterior,
        Bowel,
        Bowels,
        BowelsLeft,
        BowelsRight,
        BowelUpperLeft,
        BowelLowerLeft,
        BowelUpperRight,
        BowelLowerRight,
        Esophageal,
    }
}
