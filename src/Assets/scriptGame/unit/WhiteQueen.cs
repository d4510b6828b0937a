/*
 * Moves one selected piece across the board: toPoint records the piece and its start square, moves
 * the rook when castling, and asks MoveBase for the destination square, whose position becomes the
 * target. FixedUpdate then turns the piece toward that target and walks it there; on arrival it
 * restores the piece's facing, switches the camera back, and sends the move online or asks the bot
 * to reply. All movement state is static, so only one piece moves at a time, and Start must run
 * before toPoint because setnewpoint uses the box copied there.
 */
using System;
using UnityEngine;
using UnityStandardAssets.Cameras;

namespace Assets.scriptGame.unit
{
    public class WhiteQueen : MonoBehaviour {

        /// <summary>
        /// Within this distance of the target the speed ramps down; beyond it the piece moves at
        /// speed units per second.
        /// </summary>
        public static float stopStart = 5;
        public static float speed = 2;
        public static float rotationSpeed = 550.0f;
        private static string _topoint = string.Empty;
        /// <summary>
        /// Where the piece is heading; when it equals the piece's position the piece is treated as
        /// standing still, which is how every movement method decides whether to act.
        /// </summary>
        private static Vector3 target;
        private static float reloadTimer = 30.0f;
        public static float heightPlayer = 0;
        public Camera cam1;
        public Camera cam2;
        public GameObject jera;
        private static string fromStep;
        private static GameObject box;
        private static int x;
        private static int y;
        private static float mag;
        private static float angleToTarget;
        private static Vector3 dir;
        /// <summary>
        /// False while the piece is walking or turning back; set true by todefoltRotation once the
        /// piece faces its side's default direction, and the arrival actions need it true.
        /// </summary>
        private static bool walk = false;
        private static Ray ray;
        private static RaycastHit hit;
        public static GameObject player;
        public GameObject cub;
        private static int xcm;
        private static int ycm;
        private static GameObject followCam;
        public static Camera c1;
        public static Camera c2;
        public static bool camMoved = false;
        public static Vector3 corectirovka;

        /// <summary>
        /// Copies inspector references into statics, because toPoint and the movement methods are
        /// static and cannot reach instance fields.
        /// </summary>
        void Start()
        {
            box = cub;
            followCam = jera;
            c1 = cam1;
            c2 = cam2;
            camMoved = false;
        }
        /// <summary>
        /// Entry point for a move. target first becomes the piece's current position, so nothing
        /// moves until MoveBase.findStep yields a square and setnewpoint replaces it.
        /// </summary>
        public static void toPoint(string toPoint, GameObject _player)
        {
            player = _player;
            StockFishPortApp_5._0.Uci.check(StockFishPortApp_5._0.Misc.CreateStack("startpos moves " + MoveBase.historymoves));
            if (player == null)
            {
                player = GameObject.Find("000000");
                return;
            }

            if (player)
            {
                // Marks the move as made here; MoveTo sends moves online only while this is true.
                desk.Send = true;
                // Turns the object's name into indices into desk.Points, which gives the start
                // square name, such as "e1".
                converter.convertUnit(player.transform.name, out xcm, out ycm);
                fromStep = desk.Points[xcm, ycm];
                target = player.transform.position;
                // rokirovka
                if (player.name.IndexOf("King", StringComparison.OrdinalIgnoreCase) > 0)
                {
                    //black
                    if (fromStep == "e8" && toPoint == "g8" && desk.unitOnDesk[7, 6] == null && desk.unitOnDesk[7, 5] == null &&
                        MoveBase.kingm[4] == 0 && MoveBase.kingm[5] == 0 && MoveBase.bestmuves.IndexOf("O-O", StringComparison.OrdinalIgnoreCase) > 0)
                    {
                        // King from e8 to g8 with f8 and g8 empty: the object named BlackRook1
                        // goes to f8 and desk.unitOnDesk moves it from [7,7] to [7,5], row 7 being
                        // rank 8 and column 5 file f. The name test uses IndexOf > 0, which holds
                        // for "WhiteKing", where "King" starts at index 5.
                        MoveBase.castled = true;
                        GameObject.Find("BlackRook1").transform.position = GameObject.Find("f8").transform.position;
                        desk.unitOnDesk[7, 7] = null;
                        desk.unitOnDesk[7, 5] = "BlackRook1";
                        DDShess.rok(7, 7, 7, 5);
                    }
                    else
                    if (fromStep == "e1" && toPoint == "g1" && desk.unitOnDesk[0, 6] == null && desk.unitOnDesk[0, 5] == null &&
                        MoveBase.kingm[1] == 0 && MoveBase.kingm[2] == 0 && MoveBase.bestmuves.IndexOf("O-O", StringComparison.OrdinalIgnoreCase) > 0)
                    {
                        // White short castling: the h1 rook moves to f1, cells [0,7] to [0,5].
                        MoveBase.castled = true;
                        GameObject.Find("WhiteRook1").transform.position = GameObject.Find("f1").transform.position;
                        desk.unitOnDesk[0, 7] = null;
                        desk.unitOnDesk[0, 5] = "WhiteRook1";
                        DDShess.rok(0, 7, 0, 5);
                    }
                    else
                    if (fromStep == "e1" && toPoint == "c1" && desk.unitOnDesk[0, 1] == null && desk.unitOnDesk[0, 2] == null && desk.unitOnDesk[0, 3] == null &&
                        MoveBase.kingm[1] == 0 && MoveBase.kingm[0] == 0 && MoveBase.bestmuves.IndexOf("O-O-O", StringComparison.OrdinalIgnoreCase) > 0)
                    {
                        // White long castling moves the a1 rook to d1, cells [0,0] to [0,3]; b1,
                        // c1 and d1 must be empty.
                        MoveBase.castled = true;
                        GameObject.Find("WhiteRook").transform.position = GameObject.Find("d1").transform.position;
                        desk.unitOnDesk[0, 0] = null;
                        desk.unitOnDesk[0, 3] = "WhiteRook";
                        DDShess.rok(0, 0, 0, 3);
                    }
                    else
                    if (fromStep == "e8" && toPoint == "c8" && desk.unitOnDesk[7, 1] == null && desk.unitOnDesk[7, 2] == null && desk.unitOnDesk[7, 3] == null &&
                        MoveBase.kingm[4] == 0 && MoveBase.kingm[3] == 0 && MoveBase.bestmuves.IndexOf("O-O-O", StringComparison.OrdinalIgnoreCase) > 0)
                    {
                        MoveBase.castled = true;
                        GameObject.Find("BlackRook").transform.position = GameObject.Find("d8").transform.position;
                        desk.unitOnDesk[7, 0] = null;
                        desk.unitOnDesk[7, 3] = "BlackRook";
                        DDShess.rok(7, 0, 7, 3);
                    }
                }
                // Without a start square MoveBase is not asked and target stays on the current
                // position.
                if (fromStep != null)
                {
                    MoveBase.findStep(player.name, fromStep, toPoint, out _topoint);
                    // A null answer leaves target unchanged, so the piece does not move.
                    if (_topoint != null)
                        setnewpoint(_topoint);
                }
            }else
            toPoint = null;
        }

