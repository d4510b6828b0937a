// The start: the host's part, which the Unity player does for a real build. It builds in code the
// objects that the scene would hold, runs frames and reads typed lines:
//   e2e4              the two clicks on the board (the piece or square on e2, then e4)
//   Class.Method arg  a press of the button wired to that method, e.g. desk.NewGame White
//   type NAME text    types text into the field NAME, e.g. type inteIP 127
//   show              prints what the screen shows
//   quit
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Assets.scriptGame;
using Assets.scriptGame.unit;

public static class Host
{
    static readonly List<GameObject> panels = new List<GameObject>();
    static readonly List<GameObject> pieces = new List<GameObject>();
    static GameObject camera;
    // The panels that the show command lists; the first five are open at launch.
    static readonly string[] panelNames = { "MainMenu", "DDesk", "Text1", "Text2", "BTN",
        "GamePanel", "PanelGameOver", "PanelObmen", "FSB", "Btns", "panelLoad", "panelload2", "TEX" };

    public static void Main()
    {
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string l;
            while ((l = Console.ReadLine()) != null) lines.Add(l);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        Build();
        Console.WriteLine(Show());
        while (!lines.IsCompleted)
        {
            if (!lines.TryTake(out string line, 20)) { Loop.Frame(); continue; }
            if (line.Trim() == "quit") break;
            Console.Write(Do(line));
        }
        Loop.Broadcast("OnApplicationQuit");
    }

