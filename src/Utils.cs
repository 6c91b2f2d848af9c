/*
 * Both methods return whole seconds, truncated to int, from a fixed UTC instant to now; they
 * differ only in that starting instant.
 */
using UnityEngine;
using System;

public class Utils {

	public static int GetUnixTime() {

		DateTime dt_2000 = new DateTime( 1970, 1, 1, 8, 0, 0, DateTimeKind.Utc );
		int unixTime = (int)( DateTime.UtcNow - dt_2000 ).TotalSeconds;
		return unixTime;

	}

	public static int GetUnixTime_JP() {
		
		DateTime dt_2000 = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc );
		int unixTime = (int)( DateTime.UtcNow - dt_2000 ).TotalSeconds;
		return unixTime;
		
	}
}