        void FixedUpdate()
        {
            // While MoveBase.FlagObm is true all turning and walking pause. Walking runs before
            // todefoltRotation, so the arrival step sees walk as todefoltRotation left it in the
            // previous fixed step.
            if (MoveBase.FlagObm != true)
            {
                LookAtThis();
                todefoltRotation();
            }
        }

        private static void CalculateAngle(Vector3 temp)
        {
            // Uses the piece's own height for the target, so the angle measures horizontal turning
            // only.
            dir = new Vector3(temp.x, player.transform.position.y, temp.z) - player.transform.position;
            angleToTarget = Vector3.Angle(dir, player.transform.forward);
        }

        private static void LookAtThis()
        {
            if (player && target != player.transform.position)
            {
                CalculateAngle(target);
                // Turns at up to rotationSpeed degrees per second, e.g. 550 × 0.02 s = 11 degrees
                // per fixed step; within 5 degrees it stops turning and only walks.
                if (angleToTarget > 5.0f && dir != Vector3.zero)
                    player.transform.rotation = Quaternion.RotateTowards(player.transform.rotation, Quaternion.LookRotation(dir), rotationSpeed * Time.deltaTime);
                // Every step taken away from the target clears walk, so the arrival actions wait
                // until the piece has turned back.
                walk = false;
            }
            MoveTo();
        }

