/*
 * Runs the desktop side of a local-network link with mobile pads. IdentificationServer answers UDP
 * discovery requests on port 56001 with this machine's address and accepts TCP connections on port
 * 56000, replying with ConnexionOK and handing each socket to MasterServer.addClientToServer.
 * MasterServer keeps the connected pads in m_listIpClient and starts one reading thread per pad,
 * plus one thread for UDP datagrams on port 57002. Every received text goes to the current
 * InterfaceUseMessage with a flag that says whether it came from the first pad. m_listIpClient is
 * shared between these threads and Unity's main thread; additions, removals and loops over it take
 * a lock on the list itself.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using System;

/// <summary>
/// Handles discovery and connection acceptance for pads. It owns two background threads and their
/// sockets, and reports accepted clients back to the MasterServer given at construction.
/// </summary>
public class IdentificationServer
{
    //String pour dire que le serveur a bien recu la connexion de mobile, pour que le mobile affiche la page ajouter des niveaux
    public static string ConnexionOK = "ConnexionOK";
    private Thread receiveThread;
    private Thread receiveThreadBroadcast;
    private Socket socketReceiveRequest;
    private TcpListener tcpListener;
    private int remotePort = 56000;
    private int remotePortBroadcast = 56001;
    private string m_localIP;
    private MasterServer _refMasterServer;
    
    public IdentificationServer(string localIP, MasterServer refMasterServer)
    {
        m_localIP = localIP;
        _refMasterServer = refMasterServer;
    }

    public void StartServer()
    {
        Debug.Log("Start Identification Server");

        // The listener is created here but started inside ReceiveData on the accept thread. Both
        // threads are background threads, so they do not keep the process alive.
        tcpListener = new TcpListener(IPAddress.Any, remotePort);
        receiveThread = new Thread(new ThreadStart(ReceiveData));
        receiveThread.IsBackground = true;
        receiveThread.Start();

        receiveThreadBroadcast = new Thread(new ThreadStart(ReceiveDataBroadcast));
        receiveThreadBroadcast.IsBackground = true;
        receiveThreadBroadcast.Start();
    }

    /// <summary>
    /// Aborts both threads and closes their sockets; each field is set to null, so a second call
    /// does nothing.
    /// </summary>
    public void StopServer()
    {
        if (receiveThread != null)
        {
            receiveThread.Abort();
            receiveThread = null;
        }
        if (receiveThreadBroadcast != null)
        {
            receiveThreadBroadcast.Abort();
            receiveThreadBroadcast = null;
        }
        if (socketReceiveRequest != null)
        {
            socketReceiveRequest.Close();
            socketReceiveRequest = null;
        }
        if (tcpListener != null)
        {
            tcpListener.Stop();
            tcpListener = null;
        }
    }

    private void ReceiveDataBroadcast()
    {
        try
        {
            socketReceiveRequest = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            IPEndPoint ipep = new IPEndPoint(IPAddress.Any, remotePortBroadcast);
            socketReceiveRequest.Bind(ipep);
            EndPoint ep = (EndPoint)ipep;

            while (true)
            {
                //Reception d'une demande d'identification
                byte[] recBuf = new byte[128];
                // Blocks until a request arrives. ep is overwritten with the sender's endpoint but
                // is not used for the reply. At most 128 bytes of each request are decoded as
                // ASCII.
                int recLen = socketReceiveRequest.ReceiveFrom(recBuf, ref ep);
                string msg = Encoding.ASCII.GetString(recBuf, 0, recLen);
                //Envoi de l'adresse serveur
                try
                {
                    // The request text itself is taken as the pad's IP address, and the reply
                    // "ipServer_" plus this host's address goes by UDP to that address. Text that
                    // is not an address makes IPAddress.Parse throw FormatException, which is
                    // logged while the loop keeps listening.
                    _refMasterServer.sendDataToClientUDP(msg, "ipServer_" + m_localIP);
                }
                catch (FormatException e)
                {
                    Debug.Log("ReceiveDataBroadcast invalid request " + e.Message);
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("ReceiveDataBroadcast Exception ! " + e.Message);
        }
    }

    private void ReceiveData()
    {
        try
        {
            tcpListener.Start();
            tcpListener.Server.NoDelay = true;
            while (true)
            {
                // Blocks for the next pad. If writing the ConnexionOK greeting fails, the client
                // is closed and never registered, so only pads that received the greeting reach
                // addClientToServer.
                TcpClient client = tcpListener.AcceptTcpClient();
                client.Client.NoDelay = true;
                client.NoDelay = true;

                //Envoi connexion bien recue
                Byte[] dataByte = System.Text.Encoding.ASCII.GetBytes(ConnexionOK);

                try
                {
                    client.GetStream().Write(dataByte, 0, dataByte.Length);
                    client.GetStream().Flush();
                }
                catch (Exception e)
                {
                    Debug.Log("ThreadReceiveData Exception ! " + e.Message);
                    client.Close();
                    continue;
                }

                _refMasterServer.addClientToServer(client);
            }
        }
        catch (Exception e)
        {
            Debug.Log("ThreadReceiveData Exception ! " + e.Message);
        }
    }
}

/// <summary>
/// Pairs a pad's TCP connection with its reading thread. ip is fixed at construction from the
/// remote endpoint, and ReceiveDataFromMobile matches UDP messages against it.
/// </summary>
public class InfoClient
{
    public TcpClient m_client;
    public Thread m_threadClient;
	public string ip;

    public InfoClient(TcpClient client, Thread threadClient)
    {
        m_client = client;
        m_threadClient = threadClient;
		ip = ((IPEndPoint)m_client.Client.RemoteEndPoint).Address.ToString();
    }

    /// <summary>
    /// Closes the stream and then the connection; the reading thread is not aborted here.
    /// </summary>
    public void Stop() {
        m_client.GetStream().Close();
        m_client.Close();
    }
}

/// <summary>
/// Unity component that owns the pad connections. StartServer must run before any UDP reply is
/// sent, since it creates socketSenderDataToMobile and looks up the StateGame used when a pad
/// disconnects.
/// </summary>
public class MasterServer : MonoBehaviour
{
    private IdentificationServer m_serverForAuthentification;
    private Thread receiveThread;
    private Socket socketReceiveDataFromMobile;
    private UdpClient socketSenderDataToMobile;
    private List<InfoClient> m_listIpClient = new List<InfoClient>();
    private List<Thread> listThreadReception = new List<Thread>();

    private InterfaceUseMessage _interface;
    private bool isLaunched;
    private StateGame _stateGame;
    private bool loadLevel1;

    //IP local du serveur sur le réseau
    private string localIP = string.Empty;
    private int portToReceiveDataMobile = 57002;
    private int portToSendDataToMobile = 46001;

    void Awake()
    {
        // Mobile builds remove this server. Destroy takes effect at the end of the frame, so the
        // lines below still run on those platforms.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            Destroy(gameObject);
        Debug.Log("Awake MasterServer!");
        localIP = Network.player.ipAddress;
        Debug.Log(localIP);
    }

    void Update()
    {
        // addClientToServer sets this flag on the accept thread. Handling it here keeps the
        // closing of discovery and the loading of the menu scene on Unity's main thread.
        if (loadLevel1)
        {
            StopServerIdentitification();
            _stateGame.loadLevel("sceneMenu");
            loadLevel1 = false;
        }
    }

    //Autre Methodes
    public InfoClient getInfoClientByInd(int id)
    {
        // Returns null when the index is at or past the count, e.g. index 1 with one pad
        // connected.
        if (m_listIpClient.Count <= id)
        {
            return null;
        }
        return m_listIpClient[id];
    }

    public void disconnectAll()
    {
        // The goodbye message goes out while the connections are still open. The loop then closes
        // and removes each entry, stepping i back so index 0 is reused until the list is empty.
        sendDataToAllClient("DecoAllDornezaPad");
        lock (m_listIpClient)
        for (int i = 0; i < m_listIpClient.Count; i++)
        {
            m_listIpClient[i].Stop();
            m_listIpClient.RemoveAt(i);
            i--;
        }
    }
    public void StopServerIdentitification()
    {
        if (m_serverForAuthentification != null)
        {
            m_serverForAuthentification.StopServer();
            m_serverForAuthentification = null;
        }
    }
    public void StartServerIdentitification()
    {
        m_serverForAuthentification = new IdentificationServer(localIP, this);
        m_serverForAuthentification.StartServer();
    }

    public void StartServer()
    {
        // The UDP sender and the receive thread are created once per component. The identification
        // server is recreated whenever it is null, so calling StartServer again after a pad has
        // joined reopens discovery without opening new data sockets.
        if (!isLaunched)
        {
            isLaunched = true;
            _stateGame = RefStateGame.Instance.getRefStateGame();

            socketSenderDataToMobile = new UdpClient(portToSendDataToMobile);

            receiveThread = new Thread(new ThreadStart(ReceiveDataFromMobile));
            receiveThread.IsBackground = true;
            receiveThread.Start();
        }
        if (m_serverForAuthentification == null)
        {
            m_serverForAuthentification = new IdentificationServer(localIP, this);
            m_serverForAuthentification.StartServer();
        }
    }
    //Mise en place la transmission
    public void setInterfaceUseMessage(InterfaceUseMessage interfac)
    {
        _interface = interfac;
    }
    //Mise en place la transmission
    public InterfaceUseMessage getInterfaceUseMessage()
    {
        return _interface;
    }
    //Arret du serveur
    private void StopServer()
    {
        // Pads are told to disconnect before the sockets close. Per-pad reading threads are
        // aborted, but their connections are not closed here.
        sendDataToAllClient("DecoAllDornezaPad");

        if (receiveThread != null)
        {
            receiveThread.Abort();
        }
        if (socketReceiveDataFromMobile != null)
        {
            socketReceiveDataFromMobile.Close();
        }
        if (socketSenderDataToMobile != null)
        {
            socketSenderDataToMobile.Close();
        }

        if (m_serverForAuthentification != null)
        {
            m_serverForAuthentification.StopServer();
        }

        for (int i = 0; i < listThreadReception.Count; i++)
        {
            listThreadReception[i].Abort();
        }
        
    }

    //Reception des données (Thread)
    private void ReceiveDataFromMobile()
    {
        socketReceiveDataFromMobile = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        IPEndPoint ipep = new IPEndPoint(IPAddress.Any, portToReceiveDataMobile);
        socketReceiveDataFromMobile.Bind(ipep);
        EndPoint ep = (EndPoint)ipep;
        while (true)
        {
            byte[] recBuf = new byte[128];
            int recLen = socketReceiveDataFromMobile.ReceiveFrom(recBuf, ref ep);
            string msg = Encoding.ASCII.GetString(recBuf, 0, recLen);
            bool estJ1 = true;
            // A datagram counts as the second pad's only when two pads are connected and its text
            // ends with "_" plus the second pad's address. In every other case it is treated as
            // the first pad's.
            lock (m_listIpClient)
            if (m_listIpClient.Count == 2)
            {
                for (int i = 0; i < m_listIpClient.Count; i++)
                {
					if (msg.EndsWith("_" + m_listIpClient[i].ip, System.StringComparison.OrdinalIgnoreCase))
                    {
                        if (i == 0)
                            estJ1 = true;
                        else
                            estJ1 = false;
                        break;
                    }
                }
            }
            // Handler exceptions are logged, so one bad message does not end the receive loop.
            if (_interface != null) {
                try
                {
                    _interface.UseMessageNetwork(msg, estJ1);
                }
                catch (Exception e)
                {
                    Debug.Log("ReceiveDataFromMobile error " + e.Message);
                }
            } else {
                Debug.Log("MessageFromMobile : " + msg);
            }

        }
    }

    private void ReceiveDataFromMobileTCP(object client)
    {

        TcpClient tcpClient = (TcpClient)client;
        tcpClient.NoDelay = true;
        NetworkStream clientStream = tcpClient.GetStream();
        tcpClient.NoDelay = true;
        byte[] message = new byte[128];
        while (true)
        {
            int bytesRead = 0;
            bool estJ1 = false; ;
            // The pad's position is looked up on every pass. After the first pad leaves, the
            // remaining one becomes index 0 and its messages count as the first player's.
            lock (m_listIpClient)
            for (int i = 0; i < m_listIpClient.Count; i++)
            {
                if (m_listIpClient[i].m_client == tcpClient)
                {
                    if (i == 0)
                    {
                        estJ1 = true;
                    }
                    else
                    {
                        estJ1 = false;
                    }
                    break;
                }
            }

            try
            {
                // Blocks until data arrives. One read may hold part of a message or several
                // messages, and the text is handed on exactly as read.
                bytesRead = clientStream.Read(message, 0, 128);

                string msg = Encoding.ASCII.GetString(message, 0, bytesRead);

                if (_interface != null) {
                    _interface.UseMessageNetwork(msg, estJ1);
                }
            }
            catch (Exception e)
            {
                Debug.Log("HandleClientComm error " + e.Message);
            }

            // A zero count means the pad closed the connection. It also covers a failed read,
            // because bytesRead stays 0 when Read throws. The pad is removed and the disconnect
            // scene is requested for the next update.
            if (bytesRead == 0)
            {
                Debug.Log("the client has disconnected from the server");
                removeClient(tcpClient);
                _stateGame.loadLevelNextUpdate("scenePadDeco");
                break;
            }
        }
        Debug.Log("end thread ReceiveDataFromMobileTCP");
    }

    private void removeClient(TcpClient client)
    {
        lock (m_listIpClient)
        for (int i = 0; i < m_listIpClient.Count; i++)
        {
            if (client == m_listIpClient[i].m_client)
            {
                m_listIpClient[i].Stop();
                m_listIpClient.RemoveAt(i);
                // The remaining pads learn the new count, e.g. "_nJoueur1" after one of two
                // leaves. sendDataToAllClient takes the same lock again, which works because C#
                // locks are re-entrant on one thread.
                sendDataToAllClient("_nJoueur" + m_listIpClient.Count);
                return;
            }
        }
    }

    /// <summary>
    /// has2Joueur is true from two pads upward, while hasClientConnected is true from one.
    /// </summary>
    public bool has2Joueur() {
        return this.m_listIpClient.Count > 1;
    }

    public void addClientToServer(TcpClient client)
    {
        Debug.Log("Client connecté : ");
        // The thread is built before the InfoClient so the entry can hold it. The client is added
        // to the list before the thread starts, so the thread's first lookup finds it.
        Thread thread = new Thread(new ParameterizedThreadStart(ReceiveDataFromMobileTCP));
        InfoClient infoClient = new InfoClient(client, thread);
        lock (m_listIpClient)
        m_listIpClient.Add(infoClient);
        listThreadReception.Add(thread);
        thread.IsBackground = true;
        thread.Start(client);

        loadLevel1 = true;
        // Every pad is told the new count, e.g. "_nJoueur2" when a second pad joins, and the new
        // pad then gets the unlocked-level state.
        sendDataToAllClient("_nJoueur" + m_listIpClient.Count);
        sendStateLevelToClient(client);
    }

    public void sendStateLevelToAllClient() {
        lock (m_listIpClient)
        foreach (InfoClient info in m_listIpClient) {
            sendStateLevelToClient (info.m_client);
        }
    }

    public void sendStateLevelToClient(TcpClient client) {
        // Builds a fixed two-character suffix that InterfaceUseMsgFromServer reads back, e.g.
        // "_Unlocked20" when only level 2 is unlocked and "_Unlocked00" when neither is.
        string msg = "_Unlocked";
        if (DataPlayer.Instance.getLevel2IsUnlocked ()) {
            msg += "2"; 
        } else {
            msg += "0";
        }
        if (DataPlayer.Instance.getLevel3IsUnlocked ()) {
            msg += "3"; 
        } else {
            msg += "0";
        }
        sendDataToClient(client, msg);
    }

    public void sendDataToClient(TcpClient client, string msg) {
        Byte[] dataByte = System.Text.Encoding.ASCII.GetBytes(msg);
        client.Client.NoDelay = true;
        client.NoDelay = true;
        client.GetStream().Write(dataByte, 0, dataByte.Length);
        client.GetStream().Flush();
    }

    //Envoi de données via UDP
    public void sendDataToClientUDP(string ip, string msg)
    {
        // The shared UDP client is reconnected to each target before it sends. A string that is
        // not an address throws FormatException from IPAddress.Parse.
        IPEndPoint ep = new IPEndPoint(IPAddress.Parse(ip), portToSendDataToMobile);
        socketSenderDataToMobile.Connect(ep);

        Byte[] sendBytes = Encoding.ASCII.GetBytes(msg);
        int sendLen = socketSenderDataToMobile.Send(sendBytes, sendBytes.Length);
    }

    //Envoi de message à tous les clients
    public void sendDataToAllClient(string msg)
    {
        lock (m_listIpClient)
        foreach (InfoClient client in m_listIpClient)
        {
            sendDataToClient(client.m_client, msg);
        }
    }

    public bool hasClientConnected()
    {
        return m_listIpClient.Count > 0;
    }

    //Fermeture du serveur
    void OnApplicationQuit()
    {
        StopServer();
        Debug.Log("Server exit!");
    }

    //Pause
    void OnPauseGame()
    {
        Debug.Log("Pause Server!");
        // Relays a pause to every pad as the "Pause" keyword.
        sendDataToAllClient("Pause");
    }

}
