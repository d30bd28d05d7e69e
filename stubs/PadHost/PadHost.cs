// Stand-in for the PC edition of the game as its pad (the phone) sees it: the PC edition's
// MasterServer and IdentificationServer, reduced to their wire protocol. It accepts the pad on
// TCP 56000 and answers "ConnexionOK", then sends what the PC edition sends on a join
// (MasterServer.addClientToServer): "_nJoueur<n>" to every pad, "_Unlocked00" (no level bought)
// to the new one, then "sceneMenu" to every pad as the PC loads its menu. It prints what the pad
// sends over TCP and over UDP 57002, and sends each line typed into it to the pads; after
// "DecoAllDornezaPad" it closes each pad's connection, as MasterServer.disconnectAll does.
// With --discovery it also answers the pad's discovery datagram on UDP 56001, bound to any
// address as MasterServer binds it, with "ipServer_<its address>" (to the pad's UDP 46001).
// It never binds 46001, and binds 56001 only with --discovery: on one machine the phone binds both.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class PadHost
{
	const int PortTcp = 56000, PortDiscovery = 56001, PortPad = 46001, PortFromPad = 57002;
	static readonly List<TcpClient> pads = new List<TcpClient>();
	static readonly object output = new object();

	public static int Main(string[] args)
	{
		IPAddress address = IPAddress.Loopback;
		bool discovery = false;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--address" && i + 1 < args.Length) address = IPAddress.Parse(args[++i]);
			else if (args[i] == "--discovery") discovery = true;
			else { Console.Error.WriteLine("usage: PadHost.exe [--address IP] [--discovery]"); return 2; }
		}

		var listener = new TcpListener(address, PortTcp);
		listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
		listener.Start();
		var fromPad = new UdpClient(new IPEndPoint(address, PortFromPad));
		Background(() => Accept(listener));
		Background(() => Receive(fromPad, "udp", null));
		if (discovery)
		{
			var requests = new UdpClient(new IPEndPoint(IPAddress.Any, PortDiscovery));
			Background(() => Receive(requests, "discovery", msg => Answer(msg, address)));
		}
		Print("[padhost] listening on " + address + ": tcp " + PortTcp + ", udp " + PortFromPad + (discovery ? ", discovery udp " + PortDiscovery : ""));

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Length == 0) continue;
			int sent = Send(null, line);
			Print(sent > 0 ? "[padhost] sent " + line : "[padhost] no pad connected, not sent: " + line);
			if (line == "DecoAllDornezaPad")
				lock (pads) { foreach (TcpClient pad in pads) pad.Close(); pads.Clear(); }
		}
		listener.Stop();
		lock (pads) foreach (TcpClient pad in pads) pad.Close();
		return 0;
	}

	static void Print(string line)
	{
		lock (output) { Console.WriteLine(line); Console.Out.Flush(); }
	}

	/// <summary>Writes the line to the one pad, or to each pad when null; a pad that cannot be written to is dropped. Returns how many got it.</summary>
	static int Send(TcpClient one, string line)
	{
		byte[] data = Encoding.ASCII.GetBytes(line);
		int sent = 0;
		lock (pads)
			foreach (TcpClient pad in one != null ? new[] { one } : pads.ToArray())
			{
				try { pad.GetStream().Write(data, 0, data.Length); sent++; }
				catch (Exception e) { Print("[padhost] send failed: " + e.Message); pads.Remove(pad); }
			}
		return sent;
	}

	static void Background(ThreadStart run)
	{
		new Thread(run) { IsBackground = true }.Start();
	}

	static void Accept(TcpListener listener)
	{
		try
		{
			while (true)
			{
				TcpClient pad = listener.AcceptTcpClient();
				pad.NoDelay = true;
				Send(pad, "ConnexionOK");
				int n;
				lock (pads) { pads.Add(pad); n = pads.Count; }
				Print("[padhost] pad connected from " + pad.Client.RemoteEndPoint);
				Background(() => ReadPad(pad));
				Send(null, "_nJoueur" + n);
				Send(pad, "_Unlocked00");
				Thread.Sleep(20); // the PC loads its menu, and sends the scene's name, on its next frame
				Send(null, "sceneMenu");
				Print("[padhost] sent _nJoueur" + n + ", _Unlocked00, sceneMenu");
			}
		}
		catch (Exception) { }
	}

	static void ReadPad(TcpClient pad)
	{
		var buffer = new byte[128];
		try
		{
			int n;
			while ((n = pad.GetStream().Read(buffer, 0, buffer.Length)) > 0)
				Print("[tcp] " + Encoding.ASCII.GetString(buffer, 0, n));
		}
		catch (Exception) { }
		lock (pads) pads.Remove(pad);
		Print("[padhost] pad disconnected");
	}

	static void Receive(UdpClient socket, string kind, Action<string> then)
	{
		var from = new IPEndPoint(IPAddress.Any, 0);
		while (true)
		{
			try
			{
				string msg = Encoding.ASCII.GetString(socket.Receive(ref from));
				Print("[" + kind + "] " + msg);
				if (then != null) then(msg);
			}
			catch (SocketException e) { Print("[padhost] " + kind + ": " + e.Message); }
		}
	}

	/// <summary>As IdentificationServer: the request holds the pad's address; the answer goes to its port 46001.</summary>
	static void Answer(string padAddress, IPAddress address)
	{
		IPAddress pad;
		if (!IPAddress.TryParse(padAddress, out pad)) { Print("[padhost] discovery request without an address: " + padAddress); return; }
		byte[] data = Encoding.ASCII.GetBytes("ipServer_" + address);
		using (var socket = new UdpClient(new IPEndPoint(address, 0))) socket.Send(data, data.Length, new IPEndPoint(pad, PortPad));
		Print("[padhost] answered ipServer_" + address + " to " + pad + ":" + PortPad);
	}
}