        private static void MoveTo()
        {
            if (player && target != player.transform.position)
            {
                if (!walk)
                    if (player.GetComponent<Animator>()) player.GetComponent<Animator>().Play("Walk");
                // In player view with the front camera on, box takes the piece's heading plus 170
                // degrees and the follow camera tracks it, with c2 replacing c1.
                if (!desk.bot && MenuControll.CamFront && !desk.StaticCam)
                {
                    Vector3 angles = player.transform.rotation.eulerAngles;
                    angles = new Vector3(angles.x, angles.y + 170, angles.z);
                    box.transform.rotation = Quaternion.Euler(angles);
                    followCam.GetComponent<AutoCam>().SetTarget(box.transform);
                    c1.enabled = false;
                    CamChang();
                    c2.enabled = true;
                }
                if (player.GetComponent<AudioSource>())
                    if (!player.GetComponent<AudioSource>().isPlaying)
                        player.GetComponent<AudioSource>().Play();
                Vector3 mover = player.transform.position - target;
                mag = mover.magnitude;
                // Full speed beyond stopStart; closer, the speed lerps from half to full by mag /
                // stopStart. With speed 2 and stopStart 5, at 2.5 units left the piece moves at
                // 1.5 units per second. MoveTowards does not overshoot, so the position ends
                // exactly on target and the arrival block runs.
                player.transform.position = Vector3.MoveTowards(player.transform.position, target, mag > stopStart ? speed * Time.deltaTime : Mathf.Lerp(speed * 0.5f, speed, mag / stopStart) * Time.deltaTime);
                ray = new Ray(player.transform.position, new Vector3(0, 0, 0));
                if (Physics.Raycast(ray, out hit, 1000))
                    player.transform.position = new Vector3(player.transform.position.x, hit.point.y + heightPlayer, player.transform.position.z);
            }
            // Runs on every fixed step while the piece stands on its target.
            if (player && target == player.transform.position)
            {
                FreeBoard();
                if (player.GetComponent<Animator>())
                    player.GetComponent<Animator>().Play("Idle");
                if (player.GetComponent<AudioSource>())
                    if (player.GetComponent<AudioSource>().isPlaying)
                        player.GetComponent<AudioSource>().Stop();
                if (!desk.bot && MenuControll.CamFront == true && desk.StaticCam != true)
                {
                    CamChang();
                    followCam.GetComponent<AutoCam>().SetTarget(c1.transform);
                }

                 // In an online game, when Send is not set, neither a move is sent nor a bot reply
                 // asked.
                 if (desk.OnlineP && desk.Send != true)
                     return;

                if (player && walk && desk.OnlineP && desk.Send)
                {
                    // The last space-separated token of the history is the move just made: "e2e4
                    // e7e5" gives "e7e5".
                    string[] moves = MoveBase.historymoves.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    string lastmove = moves[moves.Length-1];
                    ServerCreate.SendMove(lastmove);
                }

                // Asks the bot for a reply in three cases, none of them in Pvp: a White piece
                // moved with pic_unitBlack and WhoGame set, a Black piece moved with pic_unitWhite
                // and WhoGame clear, or bot mode while FlagObm is false.
                if (player && walk && desk.pic_unitBlack && player.tag == "White" && desk.WhoGame && !desk.Pvp)
                        BotReply();
                else
                if (player && walk && desk.pic_unitWhite && player.tag == "Black" && !desk.WhoGame && !desk.Pvp)
                        BotReply();
                else
                if (player && walk && desk.bot && !MoveBase.FlagObm && !desk.Pvp)
                        BotReply();
            }
        }

        private static void BotReply()
        {
            // No reply once the game-over panel is showing; the bot receives the whole game as
            // "startpos moves" followed by the history.
            if (desk.panelGameOver.activeSelf != true)
                BotStep.startbot("startpos moves " + MoveBase.historymoves);
        }

        private static void todefoltRotation()
        {
            if (player)
            {
                // At the target, White turns back to Euler zero and Black to 180 degrees about y
                // at up to 350 degrees per second; walk becomes true only in the last branch, once
                // no turn is left.
                if (target == player.transform.position && player.transform.rotation != Quaternion.Euler(Vector3.zero) && player.tag == "White")
                    player.transform.rotation = Quaternion.RotateTowards(player.transform.rotation, Quaternion.Euler(Vector3.zero), 350.0f * Time.deltaTime);
                else if (target == player.transform.position && player.transform.rotation != Quaternion.Euler(0, 180, 0) && player.tag == "Black")
                    player.transform.rotation = Quaternion.RotateTowards(player.transform.rotation, Quaternion.Euler(0, 180, 0), 350.0f * Time.deltaTime);
                else
                if ((target == player.transform.position && player.tag == "Black") || (player.tag == "White"))
                    walk = true;
            }
        }

        private static void setnewpoint(string toPoint)
        {
            // box is placed on the destination square as well, and MoveTo hands it to the follow
            // camera while the piece walks.
            box.transform.position = GameObject.Find(toPoint).transform.position;
            target = GameObject.Find(toPoint).transform.position;
        }

        private static void FreeBoard()
        {
            // Sets desk.flagTop on arrival; if it is already true nothing changes.
            if (!desk.flagTop)
            {
                desk.flagTop = true;
            }
        }

        /// <summary>
        /// Moves the main camera by corectirovka only the first time. camMoved keeps repeat calls
        /// from moving it again, and Start resets it.
        /// </summary>
        private static void CamChang()
        {
            if (!camMoved)
                c1.transform.position -= corectirovka;
            camMoved = true;
        }
    }
}
