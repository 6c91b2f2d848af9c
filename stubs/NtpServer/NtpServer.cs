// Stand-in for the public NTP server that NTPChecker.host names: answers each 48-byte UDP request with the current UTC time.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class NtpServer
{
	static readonly DateTime ntpEpoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	UdpClient udpClient;
	Thread thread;

	/// <summary>Binds address:port and answers on a background thread until Stop.</summary>
	public static NtpServer Start(string address = "127.0.0.1", int port = 123)
	{
		NtpServer server = new NtpServer();
		server.udpClient = new UdpClient(new IPEndPoint(IPAddress.Parse(address), port));
		server.thread = new Thread(server.Run);
		server.thread.IsBackground = true;
		server.thread.Start();
		return server;
	}

	public void Stop()
	{
		udpClient.Close();
		thread.Join();
	}

	void Run()
	{
		IPEndPoint client = new IPEndPoint(IPAddress.Any, 0);
		while(true) {
			byte[] request;
			try {
				request = udpClient.Receive(ref client);
			} catch(SocketException) {
				return;
			} catch(ObjectDisposedException) {
				return;
			}
			if(request.Length != 48) continue;

			DateTime now = DateTime.UtcNow;
			byte[] reply = new byte[48];
			reply[0] = (byte)((request[0] & 0x38) | 4);	// LI 0, the client's version, mode 4 (server)
			reply[1] = 1;	// stratum 1 (0 would mean kiss-o'-death)
			Array.Copy(request, 40, reply, 24, 8);	// originate = the request's transmit
			WriteTimestamp(reply, 32, now);	// receive
			WriteTimestamp(reply, 40, now);	// transmit
			udpClient.Send(reply, reply.Length, client);
		}
	}

	// Big-endian seconds since 1900-01-01 UTC, then the 32-bit fraction.
	static void WriteTimestamp(byte[] buffer, int offset, DateTime utc)
	{
		long ticks = (utc - ntpEpoch).Ticks;
		uint seconds = (uint)(ticks / TimeSpan.TicksPerSecond);
		uint fraction = (uint)(((ulong)(ticks % TimeSpan.TicksPerSecond) << 32) / TimeSpan.TicksPerSecond);
		for(int i = 0; i < 4; i++) {
			buffer[offset + i] = (byte)(seconds >> (24 - 8 * i));
			buffer[offset + 4 + i] = (byte)(fraction >> (24 - 8 * i));
		}
	}
}
