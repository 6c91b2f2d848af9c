// Stand-in for the point (diamond) server client: balances are kept in memory per app UUID and every answer comes
// from them. No network is used.
using System.Collections.Generic;

public class PointServerUtils
{
	public enum PointUpResult
	{
		Succeeded, Failed
	}

	static readonly PointServerUtils instance = new PointServerUtils();
	readonly Dictionary<string, int> points = new Dictionary<string, int>();

	public static PointServerUtils GetInstance()
	{
		return instance;
	}

	public int GetPointByServer(string appUUID)
	{
		int point;
		return points.TryGetValue(appUUID, out point) ? point : 0;
	}

	public PointUpResult ServerPointUp(int upPoint, string appUUID, string extra)
	{
		if (upPoint <= 0) return PointUpResult.Failed;
		points[appUUID] = GetPointByServer(appUUID) + upPoint;
		return PointUpResult.Succeeded;
	}

	/// <summary>Refused when the balance is short; tags[0] names the item, tags[1] makes the request unique.</summary>
	public bool ServerPointUse(string appUUID, int usePoint, string[] tags)
	{
		int point = GetPointByServer(appUUID);
		if (usePoint < 0 || point < usePoint) return false;
		points[appUUID] = point - usePoint;
		return true;
	}
}
