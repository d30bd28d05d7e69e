/*
 * Network client for the controller device. On Android and iPhone it broadcasts its own address
 * over UDP and listens for server datagrams on a background thread. Once setIpServer succeeds, it
 * keeps a TCP connection read by a second background thread. Both receive loops hand each ASCII
 * message to the InterfaceUseMessage set through setInterfaceUseMessage, so that handler runs off
 * the Unity main thread. Commands go out over TCP via sendDataToServer and per-frame input over
 * UDP via sendDataToServerUDP; an empty m_ipServer means no server is known.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;


public class MasterClient : MonoBehaviour {
	
	private Thread receiveThreadUDP;
	
	private InterfaceUseMessage m_interfaceUseMsg;
	
	private Thread receiveThread;
	
	private UdpClient clientToReceiveDataServer;
	
	private TcpClient m_client;
	
	private bool isConnected;
	
	private Thread clientThreadTCP;
	
	private string m_ipServer = string.Empty;
	
	private int portEchangeTCP = 56000;
	private int portBroadcastToGetIPServer = 56001;
	private int portToReceiveDataServer = 46001;
	private int portToSendDataServer = 57002;
	
	public bool _isJ1 = true;
	
	public static IPAddress ipBroadcast = IPAddress.Broadcast;
	
	void Awake()
	{
		// Only Android and iPhone keep this object; on other platforms it is destroyed at once.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			m_client = new TcpClient();
			m_client.NoDelay = true;
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}
	
	public void setInterfaceUseMessage(InterfaceUseMessage interf)
	{
		m_interfaceUseMsg = interf;
	}
	
	public void StartClient()
	{
		receiveThreadUDP = new Thread(new ThreadStart(ReceiveDataFromServerUDP));
		receiveThreadUDP.IsBackground = true;
		receiveThreadUDP.Start();
		
		// The UDP listener is started before the broadcast that announces this device.
		launchBroadcastToGetIpServer();
	}
	
	public void StopClient()
	{
		if(receiveThreadUDP != null)
			receiveThreadUDP.Abort();
		
		if(clientToReceiveDataServer != null)
			clientToReceiveDataServer.Close();
	}
	
	private void ReceiveDataFromServerTCP()
	{
		NetworkStream stream = m_client.GetStream();
		byte[] buffer = new byte[128];
		
		while(true)
		{
			int bytesRead = 0;
			try
			{
				bytesRead = stream.Read(buffer, 0, 128);
				string msg = Encoding.ASCII.GetString(buffer, 0, bytesRead);
				
				// A DecoAllDornezaPad message tears the connection down, and the message is still
				// handed to the handler afterwards.
				if(msg.IndexOf("DecoAllDornezaPad", StringComparison.OrdinalIgnoreCase) != -1)
					deconnexion();
				
				if(m_interfaceUseMsg != null)
					m_interfaceUseMsg.UseMessageNetwork(msg, _isJ1);
			}
			catch
			{
				Debug.Log("HandleClientComm error");
				break;
			}
			
			// A zero-byte read means the server closed the stream; a read error also ends the
			// loop.
			if(bytesRead == 0)
			{
				Debug.Log("the client has disconnected from the server");
				break;
			}
		}
	}
	
	private void ReceiveDataFromServerUDP()
	{
		clientToReceiveDataServer = new UdpClient(portToReceiveDataServer);
		IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, portToReceiveDataServer);
		
		while(true)
		{
			try
			{
				byte[] data = clientToReceiveDataServer.Receive(ref endPoint);
				// Once a server address is known, datagrams from any other address are skipped.
				if(!isFromServer(endPoint))
					continue;
				string msg = Encoding.ASCII.GetString(data);
				
				if(m_interfaceUseMsg != null)
					m_interfaceUseMsg.UseMessageNetwork(msg, _isJ1);
			}
			catch(Exception e)
			{
				Debug.Log(e.Message);
			}
		}
	}
	
	private bool isFromServer(IPEndPoint sender)
	{
		string ipServer = m_ipServer;
		// Before a server is known every sender is accepted; an unparsable stored address rejects
		// all senders.
		if(string.IsNullOrEmpty(ipServer))
			return true;
		IPAddress address;
		return IPAddress.TryParse(ipServer, out address) && address.Equals(sender.Address);
	}
	
	public bool hasIpServer()
	{
		return m_ipServer != string.Empty;
	}
	
	public bool ClientIsConnected()
	{
		return isConnected;
	}
	
	public void deconnexion()
	{
		Debug.Log("deconnexion client!");
		RefStateGame.Instance.getRefStateGame().setNbDornezaPad(0);
		isConnected = false;
		m_ipServer = string.Empty;
		m_client.Close();
		m_client = null;
		clientThreadTCP.Abort();
	}
	
	public string getIpServer()
	{
		return m_ipServer;
	}
	
	public bool setIpServer(string ipserver)
	{
		// The address is stored before connecting and cleared again if the connection or its
		// greeting fails, so hasIpServer is true only after success.
		m_ipServer = ipserver;
		isConnected = false;
		
		if(m_client == null)
		{
			m_client = new TcpClient();
			m_client.NoDelay = true;
		}
		
		if(connexionToTCPServer(ipserver))
		{
			isConnected = true;
			DataPlayer.Instance.setTrueDornezaPadUsed();
			
			clientThreadTCP = new Thread(new ThreadStart(ReceiveDataFromServerTCP));
			clientThreadTCP.IsBackground = true;
			clientThreadTCP.Start();
			return true;
		}
		
		m_ipServer = string.Empty;
		m_client.Close();
		m_client = null;
		return false;
	}
	
	public void sendDataToServerUDP(string msg)
	{
		// The local IP is appended after an extra underscore; a new socket is opened per call, and
		// IPAddress.Parse throws if no server address is set.
		msg = msg + "_" + Network.player.ipAddress;
		
		Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
		IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(m_ipServer), portToSendDataServer);
		byte[] data = Encoding.ASCII.GetBytes(msg);
		socket.SendTo(data, endPoint);
		socket.Close();
	}
	
	public bool sendDataToServer(string msg)
	{
		// Returns false without sending when no server is known or no TCP client exists.
		if(m_ipServer != string.Empty && m_client != null)
		{
			m_client.NoDelay = true;
			m_client.Client.NoDelay = true;
			NetworkStream stream = m_client.GetStream();
			m_client.NoDelay = true;
			m_client.Client.NoDelay = true;
			
			byte[] data = Encoding.ASCII.GetBytes(msg);
			stream.Write(data, 0, data.Length);
			stream.Flush();
			return true;
		}
		return false;
	}
	
	public bool connexionToTCPServer(string ip)
	{
		try
		{
			IAsyncResult result = m_client.BeginConnect(IPAddress.Parse(ip), portEchangeTCP, null, null);
			// Waits up to 4000 ms; on timeout the exception below is caught and the method returns
			// false.
			bool success = result.AsyncWaitHandle.WaitOne(4000, true);
			
			if(success)
			{
				m_client.NoDelay = true;
				NetworkStream stream = m_client.GetStream();
				byte[] buffer = new byte[128];
				// The first reply must contain IdentificationServer.ConnexionOK before the link
				// counts as connected; that reply is also passed to the handler.
				int length = stream.Read(buffer, 0, 128);
				string answer = Encoding.ASCII.GetString(buffer, 0, length);
				
				if(answer.IndexOf(IdentificationServer.ConnexionOK, StringComparison.OrdinalIgnoreCase) != -1)
				{
					if(m_interfaceUseMsg != null)
						m_interfaceUseMsg.UseMessageNetwork(answer, _isJ1);
					return true;
				}
				return false;
			}
			
			throw new ApplicationException("Failed to connect server.");
		}
		catch(Exception e)
		{
			Debug.Log(e.Message);
			return false;
		}
	}
	
	private void launchBroadcastToGetIpServer()
	{
		// Binds local port 56001 and sends the device IP as ASCII to the broadcast address on that
		// same port.
		UdpClient udpClient = new UdpClient(portBroadcastToGetIPServer);
		IPEndPoint endPoint = new IPEndPoint(ipBroadcast, portBroadcastToGetIPServer);
		udpClient.EnableBroadcast = true;
		udpClient.Connect(endPoint);
		
		byte[] data = Encoding.ASCII.GetBytes(Network.player.ipAddress);
		udpClient.Send(data, data.Length);
		udpClient.Close();
	}
	
	private void OnApplicationQuit()
	{
		// Stops the UDP listener and closes its socket; the TCP thread is a background thread.
		StopClient();
		Debug.Log("Client exit!");
	}
}
