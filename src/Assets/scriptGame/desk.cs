using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Assets.scriptGame.unit;

namespace Assets.scriptGame
{
    /// <summary>
    /// The board and the game's state: square names and the pieces on them (first index the rank,
    /// second the file), the flags that say who plays, the panels, the statistics file, new games
    /// and the clicks on the board. Sits on the "Main Camera" object.
    /// </summary>
    public class desk : MonoBehaviour
    {
        public static string[,] Points = new string[8, 8];
        public static string[,] unitOnDesk = new string[8, 8];
        public static string unitName;
        public static string _who = "White";
        // WhoGame: Black is to move. flagTop: no piece is walking. pic_unitWhite / pic_unitBlack:
        // the engine plays that side. bot: demo, Pvp: two players, OnlineP: online game.
        public static bool WhoGame, flagTop = true, pic_unitWhite, pic_unitBlack, bot, Pvp, OnlineP;
        public static bool Server, Send, EndGame, StaticCam, proVersin;
        public static GameObject gamepanel, panelGameOver, text_1, text_2, d_desk;
        public static AudioSource TopTop;
        public static List<string> LoadStaticsList = new List<string>();
        public static List<string> StaticList = new List<string>();

        public GameObject MainMenu;
        public GameObject GamePanel;
        public GameObject PanelGameOver;
        public GameObject Text1;
        public GameObject Text2;
        public GameObject DDesk;
        public GameObject FSB;

        static desk()
        {
            for (int i = 0; i < 8; i++)
                for (int j = 0; j < 8; j++)
                    Points[i, j] = "" + (char)('a' + j) + (char)('1' + i);
        }

        void Awake()
        {
            gamepanel = GamePanel;
            panelGameOver = PanelGameOver;
            text_1 = Text1;
            text_2 = Text2;
            d_desk = DDesk;
            TopTop = GetComponent<AudioSource>();
        }

        /// <summary>
        /// A click on one of the mover's pieces selects it; a click on a square or on another piece
        /// then sends the selected piece there. Only while no piece walks, on the local player's turn.
        /// </summary>
        void Update()
        {
            string mover = WhoGame ? "Black" : "White";
            RaycastHit hit;
            if (Input.GetMouseButtonDown(0) && flagTop && gamepanel.activeSelf && !bot && ((Pvp && !OnlineP) || mover == _who)
                && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                TopTop.Play();
                GameObject clicked = hit.transform.gameObject;
                int x, y;
                converter.convertUnit(clicked.name, out x, out y);
                if (clicked.tag == mover)
                    unitName = clicked.name;
                else
                {
                    if (x < 0)
                        converter.convert(clicked.name, out x, out y);
                    if (x >= 0 && unitName != null)
                        WhiteQueen.toPoint(Points[x, y], GameObject.Find(unitName));
                }
            }
        }

        /// <summary>Main menu and game-over panel: "White" or "Black" against the engine, "Pvp", "Demo".</summary>
        public void NewGame(string mode)
        {
            bot = mode == "Demo";
            Pvp = mode == "Pvp";
            OnlineP = false;
            _who = mode == "Black" ? "Black" : "White";
            pic_unitWhite = mode == "Black";
            pic_unitBlack = mode == "White";
            MainMenu.SetActive(false);
            panelGameOver.SetActive(false);
            gamepanel.SetActive(true);
            ChangWhiteOrBlack();
        }

        public void ToMenu()
        {
            bot = false;
            gamepanel.SetActive(false);
            panelGameOver.SetActive(false);
            MainMenu.SetActive(true);
        }

        /// <summary>
        /// Sets up a new game for _who: the pieces placed and named, both boards and the move history
        /// reset, the camera on that side; the engine opens when it plays White.
        /// </summary>
        public void ChangWhiteOrBlack()
        {
            WhiteQueen.toPoint(null, null);
            MoveBase.historymoves = "";
            MoveBase.kingm = new int[6];
            MoveBase.castled = MoveBase.FlagObm = MoveBase.BotObmen = false;
            WhoGame = false;
            flagTop = true;
            EndGame = false;
            unitName = null;
            SetUnitToDefaulPosition.SetActiviti();
            SetUnitToDefaulPosition.SetWhiteUnitPosition();
            SetUnitToDefaulPosition.SetBlackUnitPosition();
            unitOnDesk = new string[8, 8];
            for (int i = 0; i < 8; i++)
            {
                unitOnDesk[0, i] = SetUnitToDefaulPosition.UnitArray[0, i].name;
                unitOnDesk[1, i] = SetUnitToDefaulPosition.UnitArray[1, i].name;
                unitOnDesk[7, i] = SetUnitToDefaulPosition.UnitArray[2, i].name;
                unitOnDesk[6, i] = SetUnitToDefaulPosition.UnitArray[3, i].name;
            }
            GetComponent<DDShess>().StateStartPos();
            GetComponent<MenuControll>().FrontCam();
            if ((pic_unitWhite && !Pvp) || bot)
                BotStep.startbot("startpos moves ");
        }

        /// <summary>The full-screen banner, for the free version.</summary>
        public void ShowFSB()
        {
            if (!proVersin)
                FSB.SetActive(true);
        }

        static string StatFile
        {
            get { return Path.Combine(Application.persistentDataPath, "statistics.txt"); }
        }

        /// <summary>One line per engine level 1..20.</summary>
        public static void LoadFile()
        {
            LoadStaticsList = File.Exists(StatFile) ? new List<string>(File.ReadAllLines(StatFile)) : new List<string>();
            while (LoadStaticsList.Count < 20)
                LoadStaticsList.Add("");
            StaticList = new List<string>(LoadStaticsList);
        }

        public static void SaveFile()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(StatFile, StaticList);
        }

        /// <summary>Raises the saved engine level by one, at most 20 (10 when never saved, as in the menu).</summary>
        public static void nextLvl()
        {
            int lvl = PlayerPrefs.HasKey("LevlENgine") ? PlayerPrefs.GetInt("LevlENgine") : 10;
            if (lvl < 20)
                PlayerPrefs.SetInt("LevlENgine", lvl + 1);
        }
    }
}
