using Assets.scriptGame;
using Assets.scriptGame.unit;
using Xunit;

public class GameTests : Scene
{
    [Fact]
    public void GameAsWhiteTheEngineAnswersOnTheBoard()
    {
        Type("desk.NewGame White", "e2e4");
        Assert.Equal("e2e4 a7a6", MoveBase.historymoves);
        // Rank gives that rank on both boards side by side, eight squares each, with White in
        // uppercase.
        Assert.Equal("....P.......P...", Rank(4));
        Assert.Equal("p.......p.......", Rank(6));
        Assert.Equal(".ppppppp.ppppppp", Rank(7));
    }

    [Fact]
    public void WrongMovesAreRefusedAndTheEngineDoesNotMove()
    {
        Type("desk.NewGame Black");
        Assert.Equal("b1c3", MoveBase.historymoves);
        Assert.Equal("..N.......N.....", Rank(3));
        // A pawn jump that is not allowed and a move of the engine's knight are both refused, and
        // history and boards stay as they were.
        Type("e7e4", "c3d5");
        Assert.Equal("b1c3", MoveBase.historymoves);
        Assert.Equal("pppppppppppppppp", Rank(7));
        Assert.Equal("..N.......N.....", Rank(3));
        Assert.True(desk.WhoGame);
    }

    [Fact]
    public void CastlingMovesTheRookOnBothBoards()
    {
        // Both sides castle short once the squares between king and rook are empty.
        Type("desk.NewGame Pvp", "g1f3", "g8f6", "e2e3", "e7e6", "f1e2", "f8e7", "e1g1", "e8g8");
        Assert.Equal("RNBQ.RK.RNBQ.RK.", Rank(1));
        Assert.Equal("rnbq.rk.rnbq.rk.", Rank(8));
        Type("desk.NewGame Pvp", "b1c3", "b8c6", "d2d3", "d7d6", "c1e3", "c8e6", "d1d2", "d8d7", "e1c1", "e8c8");
        Assert.Equal("..KR.BNR..KR.BNR", Rank(1));
        Assert.Equal("..kr.bnr..kr.bnr", Rank(8));
    }

    [Fact]
    public void CapturesAndEnPassantTakeThePieceOffBothBoards()
    {
        Type("desk.NewGame Pvp", "e2e4", "d7d5", "e4d5");
        Assert.Equal("...P.......P....", Rank(5));
        // En passant must also take the c5 pawn off rank 5 on both boards.
        Type("c7c5", "d5c6");
        Assert.Equal("................", Rank(5));
        Assert.Equal("..P.......P.....", Rank(6));
        Assert.Equal("pp..pppppp..pppp", Rank(7));
    }

    [Fact]
    public void PromotionWaitsForThePlayersChoice()
    {
        Type("desk.NewGame Pvp", "h2h4", "g7g5", "h4g5", "h7h6", "g5h6", "a7a6", "h6h7", "a6a5", "h7g8");
        // The move waits, with the promotion panel open, until a piece is chosen.
        Assert.True(MoveBase.FlagObm);
        Assert.Contains("PanelObmen", Shown("panels"));
        Assert.Equal(".ppppp.P.ppppp..", Rank(7));
        Type("MoveBase.Obmen n");
        Assert.EndsWith("a6a5 h7g8n", MoveBase.historymoves);
        Assert.Equal("rnbqkbPrrnbqkbNr", Rank(8));
        // The new piece must move as a knight from g8.
        Type("a5a4", "g8f6");
        Assert.EndsWith("a5a4 g8f6", MoveBase.historymoves);
        Assert.Equal(".....P.......N..", Rank(6));
    }
}
