/*
 * Runs a two-player match over Unity's legacy Network API. One side calls CreateServer to host,
 * and the other builds an IPv4 address from four text fields in Connect_Server. Unity's connection
 * callbacks then set the static desk flags, give White to the host and Black to the joiner, and
 * swap the menu panels for the game panel. Moves travel as strings: SendMove sends an RPC through
 * the NetworkView on a statically held object, and SendStep on the other peer parses the squares,
 * finds the piece by name and moves it. Start must run before SendMove, because Start fills that
 * static field.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using Assets.scriptGame;

namespace Assets.scriptGame{
	[RequireComponent(typeof(NetworkView))]
	public class ServerCreate : MonoBehaviour {

		/// <summary>
		/// Used both to host and to connect, so both peers must use the same value.
		/// </summary>
		private	const int NETWORK_PORT = 4585;
		private	const int MAX_CONNECTIONS = 2;
		public Text IPadress;
		public Text  inteIP;
		public Text  inteIP1;
		public Text  inteIP2;
		public Text  inteIP3;
		public GameObject panelLoad;
		public GameObject panelload2;
		public GameObject netunet;
		public GameObject BTN;
		public GameObject TEX;
		/// <summary>
		/// Static copy of netunet, set in Start, that lets the static SendMove reach a NetworkView.
		/// </summary>
		static GameObject neunet;
		
		/// <summary>
		/// Set false in Start; it is passed to InitializeServer and decides whether getIP shows the
		/// GUID or the IP address.
		/// </summary>
		private bool USE_NAT;
		private string remoteServer = "127.0.0.1";


		void Start(){
			USE_NAT = false;
			neunet = netunet;
		}
		
		public void getIP(){                            /// получений IP адресса посл подкл игрка
			if (USE_NAT) {
				IPadress.text = ("IP SERVER: " + Network.player.guid);
			}else {
				IPadress.text = ("IP SERVER: " + Network.player.ipAddress.ToString());
			}
			// Starts the game as White, as OnPlayerConnected does, but only while desk.Server has
			// not been set yet.
			if (Network.isServer && !desk.Server){
				desk.Pvp = true;
				desk.bot = false;
				desk.gamepanel.SetActive(true);
				desk.OnlineP = true;
				desk.Server = true;
				desk._who = "White";
				GameObject.Find("Main Camera").GetComponent<desk>().ChangWhiteOrBlack();
			}
		}
		
		public void CreateServer(){                    //// создаения сервера
			if (!Network.isServer) {
				Network.InitializeSecurity();
				Network.InitializeServer(MAX_CONNECTIONS, NETWORK_PORT, USE_NAT);
			}
			// Set whether or not InitializeServer ran, so pressing again while already hosting
			// only sets the flag again.
			desk.Server = true;
		}
		
		/// <summary>
		/// Disconecting, OnPlayerDisconnected and OnDisconnectedFromServer reverse these two
		/// changes.
		/// </summary>
		void OnServerInitialized(){ 
			BTN.SetActive(false);
			TEX.SetActive(true);
		}
		
		void OnFailedToConnect(NetworkConnectionError error){      //// при неуспешном подключений
			
		}
		
		/// <summary>
		/// Leaving is driven by the other player here, so this side disconnects too and returns to
		/// the main menu.
		/// </summary>
		void OnPlayerDisconnected(){                     /// отключения другого игрока 
			Network.Disconnect();
			BTN.SetActive(true);
			TEX.SetActive(false);
			desk.OnlineP = false;
			desk.Server = false;

			panelLoad.SetActive(false);
			panelload2.SetActive(false);
			GameObject.Find("Main Camera").GetComponent<desk>().MainMenu.SetActive(true);
			GameObject.Find("Main Camera").GetComponent<desk>().ShowFSB();
		}

		void OnDisconnectedFromServer(NetworkDisconnection info) {     //// отключения игрока от сервера
			// Unlike the other teardown paths, this one resets NetworkServer instead of calling
			// Network.Disconnect.
			NetworkServer.Reset();
			BTN.SetActive(true);
			TEX.SetActive(false);
			desk.OnlineP = false;
			desk.Server = false;

			panelLoad.SetActive(false);
			panelload2.SetActive(false);
			GameObject.Find("Main Camera").GetComponent<desk>().MainMenu.SetActive(true);
			GameObject.Find("Main Camera").GetComponent<desk>().ShowFSB();
		}
		
		void OnPlayerConnected() {                ///// при подключений игрока к серверу(одно окно)
				panelLoad.SetActive(false);
				panelload2.SetActive(false);
				desk.Pvp = true;
				desk.bot = false;
				desk.OnlineP = true;
				desk.Server = true;
				desk._who = "White";
				GameObject.Find("Main Camera").GetComponent<desk>().ChangWhiteOrBlack();
				desk.gamepanel.SetActive(true);
		}
		
		/// <summary>
		/// The joining side plays Black.
		/// </summary>
		void OnConnectedToServer() {                /// при подключений к серверу (окно подкл)
			BTN.SetActive(true);
			TEX.SetActive(false);
			panelLoad.SetActive(false);
			panelload2.SetActive(false);
			desk.Pvp = true;
			desk.bot = false;
			desk.OnlineP = true;
			desk._who = "Black";
			GameObject.Find("Main Camera").GetComponent<desk>().ChangWhiteOrBlack();
			desk.gamepanel.SetActive(true);
		}
		
		public void Connect_Server(){               ///// кнопка подключится к серверу  
			// Fields holding "a", "b", "c" and "d" give "a.b.c.d"; the address is used as typed.
			remoteServer = inteIP.text + "." + inteIP1.text + "." + inteIP2.text + "." + inteIP3.text;
			Network.Connect(remoteServer, NETWORK_PORT);
		}
		
		public static void SendMove(string Step){              /// оправка хода 
			// RPCMode.Others delivers the step to the other peer only, not back to this one.
			neunet.GetComponent<NetworkView>().RPC("SendStep", RPCMode.Others, Step);
			desk.Send = false;
		}
		
		[RPC]
		void SendStep(string step, NetworkMessageInfo info){   //// Получение хода
			// Anything shorter than two characters has no source square and is dropped.
			if (step == null || step.Length < 2){
				return;
			}
			if (step.Length == 5){
				unit.MoveBase.BotObmen = true;
				unit.MoveBase.Newp = step.Substring(4);
				step = step.Remove(4,1);
			}
			int i  = 0;
			int j = 0;
			string target = step.Substring(2);
			// Removing everything after index 2 keeps the first two characters, so this equals
			// Substring(0, 2).
			string point = step.Remove(2, step.Length-2);
			converter.convert(point, out i, out j);
			// The converted indices are checked against both board dimensions before unitOnDesk is
			// indexed.
			if (i < 0 || j < 0 || i >= desk.unitOnDesk.GetLength(0) || j >= desk.unitOnDesk.GetLength(1)){
				return;
			}
			GameObject piece;

			// unitOnDesk holds object names. If no object with that name exists, the step ends
			// without a move.
			if (GameObject.Find(desk.unitOnDesk[i ,j])){
				piece = GameObject.Find(desk.unitOnDesk[i ,j]);
			} else {
				return;
			}

				unit.WhiteQueen.toPoint(target, piece);
				// toPoint marks every move as local; a received one is not sent back.
				desk.Send = false;
	
		}
		
		/// <summary>
		/// Same teardown as OnPlayerDisconnected, started by this player instead.
		/// </summary>
		public void Disconecting(){           //// при закрытии с сервером
			Network.Disconnect();
			BTN.SetActive(true);
			TEX.SetActive(false);
			desk.OnlineP = false;
			desk.Server = false;

			panelLoad.SetActive(false);
			panelload2.SetActive(false);
			
			GameObject.Find("Main Camera").GetComponent<desk>().MainMenu.SetActive(true);
			GameObject.Find("Main Camera").GetComponent<desk>().ShowFSB();
		}
		
		
		void OnApplicationQuit(){     //// при выходе из игры отключение от сервера
			Network.Disconnect();
		}

	}
}
