using UnityEngine;

using System;
using System.Net;
using System.Net.Sockets;

namespace net.talvira.cs.game.IndependentModules
{
	/** 時刻情報の取得 */
	public static class NTPChecker
	{
		/// <summary>
		/// Queried over UDP port 123; Receive throws a SocketException if no reply arrives within the
		/// receive timeout.
		/// </summary>
		public static string host = "ntp.nict.jp";
		
		// NTPで取得した1900年1月1日起点の秒数
		public static ulong GetUnixtimeRaw()
		{
			UdpClient udpClient;
			IPEndPoint any = new IPEndPoint( IPAddress.Any, 0 );
			udpClient = new UdpClient(any);
			udpClient.Client.ReceiveTimeout = 5000;
			var ntpData = new byte[48];
			// First byte sets the request header fields for a client query; remaining bytes stay
			// zero.
			ntpData[0] = 0xE3;
			ntpData[1] = 0;
			ntpData[2] = 6;
			ntpData[3] = 0xEC;
			udpClient.Send(ntpData, ntpData.GetLength(0), host, 123);
			var nowTime = udpClient.Receive(ref any);
			ulong nowUTCTime;
			{ // Import the seconds
				// Transmit timestamp seconds, big-endian at offset 40.
				ulong intPart  = (ulong)nowTime[40] << 24 | (ulong)nowTime[41] << 16 | (ulong)nowTime[42] << 8 | nowTime[43];
				nowUTCTime = intPart;
			}
			return nowUTCTime;
		}
		
		
		/// <summary>
		/// Returns the NTP time converted to a <see cref="DateTime">System.DateTime</see> structure using the provided UTC offset (or 9 hours if left out) 
		/// </summary>
		/// <param name="utcOffsetSec">UTC offset in seconds</param>
		/// <returns></returns>
		public static DateTime GetDateTime(ulong utcOffsetSec = 9*3600)
		{
			DateTime dateTime = new DateTime(1900, 1, 1);
			// Offset is unsigned, so zones west of UTC cannot be passed.
			dateTime = dateTime.AddSeconds(GetUnixtimeRaw() + utcOffsetSec);
			return dateTime;
		}

		#region holder for path2
		/// <summary>
		/// Positive result means the local clock is ahead of the server; network delay is included.
		/// </summary>
		public static float GetEnvTimeAndNTPTimeSpanSec()
		{
			var localOffsetSec = new DateTimeOffset( DateTime.Now ).Offset.TotalSeconds;
			var d = NTPChecker.GetDateTime((ulong)localOffsetSec);
			var sa = DateTime.Now-d;
			return (float)sa.TotalSeconds;
		}
		#endregion
	}
}
