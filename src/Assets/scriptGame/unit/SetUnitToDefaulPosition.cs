/*
 * Fills a shared 4-by-8 table with the scene's 32 piece objects, chooses which object set stands
 * on which side, reskins their materials, then places, names, tags and turns them on the board
 * squares. ChangeSkin must run first, from Start or from tik, because SetActiviti,
 * SetWhiteUnitPosition and SetBlackUnitPosition read cells of UnitArray through GetComponent or
 * transform and would meet null cells otherwise. clicForServ only flips the pending choice and the
 * button sprite; tik applies it. Rows 0 and 1 end on ranks 1 and 2 with tag "White", rows 2 and 3
 * on ranks 8 and 7 with tag "Black", whichever object set was placed there.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scriptGame.unit
{
    /// <summary>
    /// Holds inspector references to both piece sets and their texture variants; the static table
    /// and static methods are shared by every instance and do not depend on which instance filled
    /// them.
    /// </summary>
    public class SetUnitToDefaulPosition : MonoBehaviour
    {
        /// <summary>
        /// Row 0 holds the back rank for rank 1 and row 1 the pawns for rank 2; row 2 holds the
        /// back rank for rank 8 and row 3 the pawns for rank 7. Columns 0 to 7 follow files a to h,
        /// and every ChangeSkin call rewrites all 32 cells.
        /// </summary>
        public static GameObject[,] UnitArray = new GameObject[4, 8];

        /// <summary>
        /// Base names for the rank-1 side; the second bishop, knight and rook get "1" appended, so
        /// wb + 1 yields "WhiteBishop1".
        /// </summary>
        const string wr = "WhiteRook";
        const string wn = "WhiteKnight";
        const string wb = "WhiteBishop";
        const string wq = "WhiteQueen";
        const string wk = "WhiteKing";
        const string wp = "WhitePawn";

        /// <summary>
        /// Same scheme for the rank-8 side: br + 1 gives "BlackRook1", the name WhiteQueen.toPoint
        /// looks up to move the h8 rook when castling.
        /// </summary>
        const string br = "BlackRook";
        const string bn = "BlackKnight";
        const string bb = "BlackBishop";
        const string bq = "BlackQueen";
        const string bk = "BlackKing";
        const string bp = "BlackPawn";

        // whait
        public GameObject WR;
        /// <summary>
        /// The Tr texture ending in w is applied by ChangeSkin(true), where this object set fills
        /// rows 0–1, and the one ending in b by ChangeSkin(false), where it fills rows 2–3; the
        /// same pairing holds for every Tr pair below. Rooks take it on their own Renderer.
        /// </summary>
        public Texture TrRw;
        public Texture TrRb;

        public GameObject WN;
        /// <summary>
        /// Knights carry two textured children: the plain texture goes on child 1 and the texture
        /// ending in 1 on child 2.
        /// </summary>
        public Texture TrNw;
        public Texture TrNb;
        public Texture TrNw1;
        public Texture TrNb1;

        public GameObject WB;
        public Texture TrBw;
        public Texture TrBb;

        public GameObject WQ;
        public Texture TrWw;
        public Texture TrWb;

        public GameObject WK;
        public Texture TrKw;
        public Texture TrKb;

        public GameObject WB1;
        public GameObject WN1;
        public GameObject WR1;

        public GameObject WP;
        public Texture TrPw;
        public Texture TrPb;

        public GameObject WP1;
        public GameObject WP2;
        public GameObject WP3;
        public GameObject WP4;
        public GameObject WP5;
        public GameObject WP6;
        public GameObject WP7;


        // Black
        public GameObject BR;
        /// <summary>
        /// Hill textures ending in b are applied by ChangeSkin(true), where this set fills rows
        /// 2–3, and those ending in w by ChangeSkin(false), where it fills rows 0–1.
        /// </summary>
        public Texture HillRb;
        public Texture HillRw;

        public GameObject BN;
        public Texture HillNb;
        public Texture HillNw;
        public Texture HillNb1;
        public Texture HillNw1;

        public GameObject BB;
        public Texture HillBb;
        public Texture HillBw;

        public GameObject BQ;
        public Texture HillQb;
        public Texture HillQw;

        public GameObject BK;
        public Texture HillKb;
        public Texture HillKw;

        public GameObject BB1;
        public GameObject BN1;
        public GameObject BR1;

        public GameObject BP;
        public Texture HillPb;
        public Texture HillPw;

        public GameObject BP1;
        public GameObject BP2;
        public GameObject BP3;
        public GameObject BP4;
        public GameObject BP5;
        public GameObject BP6;
        public GameObject BP7;

        /// <summary>
        /// Button whose Image sprite clicForServ swaps between Elep (firstSkin true) and Osel
        /// (firstSkin false).
        /// </summary>
        public GameObject Btn;
        public Sprite Elep;
        public Sprite Osel;
        /// <summary>
        /// Pending choice that tik passes to ChangeSkin; changing it alone reskins nothing.
        /// </summary>
        private bool firstSkin = true;

        void Start()
        {
            // Always loads the arrangement with the W objects on rows 0–1, so the table is full
            // before any static method reads it.
            ChangeSkin(true);
        }

        public void clicForServ()
        {
            // Each click flips firstSkin and shows the matching sprite, so two clicks return to
            // the starting state; nothing is moved or reskinned until tik runs.
            if (firstSkin == false)
            {
                firstSkin = true;
                Btn.GetComponent<Image>().sprite = Elep;
            }else
            {
                firstSkin = false;
                Btn.GetComponent<Image>().sprite = Osel;
            }
        }

        public void tik()
        {
            // Only refills and reskins the table; SetWhiteUnitPosition and SetBlackUnitPosition
            // must run afterwards for the objects to reach their new squares.
            ChangeSkin(firstSkin);
        }

        /// <summary>
        /// Both branches write all 32 cells, so no entry from a previous call survives. Pacif true
        /// puts the W objects on rows 0–1 and the B objects on rows 2–3; false swaps them. Each
        /// cell is stored before its renderer is touched, so the texture lands on the object just
        /// placed.
        /// </summary>
        public void ChangeSkin(bool Pacif){
            if(Pacif)
            {
                // Rooks are textured on their own Renderer, every other piece through child 1
                // (knights also child 2), so the prefabs must have these children in this order or
                // GetChild throws.
                UnitArray[0, 0] = WR;
                UnitArray[0, 0].GetComponent<Renderer>().material.mainTexture = TrRw;
                UnitArray[0, 1] = WN;
                UnitArray[0, 1].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = TrNw;
                UnitArray[0, 1].transform.GetChild(2).gameObject.GetComponent<Renderer>().material.mainTexture = TrNw1;
                UnitArray[0, 2] = WB;
                UnitArray[0, 2].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = TrBw;
                UnitArray[0, 3] = WQ;
                UnitArray[0, 3].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = TrWw;
                UnitArray[0, 4] = WK;
                UnitArray[0, 4].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = TrKw;
                UnitArray[0, 5] = WB1;
                UnitArray[0, 5].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = TrBw;
                UnitArray[0, 6] = WN1;
                UnitArray[0, 6].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = TrNw;
                UnitArray[0, 6].transform.GetChild(2).gameObject.GetComponent<Renderer>().material.mainTexture = TrNw1;
                UnitArray[0, 7] = WR1;
                UnitArray[0, 7].GetComponent<Renderer>().material.mainTexture = TrRw;

                // Pawns only get their cell here; their textures are set in the loop once all four
                // rows are filled.
                UnitArray[1, 0] = WP;
                UnitArray[1, 1] = WP1;
                UnitArray[1, 2] = WP2;
                UnitArray[1, 3] = WP3;
                UnitArray[1, 4] = WP4;
                UnitArray[1, 5] = WP5;
                UnitArray[1, 6] = WP6;
                UnitArray[1, 7] = WP7;

                UnitArray[2, 0] = BR;
                UnitArray[2, 0].GetComponent<Renderer>().material.mainTexture = HillRb;
                UnitArray[2, 1] = BN;
                UnitArray[2, 1].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = HillNb;
                UnitArray[2, 1].transform.GetChild(2).gameObject.GetComponent<Renderer>().material.mainTexture = HillNb1;
                UnitArray[2, 2] = BB;
                UnitArray[2, 2].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = HillBb;
                UnitArray[2, 3] = BQ;
                UnitArray[2, 3].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = HillQb;
                UnitArray[2, 4] = BK;
                UnitArray[2, 4].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = HillKb;
                UnitArray[2, 5] = BB1;
                UnitArray[2, 5].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = HillBb;
                UnitArray[2, 6] = BN1;
                UnitArray[2, 6].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = HillNb;
                UnitArray[2, 6].transform.GetChild(2).gameObject.GetComponent<Renderer>().material.mainTexture = HillNb1;
                UnitArray[2, 7] = BR1;
                UnitArray[2, 7].GetComponent<Renderer>().material.mainTexture = HillRb;

                UnitArray[3, 0] = BP;
                UnitArray[3, 1] = BP1;
                UnitArray[3, 2] = BP2;
                UnitArray[3, 3] = BP3;
                UnitArray[3, 4] = BP4;
                UnitArray[3, 5] = BP5;
                UnitArray[3, 6] = BP6;
                UnitArray[3, 7] = BP7;

                // Runs after every row is assigned, so both pawn rows are filled for columns 0 to
                // 7.
                for (int i = 0; i < 8; i++)
                {
                    UnitArray[1, i].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = TrPw;
                    UnitArray[3, i].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = HillPb;
                }

            }
            else
            {
                // Mirror of the branch above: the W objects go to rows 2–3, where
                // SetBlackUnitPosition will tag them "Black", and take the textures ending in b.
                UnitArray[2, 0] = WR;
                UnitArray[2, 0].GetComponent<Renderer>().material.mainTexture = TrRb;
                UnitArray[2, 1] = WN;
                UnitArray[2, 1].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = TrNb;
                UnitArray[2, 1].transform.GetChild(2).gameObject.GetComponent<Renderer>().material.mainTexture = TrNb1;
                UnitArray[2, 2] = WB;
                UnitArray[2, 2].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = TrBb;
                UnitArray[2, 3] = WQ;
                UnitArray[2, 3].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = TrWb;
                UnitArray[2, 4] = WK;
                UnitArray[2, 4].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = TrKb;
                UnitArray[2, 5] = WB1;
                UnitArray[2, 5].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = TrBb;
                UnitArray[2, 6] = WN1;
                UnitArray[2, 6].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = TrNb;
                UnitArray[2, 6].transform.GetChild(2).gameObject.GetComponent<Renderer>().material.mainTexture = TrNb1;
                UnitArray[2, 7] = WR1;
                UnitArray[2, 7].GetComponent<Renderer>().material.mainTexture = TrRb;

                UnitArray[3, 0] = WP;
                UnitArray[3, 1] = WP1;
                UnitArray[3, 2] = WP2;
                UnitArray[3, 3] = WP3;
                UnitArray[3, 4] = WP4;
                UnitArray[3, 5] = WP5;
                UnitArray[3, 6] = WP6;
                UnitArray[3, 7] = WP7;

                // The B objects now fill rows 0–1 and take the Hill textures ending in w;
                // SetWhiteUnitPosition will give them the White names and tag.
                UnitArray[0, 0] = BR;
                UnitArray[0, 0].GetComponent<Renderer>().material.mainTexture = HillRw;
                UnitArray[0, 1] = BN;
                UnitArray[0, 1].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = HillNw;
                UnitArray[0, 1].transform.GetChild(2).gameObject.GetComponent<Renderer>().material.mainTexture = HillNw1;
                UnitArray[0, 2] = BB;
                UnitArray[0, 2].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = HillBw;
                UnitArray[0, 3] = BQ;
                UnitArray[0, 3].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = HillQw;
                UnitArray[0, 4] = BK;
                UnitArray[0, 4].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = HillKw;
                UnitArray[0, 5] = BB1;
                UnitArray[0, 5].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = HillBw;
                UnitArray[0, 6] = BN1;
                UnitArray[0, 6].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = HillNw;
                UnitArray[0, 6].transform.GetChild(2).gameObject.GetComponent<Renderer>().material.mainTexture = HillNw1;
                UnitArray[0, 7] = BR1;
                UnitArray[0, 7].GetComponent<Renderer>().material.mainTexture = HillRw;

                UnitArray[1, 0] = BP;
                UnitArray[1, 1] = BP1;
                UnitArray[1, 2] = BP2;
                UnitArray[1, 3] = BP3;
                UnitArray[1, 4] = BP4;
                UnitArray[1, 5] = BP5;
                UnitArray[1, 6] = BP6;
                UnitArray[1, 7] = BP7;

                // Row 1 now holds the B pawns and row 3 the W pawns, hence HillPw on row 1 and
                // TrPb on row 3.
                for (int i = 0; i < 8; i++)
                {
                    UnitArray[1, i].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = HillPw;
                    UnitArray[3, i].transform.GetChild(1).gameObject.GetComponent<Renderer>().material.mainTexture = TrPb;
                }
            }
        }

        /// <summary>
        /// Resets every piece for a new game: foreach over the 2D array visits all 32 cells,
        /// setting each to the Idle animation, stopping its sound, turning it to its side's default
        /// facing and showing it. Facing is chosen by tag, so it is only right after the position
        /// methods have tagged the objects.
        /// </summary>
        public static void SetActiviti()
        {
            foreach (var i in UnitArray)
            {
                // Pieces without an Animator or AudioSource skip these steps.
                if (i.GetComponent<Animator>())
                    i.GetComponent<Animator>().Play("Idle");
                if (i.GetComponent<AudioSource>())
                    i.GetComponent<AudioSource>().Stop();
                // An object with neither tag keeps its current rotation.
                if (i.tag == "White")
                    i.transform.rotation = Quaternion.Euler(Vector3.zero);
                else if (i.tag == "Black")
                    i.transform.rotation = Quaternion.Euler(0, 180, 0);
                // Hidden objects become active again; active ones are left alone.
                if (!i.activeSelf)
                    i.SetActive(true);
            }
        }

        /// <summary>
        /// Moves rows 0–1 onto ranks 1–2 by looking up the square objects by name; GameObject.Find
        /// returns only active objects, so squares a1 to h2 must exist and be active or .transform
        /// throws.
        /// </summary>
        public static void SetWhiteUnitPosition()
        {
            // ladia
            UnitArray[0, 0].transform.position = GameObject.Find("a1").transform.position;
            UnitArray[0, 0].name = wr;
            // kon
            UnitArray[0, 1].transform.position = GameObject.Find("b1").transform.position;
            UnitArray[0, 1].name = wn;
            // slon
            UnitArray[0, 2].transform.position = GameObject.Find("c1").transform.position;
            UnitArray[0, 2].name = wb;
            // ferz'
            UnitArray[0, 3].transform.position = GameObject.Find("d1").transform.position;
            UnitArray[0, 3].name = wq;
            // korol'
            UnitArray[0, 4].transform.position = GameObject.Find("e1").transform.position;
            UnitArray[0, 4].name = wk;
            // slon2
            UnitArray[0, 5].transform.position = GameObject.Find("f1").transform.position;
            // String concatenation with the int: "WhiteBishop" + 1 gives "WhiteBishop1", keeping
            // the two bishops' names distinct.
            UnitArray[0, 5].name = wb + 1;
            // kon2
            UnitArray[0, 6].transform.position = GameObject.Find("g1").transform.position;
            UnitArray[0, 6].name = wn + 1;
            // ladia2
            UnitArray[0, 7].transform.position = GameObject.Find("h1").transform.position;
            UnitArray[0, 7].name = wr + 1;
            // pechki
            UnitArray[1, 0].transform.position = GameObject.Find("a2").transform.position;
            // Only the first pawn is named here; the loop names the other seven.
            UnitArray[1, 0].name = wp;
            UnitArray[1, 1].transform.position = GameObject.Find("b2").transform.position;
            UnitArray[1, 2].transform.position = GameObject.Find("c2").transform.position;
            UnitArray[1, 3].transform.position = GameObject.Find("d2").transform.position;
            UnitArray[1, 4].transform.position = GameObject.Find("e2").transform.position;
            UnitArray[1, 5].transform.position = GameObject.Find("f2").transform.position;
            UnitArray[1, 6].transform.position = GameObject.Find("g2").transform.position;
            UnitArray[1, 7].transform.position = GameObject.Find("h2").transform.position;

            // Tags both rows "White" and faces them along Euler zero. Pawn i from 1 to 7 becomes
            // "WhitePawn" + i, so column 3 gets "WhitePawn3" while column 0 keeps "WhitePawn".
            for (int i = 0; i < 8; i++)
            {
                UnitArray[0, i].tag = "White";
                UnitArray[0, i].transform.rotation = Quaternion.Euler(Vector3.zero);
                UnitArray[1, i].tag = "White";
                if(i >= 1) UnitArray[1, i].name = wp + i;
                UnitArray[1, i].transform.rotation = Quaternion.Euler(Vector3.zero);
            }
        }

        /// <summary>
        /// Same as SetWhiteUnitPosition for rows 2–3: pawns go to rank 7 and the back rank to rank
        /// 8, tagged "Black" and turned 180 degrees about y to face the opposite way.
        /// </summary>
        public static void SetBlackUnitPosition()
        {
            // pechki
            UnitArray[3, 0].transform.position = GameObject.Find("a7").transform.position;
            UnitArray[3, 0].name = bp;
            UnitArray[3, 1].transform.position = GameObject.Find("b7").transform.position;
            UnitArray[3, 2].transform.position = GameObject.Find("c7").transform.position;
            UnitArray[3, 3].transform.position = GameObject.Find("d7").transform.position;
            UnitArray[3, 4].transform.position = GameObject.Find("e7").transform.position;
            UnitArray[3, 5].transform.position = GameObject.Find("f7").transform.position;
            UnitArray[3, 6].transform.position = GameObject.Find("g7").transform.position;
            UnitArray[3, 7].transform.position = GameObject.Find("h7").transform.position;
            //ladia
            UnitArray[2, 0].transform.position = GameObject.Find("a8").transform.position;
            UnitArray[2, 0].name = br;
            // kon
            UnitArray[2, 1].transform.position = GameObject.Find("b8").transform.position;
            UnitArray[2, 1].name = bn;
            // slon
            UnitArray[2, 2].transform.position = GameObject.Find("c8").transform.position;
            UnitArray[2, 2].name = bb;
            // ferz'
            UnitArray[2, 3].transform.position = GameObject.Find("d8").transform.position;
            UnitArray[2, 3].name = bq;
            // korol'
            UnitArray[2, 4].transform.position = GameObject.Find("e8").transform.position;
            UnitArray[2, 4].name = bk;
            // slon2
            UnitArray[2, 5].transform.position = GameObject.Find("f8").transform.position;
            UnitArray[2, 5].name = bb + 1;
            // kon2
            UnitArray[2, 6].transform.position = GameObject.Find("g8").transform.position;
            UnitArray[2, 6].name = bn + 1;
            // ladia2
            UnitArray[2, 7].transform.position = GameObject.Find("h8").transform.position;
            UnitArray[2, 7].name = br + 1;

            // i <= 7 covers the same eight columns as i < 8 in the white method.
            for (int i = 0; i <= 7; i++)
            {
                UnitArray[3, i].tag = "Black";
                if(i >= 1) UnitArray[3, i].name = bp + i;
                UnitArray[3, i].transform.rotation = Quaternion.Euler(0, 180, 0);

                UnitArray[2, i].tag = "Black";
                UnitArray[2, i].transform.rotation = Quaternion.Euler(0, 180, 0);
            }
        }
    }
}
