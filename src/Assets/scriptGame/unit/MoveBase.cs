using System;
using UnityEngine;
using Assets.scriptGame.battle;

namespace Assets.scriptGame.unit
{
    /// <summary>
    /// The rules side of a move: accepts a move only when the engine lists it as legal, and then
    /// updates both boards, the captures, the history and the turn. Sits on the "Main Camera"
    /// object, whose promotion panel calls Obmen with the chosen piece.
    /// </summary>
    public class MoveBase : MonoBehaviour
    {
        /// <summary>The moves so far in UCI, space-separated.</summary>
        public static string historymoves = "";
        /// <summary>The legal moves of the position, written by Uci.check.</summary>
        public static string bestmuves = "";
        /// <summary>Moved flags of the a1 rook, white king, h1 rook, a8 rook, black king, h8 rook.</summary>
        public static int[] kingm = new int[6];
        public static bool castled;
        public static bool FlagObm;
        public static bool BotObmen;
        public static string Newp;
        public GameObject PanelObmen;
        private static GameObject panelObmen;
        private static DDShess ddesk;
        private static string obmenMove;
        private static readonly string[] kingSquares = { "a1", "e1", "h1", "a8", "e8", "h8" };

        void Awake()
        {
            panelObmen = PanelObmen;
            ddesk = GetComponent<DDShess>();
        }

        /// <summary>
        /// Gives back the square to walk to in topoint, or null when the move is not legal.
        /// </summary>
        public static void findStep(string unit, string from, string to, out string topoint)
        {
            topoint = null;
            string moves = " " + bestmuves + " ";
            string move = from + to;
            bool promotion = moves.Contains(" " + move + "q ");
            if (!moves.Contains(" " + move + (promotion && BotObmen ? Newp : promotion ? "q" : "") + " "))
                return;
            int x, y, nx, ny;
            converter.convert(from, out x, out y);
            converter.convert(to, out nx, out ny);
            // En passant: a pawn steps aside onto the empty square behind a pawn that has just made
            // its double step; that pawn leaves both boards.
            if (unit.Contains("Pawn") && desk.unitOnDesk[nx, ny] == null && Math.Abs(ny - y) == 1 && (x == 4 || x == 3)
                && historymoves.EndsWith(desk.Points[x == 4 ? 6 : 1, ny] + desk.Points[x, ny]))
            {
                RunOut.toPoint(desk.Points[x, ny], GameObject.Find(desk.unitOnDesk[x, ny]));
                DDShess.rok(x, ny, nx, ny);
                desk.unitOnDesk[x, ny] = null;
            }
            if (desk.unitOnDesk[nx, ny] != null)
                RunOut.toPoint(to, GameObject.Find(desk.unitOnDesk[nx, ny]));
            desk.unitOnDesk[nx, ny] = unit;
            desk.unitOnDesk[x, y] = null;
            DDShess.Mov(x, y, nx, ny);
            for (int i = 0; i < kingSquares.Length; i++)
                if (from == kingSquares[i] || to == kingSquares[i])
                    kingm[i] = 1;
            castled = false;
            desk.WhoGame = !desk.WhoGame;
            desk.flagTop = false;
            topoint = to;
            if (promotion && !BotObmen)
            {
                // The player chooses the piece; the piece stands still until then.
                obmenMove = move;
                FlagObm = true;
                panelObmen.SetActive(true);
                return;
            }
            played(promotion ? move + Newp : move);
            BotObmen = false;
        }

        /// <summary>The promotion panel's buttons: q, r, n or b.</summary>
        public void Obmen(string p)
        {
            if (!FlagObm)
                return;
            FlagObm = false;
            panelObmen.SetActive(false);
            played(obmenMove + p);
        }

        private static void played(string move)
        {
            historymoves = (historymoves + " " + move).Trim();
            if (move.Length == 5)
            {
                int x, y;
                converter.convert(move.Substring(2, 2), out x, out y);
                ddesk.ObP(move.Substring(4), x == 7 ? 0 : 2, x, y);
            }
        }

        /// <summary>Only the two kings left: the game ends as a draw and nothing is recorded.</summary>
        public static void CheckDrow()
        {
            foreach (string u in desk.unitOnDesk)
                if (u != null && u.IndexOf("King", StringComparison.Ordinal) < 0)
                    return;
            desk.EndGame = true;
            desk.gamepanel.SetActive(false);
            desk.panelGameOver.SetActive(true);
        }
    }
}