    /// <summary>Builds the scene of a new launch and runs its first frame.</summary>
    public static void Build()
    {
        Loop.Reset();
        panels.Clear();
        pieces.Clear();
        WhiteQueen.player = null;  // what a launch before this one, in this process, left
        desk.StaticCam = desk.Server = false;
        for (int r = 0; r < 8; r++)
            for (int f = 0; f < 8; f++)
            {
                var square = new GameObject(desk.Points[r, f], typeof(BoxCollider)) { tag = "Square" };
                square.transform.position = new Vector3(f - 3.5f, 0, r - 3.5f);
                square.GetComponent<BoxCollider>().size = new Vector3(1, 0.1f, 1);
                square.GetComponent<BoxCollider>().center = new Vector3(0, -0.05f, 0);
            }
        camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource), typeof(SetUnitToDefaulPosition), typeof(desk),
            typeof(MenuControll), typeof(DDShess), typeof(MoveBase), typeof(WhiteQueen), typeof(NetworkView),
            typeof(ServerCreate)) { tag = "MainCamera" };
        var follow = new GameObject("FollowCamera", typeof(Camera), typeof(AutoCam)) { tag = "MainCamera" };
        follow.GetComponent<Camera>().enabled = false;
        var wq = camera.GetComponent<WhiteQueen>();
        wq.cam1 = camera.GetComponent<Camera>();
        wq.cam2 = follow.GetComponent<Camera>();
        wq.jera = follow;
        wq.cub = new GameObject("FollowMarker");
        var menu = camera.GetComponent<MenuControll>();
        menu.Light = new GameObject("Light", typeof(Light));
        menu.Sound = new GameObject("Music", typeof(AudioSource));
        camera.GetComponent<ServerCreate>().netunet = camera;
        new GameObject("Background", typeof(Renderer), typeof(ANim));

        // The 3D pieces in the order SetUnitToDefaulPosition declares them: White's back rank and
        // pawns, then Black's; each with the child meshes that ChangeSkin dresses.
        var skins = camera.GetComponent<SetUnitToDefaulPosition>();
        var fields = typeof(SetUnitToDefaulPosition).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.Name != "Btn").ToList();
        for (int i = 0; i < 32; i++)
        {
            var piece = new GameObject(fields[i].Name, typeof(Renderer), typeof(Animator), typeof(AudioSource), typeof(BoxCollider))
            {
                tag = i < 16 ? "White" : "Black"
            };
            piece.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.6f);
            piece.GetComponent<BoxCollider>().center = new Vector3(0, 0.3f, 0);
            for (int c = 0; c < 3; c++)
                new GameObject(fields[i].Name + "Mesh" + c, typeof(Renderer)).transform.parent = piece.transform;
            int rank = i < 8 ? 0 : i < 16 ? 1 : i < 24 ? 7 : 6;
            piece.transform.position = new Vector3(i % 8 - 3.5f, 0, rank - 3.5f);
            fields[i].SetValue(skins, piece);
            pieces.Add(piece);
        }
        // Everything else the scripts name: panels, labels, buttons, blank textures and sprites.
        foreach (var script in camera.GetComponents<MonoBehaviour>())
            foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(script) == null))
            {
                if (f.FieldType == typeof(Texture) || f.FieldType == typeof(Sprite))
                    f.SetValue(script, Activator.CreateInstance(f.FieldType));
                else if (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType))
                {
                    var o = new GameObject(f.Name, typeof(Text), typeof(Image), typeof(Button));
                    panels.Add(o);
                    f.SetValue(script, f.FieldType == typeof(GameObject) ? o : o.GetComponent(f.FieldType));
                }
                if (f.GetValue(script) is UnityEngine.Object named && named.name == null)
                    named.name = f.Name;
            }
        // The 2D board's pieces lie on the hint panel, with the sprites of their pieces.
        var dd = camera.GetComponent<DDShess>();
        foreach (var f in typeof(DDShess).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            var o = (GameObject)f.GetValue(dd);
            panels.Remove(o);
            o.transform.parent = camera.GetComponent<desk>().DDesk.transform;
            string letter = f.Name.Substring(1, 1).ToUpper();
            var sprite = typeof(DDShess).GetField(letter + f.Name.Substring(0, 1));
            o.GetComponent<Image>().sprite = sprite != null ? (Sprite)sprite.GetValue(dd) : new Sprite { name = letter + f.Name.Substring(0, 1) };
        }
        foreach (var panel in panels.Where(p => panelNames.Skip(5).Contains(p.name)))
            panel.SetActive(false);
        Loop.Frame();
    }

    /// <summary>Runs one typed line, then frames until no piece walks; gives back what it prints.</summary>
    public static string Do(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string command = words[0], arg = words.Length > 1 ? words[1] : null;
        if (command == "show") return Show();
        if (command == "type" && arg != null)
        {
            string[] field = arg.Split(' ', 2);
            var text = GameObject.Find(field[0])?.GetComponent<Text>();
            if (text == null) return "no field " + field[0] + "\n";
            text.text = field.Length > 1 ? field[1] : "";
        }
        else if (command.Length == 4 && desk.Points.Cast<string>().Contains(command.Substring(0, 2)) && desk.Points.Cast<string>().Contains(command.Substring(2)))
        {
            Click(command.Substring(0, 2));
            Click(command.Substring(2));
        }
        else if (command.Contains('.'))
        {
            string[] cm = command.Split('.');
            var script = camera.GetComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == cm[0]);
            var method = script?.GetType().GetMethod(cm[1]);
            if (method == null) return "no button for " + command + "\n";
            var parameters = method.GetParameters();
            try
            {
                method.Invoke(script, parameters.Length == 0 ? null
                    : new[] { Convert.ChangeType(arg, parameters[0].ParameterType, CultureInfo.InvariantCulture) });
            }
            catch (Exception e) { Debug.LogException(e.InnerException ?? e); }
        }
        else return "unknown: " + line + "\n";
        Settle();
        return "";
    }

    /// <summary>Frames until no piece has walked for a while, or the player is to choose a promotion.</summary>
    public static void Settle()
    {
        for (int frame = 0, rest = 0; frame < 3000 && rest < 60 && !MoveBase.FlagObm; frame++)
        {
            Loop.Frame();
            rest = desk.flagTop ? rest + 1 : 0;
        }
    }

    /// <summary>
    /// A left click on the piece standing on the square, or else on the square: on a point of it
    /// that no other object hides from the camera, where there is one.
    /// </summary>
    static void Click(string square)
    {
        var target = GameObject.Find(square).transform;
        var piece = pieces.FirstOrDefault(p => p.activeInHierarchy && (p.transform.position - target.position).magnitude < 0.3f);
        if (piece != null)
            target = piece.transform;
        var points = from x in new[] { 0f, -0.35f, 0.35f } from z in new[] { 0f, -0.35f, 0.35f } from y in new[] { 0f, 0.5f }
                     select Camera.main.WorldToScreenPoint(target.position + new Vector3(x, y, z));
        Input.Click(points.FirstOrDefault(p => Physics.Raycast(Camera.main.ScreenPointToRay(p), out RaycastHit hit) && hit.transform == target, points.First()));
        Loop.Frame();
    }

    static char Letter(string name, bool white)
    {
        string[] kinds = { "Pawn", "Knight", "Bishop", "Rook", "Queen", "King" };
        int k = Array.FindIndex(kinds, n => name.Contains(n));
        char c = k < 0 ? name[1] : "PNBRQK"[k];  // a name from the scene, such as WR
        return white ? char.ToUpper(c) : char.ToLower(c);
    }

    /// <summary>The 3D board and the 2D board (White upper case), the open panels, the labels, the camera.</summary>
    public static string Show()
    {
        var board = new char[8, 16];
        for (int r = 0; r < 8; r++)
            for (int f = 0; f < 16; f++)
                board[r, f] = '.';
        foreach (var p in pieces.Where(p => p.activeInHierarchy))
            board[(int)Math.Round(p.transform.position.z + 3.5f), (int)Math.Round(p.transform.position.x + 3.5f)] = Letter(p.name, p.tag == "White");
        foreach (var p in desk.d_desk.activeInHierarchy ? DDShess.unitOnDDesk.Cast<GameObject>() : new GameObject[0])
            if (p != null && p.activeSelf)
            {
                string s = p.GetComponent<Image>().sprite.name;
                board[(int)Math.Round((p.transform.localPosition.y + 79) / 22.6f), 8 + (int)Math.Round((p.transform.localPosition.x + 79) / 22.6f)] = s[1] == 'w' ? s[0] : char.ToLower(s[0]);
            }
        var sb = new StringBuilder("   board            2D board\n");
        for (int r = 7; r >= 0; r--)
        {
            sb.Append(r + 1).Append("  ");
            for (int f = 0; f < 16; f++)
                sb.Append(board[r, f]).Append(f == 7 ? "    " : " ");
            sb.Append('\n');
        }
        sb.Append("   a b c d e f g h    a b c d e f g h\n");
        sb.Append("moves: ").Append(MoveBase.historymoves).Append('\n');
        sb.Append("panels: ").Append(string.Join(" ", panels.Where(p => p.activeInHierarchy && panelNames.Contains(p.name)).Select(p => p.name))).Append('\n');
        sb.Append("labels: ").Append(string.Join(", ", panels.Where(p => p.activeInHierarchy && p.GetComponent<Text>().text != "").Select(p => p.name + " " + p.GetComponent<Text>().text))).Append('\n');
        var light = camera.GetComponent<MenuControll>().Light.GetComponent<Light>();
        sb.Append("settings: quality ").Append(QualitySettings.GetQualityLevel() + 1).Append(", light ").Append(light.intensity.ToString("0.##", CultureInfo.InvariantCulture))
            .Append(", shadows ").Append(light.shadows).Append(", music ").Append(camera.GetComponent<MenuControll>().Sound.GetComponent<AudioSource>().isPlaying ? "on" : "off")
            .Append(", piece sounds ").Append(desk.TopTop.mute ? "off" : "on").Append(", static camera ").Append(desk.StaticCam ? "on" : "off").Append('\n');
        var view = Camera.main;
        if (view != null)
            sb.Append("camera: ").Append(view.gameObject.name).Append(' ').Append(view.transform.position).Append(" turned ").Append(view.transform.eulerAngles).Append('\n');
        return sb.ToString();
    }
}
