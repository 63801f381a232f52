/*
 * Reports internet as available on any reachability other than NotReachable.
 */
using UnityEngine;

public static class Services
{
	public static bool Have_Mobile_Internet ()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
