using System.IO;
using Assets.scriptGame;
using Assets.scriptGame.unit;
using UnityEngine;
using Xunit;

public class EndGameTests : Scene
{
    string[] Statistics() => File.ReadAllLines(Path.Combine(data, "statistics.txt"));

    [Fact]
    public void MateOfTheEngineRecordsAWinAndRaisesTheLevel()
    {
        // Lowering by 7 from the level 10 that the demo test runs at leaves 3, and the mate raises
        // it to 4.
        Type("MenuControll.AI_Lvl -7", "desk.NewGame White", "e2e4", "d1h5", "f1c4", "h5f7");
        Assert.Equal("PanelGameOver", Shown("panels").Split(' ')[0]);
        Assert.Equal("W/", Statistics()[2]);
        Assert.Equal(4, PlayerPrefs.GetInt("LevlENgine"));
        Launch();
        Type("desk.NewGame Black", "e7e5", "d8h4", "f8c5", "h4f2");
        Assert.Equal("W/", Statistics()[3]);
        Assert.Equal("W/", Statistics()[2]);
        Type("MenuControll.SetGuiSettings");
        Assert.Contains("AILvlT 5", Shown("labels"));
        Type("desk.NewGame White", "e2e4");
        Assert.Equal("e2e4 a7a6", MoveBase.historymoves);
        Assert.Equal("GamePanel", Shown("panels").Split(' ')[0]);
    }

    [Fact]
    public void TheEngineLosingTheDemoRecordsALossAtLevel10Once()
    {
        Type("desk.NewGame Demo");
        BotStep.startbot("startpos moves b1c3 e7e5 a1b1 d8h4 b1a1 f8c5 a1b1 h4f2");
        // The same finished position is reported twice, but only one loss may be written.
        BotStep.startbot("startpos moves b1c3 e7e5 a1b1 d8h4 b1a1 f8c5 a1b1 h4f2");
        Assert.Equal("L/", Statistics()[9]);
        Assert.False(PlayerPrefs.HasKey("LevlENgine"));
        Assert.Contains("PanelGameOver", Shown("panels"));
    }

    [Fact]
    public void OnlyTheTwoKingsLeftIsADraw()
    {
        Type("desk.NewGame Pvp", "e2e4");
        MoveBase.CheckDrow();
        Assert.Contains("GamePanel", Shown("panels"));
        desk.unitOnDesk = new string[8, 8];
        desk.unitOnDesk[0, 4] = "WhiteKing";
        desk.unitOnDesk[7, 4] = "BlackKing";
        MoveBase.CheckDrow();
        Assert.Equal("PanelGameOver", Shown("panels").Split(' ')[0]);
        // A drawn game between two players writes no statistics file.
        Assert.False(File.Exists(Path.Combine(data, "statistics.txt")));
    }
}
