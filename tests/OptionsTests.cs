/*
 * Checks that the options menu saves its settings and restores them at the next launch. Each test
 * types menu actions and may relaunch over the same data folder. It then compares the shown labels
 * and settings, the saved preferences and the sound mute states.
 */
using Assets.scriptGame;
using Assets.scriptGame.unit;
using UnityEngine;
using Xunit;

public class OptionsTests : Scene
{
    [Fact]
    public void SettingsAreRestoredAtTheNextLaunch()
    {
        // Two quality steps of one give level 3, the gamma step adds 0.1 to 0.85, and each toggle
        // is flipped once.
        Type("MenuControll.ChengQuality 1", "MenuControll.ChengQuality 1", "MenuControll.LightGamma 0.1", "MenuControll.ShadowOnOf",
            "MenuControll.InformationOnOf", "MenuControll.Sound_swith", "MenuControll.Sound2OnOff", "MenuControll.SetStatCam", "MenuControll.AI_Lvl -1");
        // Relaunches over the same data folder, so only what was saved comes back.
        Launch();
        Type("MenuControll.SetGuiSettings");
        // StatCam reads OFF while the static camera is on.
        Assert.Equal("ShadowBtn ON, AILvlT 9, QualityLvl 3, GammaT 0.95, SoundTex ON, Soud2 OFF, StatCam OFF, InformationBtn OFF", Shown("labels"));
        Assert.Equal("quality 3, light 0.95, shadows Hard, music on, piece sounds off, static camera on", Shown("settings"));
        Assert.False(desk.d_desk.activeSelf);
        Assert.True(PiecesMuted());
    }

    /// <summary>
    /// One piece's audio source stands in for all piece sounds.
    /// </summary>
    static bool PiecesMuted() =>
        SetUnitToDefaulPosition.UnitArray[1, 4].GetComponent<AudioSource>().mute;

    [Fact]
    public void PieceSoundsSavedOnComeBackUnmuted()
    {
        Type("MenuControll.Sound2OnOff", "MenuControll.Sound2OnOff");
        Launch();
        // Two toggles bring piece sounds back on, and that state is saved as ON under the Sound
        // key.
        Assert.Equal("ON", PlayerPrefs.GetString("Sound"));
        Assert.False(desk.TopTop.mute);
        Assert.False(PiecesMuted());
    }

    [Fact]
    public void StepsPastABoundChangeAndSaveNothing()
    {
        // Each step would carry its value out of range, so no key is written and no labels appear.
        Type("MenuControll.ChengQuality -1", "MenuControll.ChengQuality 4", "MenuControll.LightGamma 7.2", "MenuControll.AI_Lvl 11", "MenuControll.AI_Lvl -11");
        Assert.Equal(0, PlayerPrefs.GetInt("Quality"));
        Assert.False(PlayerPrefs.HasKey("Gamma"));
        Assert.False(PlayerPrefs.HasKey("LevlENgine"));
        Assert.Equal("", Shown("labels"));
    }

    [Fact]
    public void ResetSettingsLeavesQualityLevelAndPieceSounds()
    {
        Type("MenuControll.ChengQuality 1", "MenuControll.AI_Lvl 2", "MenuControll.Sound2OnOff", "MenuControll.Sound_swith", "MenuControll.ShadowOnOf",
            "MenuControll.InformationOnOf", "MenuControll.SetStatCam", "MenuControll.LightGamma 1", "MenuControll.ResetSettings");
        // After the reset, quality 2, engine level 12 and piece sounds off survive, while the rest
        // return to their first values.
        Assert.Equal("ShadowBtn OFF, AILvlT 12, QualityLvl 2, GammaT 0.85, SoundTex OFF, Soud2 OFF, StatCam ON, InformationBtn ON", Shown("labels"));
        Assert.Equal("quality 2, light 0.85, shadows None, music off, piece sounds off, static camera off", Shown("settings"));
    }
}
