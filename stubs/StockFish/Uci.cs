// Stand-in for the chess engine that the game hands its positions to (a C# port whose sources are
// not here): a small legal-move generator with castling, en passant and promotion, choosing its
// move by a plain deterministic one-ply rule (the most material won, the first such move).
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scriptGame.unit;

namespace StockFishPortApp_5._0
{
    public static class Misc
    {
        /// <summary>The words of the text, so that Pop returns them in order.</summary>
        public static Stack<string> CreateStack(string text) =>
            new Stack<string>(text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Reverse());
    }

    public static class Engine
    {
        public static string bestmove = "none";
    }

    public static class Uci
    {
        /// <summary>Sets the position and writes its legal moves to MoveBase.bestmuves.</summary>
        public static void check(Stack<string> stack)
        {
            var moves = Position.Read(stack).Legal();
            MoveBase.bestmuves = string.Join(" ", moves) + Castles(moves);
        }

        /// <summary>Sets the position and leaves the chosen move, or "none", in Engine.bestmove.</summary>
        public static void loop(Stack<string> stack)
        {
            var p = Position.Read(stack);
            var moves = p.Legal();
            Engine.bestmove = moves.Count == 0 ? "none" : moves.OrderByDescending(p.Gain).First();
        }

        static string Castles(List<string> moves)
        {
            string s = "";
            if (moves.Contains("e1g1") || moves.Contains("e8g8")) s += " O-O";
            if (moves.Contains("e1c1") || moves.Contains("e8c8")) s += " O-O-O";
            return s;
        }
    }

    class Position
    {
        char[] b = "RNBQKBNRPPPPPPPP".PadRight(48, '.').Concat("pppppppprnbqkbnr").ToArray();
        bool white = true;
        string castle = "KQkq";
        int ep = -1;
        static readonly int[] Knight = { 17, 15, 10, 6, -6, -10, -15, -17 }, King = { 9, 8, 7, 1, -1, -7, -8, -9 };
        static readonly int[] Rook = { 8, -8, 1, -1 }, Bishop = { 9, 7, -7, -9 };

        /// <summary>"startpos moves e2e4 ..."; a move that is not legal there ends the list.</summary>
        public static Position Read(Stack<string> stack)
        {
            var p = new Position();
            while (stack.Count > 0)
            {
                string w = stack.Pop();
                // Only "startpos" is read here. A "fen" word is not a legal move, so the list ends
                // and the start position stays, where Stockfish would set up the given position.
                if (w == "startpos" || w == "moves") continue;
                if (!p.Legal().Contains(w)) break;
                p = p.Play(w);
            }
            return p;
        }

        static int Sq(string s, int i) => (s[i + 1] - '1') * 8 + s[i] - 'a';
        static string Name(int sq) => "" + (char)('a' + sq % 8) + (char)('1' + sq / 8);
        static bool Mine(char c, bool w) => c != '.' && char.IsUpper(c) == w;
        static int Value(char c) => char.ToUpper(c) switch { 'P' => 1, 'N' => 3, 'B' => 3, 'R' => 5, 'Q' => 9, _ => 0 };

        public int Gain(string m) => Value(b[Sq(m, 2)]) + (m.Length == 5 ? Value(m[4]) - 1 : 0);

        Position Play(string m)
        {
            var p = (Position)MemberwiseClone();
            p.b = (char[])b.Clone();
            int from = Sq(m, 0), to = Sq(m, 2);
            char piece = b[from];
            p.b[to] = m.Length == 5 ? (white ? char.ToUpper(m[4]) : m[4]) : piece;
            p.b[from] = '.';
            if (char.ToUpper(piece) == 'P' && to == ep) p.b[to - (white ? 8 : -8)] = '.';
            if (char.ToUpper(piece) == 'K' && Math.Abs(to - from) == 2)
            {
                int rook = to > from ? from + 3 : from - 4;
                p.b[(from + to) / 2] = b[rook];
                p.b[rook] = '.';
            }
            p.ep = char.ToUpper(piece) == 'P' && Math.Abs(to - from) == 16 ? (from + to) / 2 : -1;
            foreach (var (sq, right) in new[] { (4, "KQ"), (0, "Q"), (7, "K"), (60, "kq"), (56, "q"), (63, "k") })
                if (from == sq || to == sq) p.castle = new string(p.castle.Where(c => !right.Contains(c)).ToArray());
            p.white = !white;
            return p;
        }

