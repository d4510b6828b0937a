/*
 * Runs the engine on a command string and plays its chosen move on the board. startbot feeds the
 * commands to Uci.loop and reads Engine.bestmove. A fifth promotion character is split off into
 * MoveBase. A "none" result ends the game, records a win or loss for the current level and shows
 * the game-over panel. Otherwise the piece named at the origin square becomes desk.unitName, and
 * WhiteQueen.toPoint moves its GameObject to the target square.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using StockFishPortApp_5._0;
using Assets.scriptGame.unit;
using Assets.scriptGame;
using Assets.scriptGame.battle;
public class BotStep : MonoBehaviour {
    private static int x;
    private static int y;

    public BotStep()
    {
        
    }

    public static void startbot(string str)
    {
        Stack<string> s = Misc.CreateStack(str);
        Uci.loop(s);
        x = -1;
        y = -1;
        string move = Engine.bestmove;
        // A five-character move such as e7e8q carries a promotion letter: Newp gets "q", BotObmen
        // is set, and the move is cut back to e7e8 so the later two-character square slicing
        // works.
        if (move.Length == 5)
        {
            MoveBase.BotObmen = true;
            MoveBase.Newp = move.Substring(4);
            move = move.Remove(4, 1);
        }

        if (move == "none" && desk.EndGame!=true)
        {
           
            int _lvl = 10;
            if (PlayerPrefs.HasKey("LevlENgine"))
                _lvl = PlayerPrefs.GetInt("LevlENgine");
            string _record = string.Empty;
            desk.gamepanel.SetActive(false);
            desk.EndGame = true;
            desk.LoadFile();
            // Level is used as a 1-based index; if the key is missing it is 10, as in the menu.
            _record = desk.LoadStaticsList[_lvl - 1];
            // Each branch appends "L/" or "W/" to this level's stored entry, and a win also calls
            // nextLvl. Which side counts as winning depends on pic_unitWhite and _who. A win is
            // only possible when neither bot nor Pvp is set.
            if(desk.pic_unitWhite==true && desk.bot == false && desk.Pvp == false)
            {
                if (desk._who == "White")
                {
                    _record = desk.LoadStaticsList[_lvl - 1] + "L/";
                }
                else
                {
                    _record = desk.LoadStaticsList[_lvl - 1] + "W/";
                    desk.nextLvl();
                }
                desk.StaticList[_lvl - 1] = _record;
                desk.SaveFile();
            }
            else
            {
                if (desk._who == "White" && desk.bot == false && desk.Pvp == false)
                {
                    _record = desk.LoadStaticsList[_lvl - 1] + "W/";
                    desk.nextLvl();
                }
                else
                {
                    _record = desk.LoadStaticsList[_lvl - 1] + "L/";
                }
                desk.StaticList[_lvl-1] = _record;
                desk.SaveFile();
            }
          
            desk.panelGameOver.SetActive(true);            
        }
        MoveBase.CheckDrow();
        // With no move there is nothing to play.
        if (move == "none")
            return;
        // For e2e4, Remove(2, 2) leaves the origin e2 for converter, and Substring(2) gives the
        // target e4.
        converter.convert(move.Remove(2, 2), out x, out y);
        string to = move.Substring(2);
        desk.unitName = desk.unitOnDesk[x, y];
        WhiteQueen.toPoint(to, GameObject.Find(desk.unitOnDesk[x, y]));
    }

     private void br()
     {         
        WhiteQueen.toPoint(null,null);
        RunOut.toPoint(null, null);
     }
}
