// Stand-in for Unity's legacy networking: a TCP link between two running copies of the game on
// this machine. InitializeServer listens, Connect connects, RPC sends one line; the other side
// calls the [RPC] method of that name on its NetworkView's object. Events reach every active
// script on the next frame.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Method)]
    public class RPC : Attribute { }
    public enum RPCMode { Server, Others, All }
    public enum NetworkConnectionError { NoError, ConnectionFailed }
    public enum NetworkDisconnection { LostConnection, Disconnected }
    public struct NetworkMessageInfo { }
    public struct NetworkPlayer
    {
        public string ipAddress => Network.address.ToString();
        public string guid => ipAddress;
    }

    public static class Network
    {
        internal static IPAddress address = IPAddress.Loopback;
        static TcpListener listener;
        static TcpClient peer;
        static StreamWriter writer;
        public static bool isServer { get; private set; }
        public static NetworkPlayer player => new NetworkPlayer();

        public static void InitializeSecurity() { }

        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
        {
            try
            {
                listener = new TcpListener(address, listenPort);
                listener.Start();
            }
            catch (SocketException) { return NetworkConnectionError.ConnectionFailed; }
            isServer = true;
            Loop.Post(() => Loop.Broadcast("OnServerInitialized"));
            var l = listener;
            // Only one client is accepted, whatever connections says.
            l.AcceptTcpClientAsync().ContinueWith(t =>
            {
                if (t.IsCompletedSuccessfully && l == listener) Attach(t.Result, "OnPlayerConnected", "OnPlayerDisconnected");
            });
            return NetworkConnectionError.NoError;
        }

        public static NetworkConnectionError Connect(string host, int remotePort)
        {
            Task.Run(() =>
            {
                var c = new TcpClient();
                try { c.Connect(host, remotePort); }
                catch (Exception)
                {
                    Loop.Post(() => Loop.Broadcast("OnFailedToConnect", NetworkConnectionError.ConnectionFailed));
                    return;
                }
                Attach(c, "OnConnectedToServer", "OnDisconnectedFromServer");
            });
            return NetworkConnectionError.NoError;
        }

        static void Attach(TcpClient c, string connected, string disconnected)
        {
            peer = c;
            writer = new StreamWriter(c.GetStream()) { AutoFlush = true };
            Loop.Post(() => Loop.Broadcast(connected));
            Task.Run(() =>
            {
                var reader = new StreamReader(c.GetStream());
                string line;
                try { while ((line = reader.ReadLine()) != null) { string l = line; Loop.Post(() => Receive(l)); } }
                catch (Exception) { }
                if (peer == c) Loop.Post(() => { Close(); Loop.Broadcast(disconnected, NetworkDisconnection.LostConnection); });
            });
        }

        static void Receive(string line)
        {
            string[] parts = line.Split('\t');
            foreach (var view in GameObject.all.Where(g => g.activeInHierarchy && g.GetComponent<NetworkView>() != null))
                foreach (var s in view.components.OfType<MonoBehaviour>())
                {
                    var m = s.GetType().GetMethod(parts[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (m == null || m.GetCustomAttribute<RPC>() == null) continue;
                    object[] args = parts.Skip(1).Cast<object>().Append(new NetworkMessageInfo()).Take(m.GetParameters().Length).ToArray();
                    try { m.Invoke(s, args); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                }
        }

        internal static void Send(string line)
        {
            try { writer?.WriteLine(line); }
            catch (Exception e) { Debug.Log("RPC not sent: " + e.Message); }
        }

        static void Close()
        {
            var c = peer;
            peer = null;
            writer = null;
            c?.Close();
            listener?.Stop();
            listener = null;
            isServer = false;
        }

        public static void Disconnect() => Close();
    }

    public class NetworkView : Behaviour
    {
        /// <summary>
        /// The mode is ignored and each argument goes as text. The peer's method gets strings, and
        /// All does not also run the method on this side as it does in Unity.
        /// </summary>
        public void RPC(string name, RPCMode mode, params object[] args) =>
            Network.Send(string.Join("\t", new[] { name }.Concat(args.Select(a => a.ToString()))));
    }
}

namespace UnityEngine.Networking
{
    public static class NetworkServer
    {
        /// <summary>Resets the server state; the link of Network holds none of its own here.</summary>
        public static void Reset() { }
    }
}
