/*
 * Keeps a second 8x8 board of piece GameObjects in the static unitOnDDesk and places each piece at
 * a local position from the xyOS offset table. Mov and rok need the grid filled, so StateStartPos
 * comes first: startLoc rebuilds the grid and captured list from the public piece fields, and
 * StateStartPos then reactivates and repositions every piece. Mov shifts pieces and parks captured
 * ones in DDeadUnit, rok moves a piece without capture handling, and ObP changes a piece's sprite
 * by letter and colour.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class DDShess : MonoBehaviour {
    public Sprite Qw, Rw, Nw, Bw, Pw, Qb, Rb, Nb, Bb, Pb;
    public GameObject wr, wn, wb, wq, wk, wb1, wn1, wr1, wp, wp1, wp2, wp3, wp4, wp5, wp6, wp7;
    public GameObject br, bn, bb, bq, bk, bb1, bn1, br1, bp, bp1, bp2, bp3, bp4, bp5, bp6, bp7;
    /// <summary>
    /// There is one offset per index. The second grid index picks the horizontal offset and the
    /// first picks the vertical, so cell [0,4] sits at (11, -79).
    /// </summary>
    private static int[] xyOS = { -79, -56, -34, -11, 11, 34, 56, 79 };
    public static GameObject[,] unitOnDDesk = new GameObject[8, 8];
    private static Dictionary<string, int> dn;
    private static Dictionary<string, int> dp;
    public static GameObject[] DDeadUnit = new GameObject[30];
    private static int deadCount = 0;

    /// <summary>
    /// Any previous occupant of the target is hidden and recorded before being overwritten. The
    /// source cell must hold a piece, since the moved object is repositioned afterwards.
    /// </summary>
    public static void Mov(int x, int y, int nx, int ny)//x,y координаты откуда, nx,ny куда
    {

        if (unitOnDDesk[nx, ny] != null)//если конечная точка не пустая то уничтожить юнита в ней
        {
            // deadCount is the next free slot of the 30; startLoc resets it with the list at each new
            // game.
            DDeadUnit[deadCount] = unitOnDDesk[nx, ny];
            unitOnDDesk[nx, ny].SetActive(false);
            deadCount++;
        }
        unitOnDDesk[nx, ny] = unitOnDDesk[x, y];
        unitOnDDesk[x, y] = null;
        unitOnDDesk[nx, ny].transform.localPosition = new Vector3(xyOS[ny], xyOS[nx], 0);

    }
    /// <summary>
    /// Letters other than lowercase q, r, n or b, and any n other than 0 or 2, leave the white pawn
    /// sprite Pw. For example, ObP("n", 2, 7, 1) sets Nb on the object at [7,1].
    /// </summary>
    public void ObP(string p, int n, int x, int y)//n=0(white),n=2(black), x,y координаты юнита
    {
        Sprite s = Pw;
        if (n == 0)
        {
            switch (p)
            {
                case "q":
                    s = Qw;
                    break;
                case "r":
                    s = Rw;
                    break;
                case "n":
                    s = Nw;
                    break;
                case "b":
                    s = Bw;
                    break;
            }
        }
        else if (n == 2)
        {
            switch (p)
            {
                case "q":
                    s = Qb;
                    break;
                case "r":
                    s = Rb;
                    break;
                case "n":
                    s = Nb;
                    break;
                case "b":
                    s = Bb;
                    break;
            }
        }
        unitOnDDesk[x, y].GetComponent<Image>().sprite = s;
    }
    /// <summary>
    /// Every piece hidden by a capture is shown again, and all 32 return to their home squares.
    /// </summary>
    public void StateStartPos()//Старт позиция
    {
        startLoc();
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if (unitOnDDesk[i, j] != null)
                {
                    if (!unitOnDDesk[i, j].activeSelf)
                    {
                        unitOnDDesk[i, j].SetActive(true);
                    }
                    unitOnDDesk[i, j].transform.localPosition = new Vector3(xyOS[j], xyOS[i], 0);
                }
            }
        }
    }
    /// <summary>
    /// Unlike Mov, anything already in the target cell is dropped from the grid without being
    /// hidden or added to DDeadUnit.
    /// </summary>
    public static void rok(int x, int y, int nx, int ny)// рокировка
    {
        unitOnDDesk[nx, ny] = unitOnDDesk[x, y];
        unitOnDDesk[nx, ny].transform.localPosition = new Vector3(xyOS[ny], xyOS[nx], 0);
        unitOnDDesk[x, y] = null;
    }
    private void startLoc()//Начальные позиции юнитов
    {
        // Clears the captured list and its next free slot.
        DDeadUnit = new GameObject[30];
        deadCount = 0;
        unitOnDDesk = new GameObject[8, 8];
        //white unit
        unitOnDDesk[0, 0] = wr; unitOnDDesk[0, 1] = wn; unitOnDDesk[0, 2] = wb; unitOnDDesk[0, 3] = wq; unitOnDDesk[0, 4] = wk; unitOnDDesk[0, 5] = wb1; unitOnDDesk[0, 6] = wn1; unitOnDDesk[0, 7] = wr1;
        unitOnDDesk[1, 0] = wp; unitOnDDesk[1, 1] = wp1; unitOnDDesk[1, 2] = wp2; unitOnDDesk[1, 3] = wp3; unitOnDDesk[1, 4] = wp4; unitOnDDesk[1, 5] = wp5; unitOnDDesk[1, 6] = wp6; unitOnDDesk[1, 7] = wp7;
        // ObP can change a pawn's sprite, so this restores Pw on all eight white pawns, as the
        // black loop below does with Pb.
        for (int i = 0; i < 8; ++i)
        {
            unitOnDDesk[1, i].GetComponent<Image>().sprite = Pw;
        }
        //black unit
        unitOnDDesk[7, 0] = br; unitOnDDesk[7, 1] = bn; unitOnDDesk[7, 2] = bb; unitOnDDesk[7, 3] = bq; unitOnDDesk[7, 4] = bk; unitOnDDesk[7, 5] = bb1; unitOnDDesk[7, 6] = bn1; unitOnDDesk[7, 7] = br1;
        unitOnDDesk[6, 0] = bp; unitOnDDesk[6, 1] = bp1; unitOnDDesk[6, 2] = bp2; unitOnDDesk[6, 3] = bp3; unitOnDDesk[6, 4] = bp4; unitOnDDesk[6, 5] = bp5; unitOnDDesk[6, 6] = bp6; unitOnDDesk[6, 7] = bp7;
        for (int i = 0; i < 8; ++i)
        {
            unitOnDDesk[6, i].GetComponent<Image>().sprite = Pb;

        }
    }
}