        /// <summary>Whether side w attacks square sq.</summary>
        bool Attacked(int sq, bool w)
        {
            foreach (int d in Knight) if (Step(sq, d) is int t && t >= 0 && b[t] == (w ? 'N' : 'n')) return true;
            foreach (int d in King) if (Step(sq, d) is int t && t >= 0 && b[t] == (w ? 'K' : 'k')) return true;
            foreach (int d in w ? new[] { -7, -9 } : new[] { 7, 9 })
                if (Step(sq, d) is int t && t >= 0 && b[t] == (w ? 'P' : 'p')) return true;
            foreach (var (dirs, pieces) in new[] { (Rook, "RQ"), (Bishop, "BQ") })
                foreach (int d in dirs)
                    for (int t = Step(sq, d); t >= 0; t = b[t] == '.' ? Step(t, d) : -1)
                        if (b[t] != '.' && Mine(b[t], w) && pieces.Contains(char.ToUpper(b[t]))) return true;
            return false;
        }

        /// <summary>The square one step away in direction d, or -1 off the board.</summary>
        static int Step(int sq, int d)
        {
            int t = sq + d, df = Math.Abs(t % 8 - sq % 8);
            return t < 0 || t > 63 || df > 2 ? -1 : t;
        }

        IEnumerable<string> Pseudo()
        {
            for (int s = 0; s < 64; s++)
            {
                if (!Mine(b[s], white)) continue;
                char t = char.ToUpper(b[s]);
                if (t == 'P')
                {
                    int f = white ? 8 : -8, last = white ? 7 : 0;
                    var targets = new List<int>();
                    if (b[s + f] == '.')
                    {
                        targets.Add(s + f);
                        if (s / 8 == (white ? 1 : 6) && b[s + 2 * f] == '.') targets.Add(s + 2 * f);
                    }
                    foreach (int d in new[] { f - 1, f + 1 })
                        if (Step(s, d) is int c && c >= 0 && (Mine(b[c], !white) || c == ep)) targets.Add(c);
                    foreach (int c in targets)
                        if (c / 8 == last) foreach (char p in "qrbn") yield return Name(s) + Name(c) + p;
                        else yield return Name(s) + Name(c);
                    continue;
                }
                bool slide = t == 'R' || t == 'B' || t == 'Q';
                int[] dirs = t == 'N' ? Knight : t == 'R' ? Rook : t == 'B' ? Bishop : King;
                foreach (int d in dirs)
                    for (int c = Step(s, d); c >= 0 && !Mine(b[c], white); c = slide && b[c] == '.' ? Step(c, d) : -1)
                        yield return Name(s) + Name(c);
            }
            int k = white ? 4 : 60;
            if (b[k] == (white ? 'K' : 'k') && !Attacked(k, !white))
            {
                if (castle.Contains(white ? 'K' : 'k') && b[k + 1] == '.' && b[k + 2] == '.' && !Attacked(k + 1, !white))
                    yield return Name(k) + Name(k + 2);
                if (castle.Contains(white ? 'Q' : 'q') && b[k - 1] == '.' && b[k - 2] == '.' && b[k - 3] == '.' && !Attacked(k - 1, !white))
                    yield return Name(k) + Name(k - 2);
            }
        }

        /// <summary>The moves that do not leave the mover's king attacked, in UCI.</summary>
        public List<string> Legal() => Pseudo().Where(m =>
        {
            var p = Play(m);
            return !p.Attacked(Array.IndexOf(p.b, white ? 'K' : 'k'), !white);
        }).ToList();
    }
}
