// Stand-ins for Play Games and the Android share sheet: they print what would be shown. Imported namespaces are empty.
using System;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public static class GooglePlayConnection
{
	public static GPConnectionState State = GPConnectionState.STATE_DISCONNECTED;
}

public class GooglePlayManager
{
	public static GooglePlayManager Instance = new ();

	public void ShowLeaderBoardsUI () => Console.WriteLine ("Leaderboards shown");
}

public static class AndroidSocialGate
{
	public static void StartShareIntent (string caption, string message, Texture2D texture, string package_pattern) => Console.WriteLine ("Share sheet: " + caption + " / " + message.Trim ());
}

namespace SA.Common.Pattern { }
namespace GooglePlayGames { }
namespace UnityFx.Social { }
