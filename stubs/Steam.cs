// Stand-in for Steam (Steamworks): no Steam client runs here. Steam counts as started only when a
// persona name is set in the environment as STEAM_PERSONA_NAME, and that name is the player's.
using System;

namespace Steamworks
{
	public static class SteamManager
	{
		public static bool Initialized
		{
			get { return !string.IsNullOrEmpty (Environment.GetEnvironmentVariable ("STEAM_PERSONA_NAME")); }
		}
	}

	public static class SteamFriends
	{
		public static string GetPersonaName ()
		{
			return Environment.GetEnvironmentVariable ("STEAM_PERSONA_NAME");
		}
	}
}
