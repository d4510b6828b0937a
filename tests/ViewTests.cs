/*
 * Drives the camera, piece skins, the 2D board, turn order, the demo and the background through
 * typed lines, then checks what is shown or held in the game objects.
 */
using System.Linq;
using Assets.scriptGame;
using Assets.scriptGame.unit;
using UnityEngine;
using Xunit;

public class ViewTests : Scene
{
    static MenuControll Menu => GameObject.Find("Main Camera").GetComponent<MenuControll>();

    [Fact]
    public void CameraZoomStopsAtBothEndsAndViewsPlaceTheCamera()
    {
        // As Black the zoom views face 180 degrees; three +1 steps, then five -1 steps, should
        // hold the camera at each end.
        Type("desk.NewGame Black", "MenuControll.CamerZoom 1", "MenuControll.CamerZoom 1", "MenuControll.CamerZoom 1");
        Assert.Equal("Main Camera (-2.00, 18.00, 6.40) turned (70.00, 180.00, 0.00)", Shown("camera"));
        foreach (int i in Enumerable.Range(0, 5))
            Type("MenuControll.CamerZoom -1");
        Assert.Equal("Main Camera (0.00, 10.00, 13.50) turned (35.00, 180.00, 0.00)", Shown("camera"));
        Type("MenuControll.CamTop");
        Assert.Equal("Main Camera (0.00, 20.00, -1.00) turned (90.00, 180.00, 0.00)", Shown("camera"));
        // CamPlus stays disabled in the top view and comes back with the back view.
        Assert.False(Menu.CamPlus.interactable);
        Type("MenuControll.LeftCam");
        Assert.Equal("Main Camera (11.00, 14.00, 0.00) turned (52.00, 270.00, 0.00)", Shown("camera"));
        Type("MenuControll.BackCam");
        Assert.Equal("Main Camera (2.00, 14.00, -11.00) turned (52.00, 0.00, 0.00)", Shown("camera"));
        Assert.True(Menu.CamPlus.interactable);
    }

    [Fact]
    public void TheFollowCameraTakesOverOnlyWithoutTheStaticCamera()
    {
        Type("desk.NewGame White", "e2e4");
        // Without the static camera, a move hands the view to FollowCamera.
        Assert.StartsWith("FollowCamera (2.00, 8.00, -6.00)", Shown("camera"));
        // With it on, the camera keeps the back view's position after the move.
        Type("MenuControll.SetStatCam", "desk.NewGame White", "MenuControll.CamerZoom 0", "e2e4");
        Assert.StartsWith("Main Camera (2.00, 14.00, -11.00)", Shown("camera"));
    }

    [Fact]
    public void ASkinSwapPutsTheOtherSetOnEachSide()
    {
        var skins = GameObject.Find("Main Camera").GetComponent<SetUnitToDefaulPosition>();
        Type("SetUnitToDefaulPosition.clicForServ");
        Assert.Same(skins.Osel, skins.Btn.GetComponent<UnityEngine.UI.Image>().sprite);
        // tik swaps the sets, so the WR slot holds an object named BlackRook, placed on a8 with
        // TrRb's texture.
        Type("SetUnitToDefaulPosition.tik", "desk.NewGame White");
        Assert.Equal("BlackRook", skins.WR.name);
        Assert.Equal(GameObject.Find("a8").transform.position, skins.WR.transform.position);
        Assert.Same(skins.TrRb, skins.WR.GetComponent<Renderer>().material.mainTexture);
        Assert.Same(skins.HillNw, skins.BN.transform.GetChild(1).GetComponent<Renderer>().material.mainTexture);
        // The 3D and 2D rows of rank 1 still read as a normal back row.
        Assert.Equal("RNBQKBNRRNBQKBNR", Rank(1));
    }

    [Fact]
    public void TheTwoDBoardTakesCapturesInASecondGame()
    {
        Type("desk.NewGame Pvp", "e2e4", "d7d5", "e4d5", "d8d5", "desk.NewGame Pvp", "e2e4", "d7d5");
        // The capture in the second game must show on both boards and register bp3 as the first
        // dead piece.
        Type("e4d5");
        Assert.Equal("...P.......P....", Rank(5));
        Assert.Equal("bp3", DDShess.DDeadUnit[0].name);
    }

    [Fact]
    public void TwoPlayersMoveInTurnWithoutTheEngine()
    {
        // e7e5 out of turn and e2e3 after e2e4 are refused yet still answer with an empty line;
        // only the four legal moves reach the history.
        Type("desk.NewGame Pvp", "e7e5", "e2e4", "e2e3", "e7e5", "g1f3", "b8c6");
        Assert.Equal("e2e4 e7e5 g1f3 b8c6", MoveBase.historymoves);
    }

    [Fact]
    public void TheDemoPlaysByItselfUntilThePlayerLeaves()
    {
        Type("desk.NewGame Demo");
        // More than ten history entries show the demo kept moving on its own.
        Assert.True(MoveBase.historymoves.Split(' ').Length > 10);
        Type("desk.ToMenu");
        string moves = MoveBase.historymoves;
        // Extra frames after leaving the demo must add no moves.
        Host.Settle();
        Assert.Equal(moves, MoveBase.historymoves);
    }

    [Fact]
    public void TheBackgroundScrollsWithTime()
    {
        Host.Settle();
        // Update saw the time before the last frame's step.
        Assert.Equal((Time.time - Time.deltaTime) * 0.5f, GameObject.Find("Background").GetComponent<Renderer>().material.mainTextureOffset.x, 3);
        Assert.True(Time.time > 1);
    }
}
