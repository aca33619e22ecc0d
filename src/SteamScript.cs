/*
 * Logs the Steam user's display name at start, if the Steam API initialized.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Steamworks;

public class SteamScript : MonoBehaviour
{
    void Start()
    {
		if (SteamManager.Initialized)
        {
			string name = SteamFriends.GetPersonaName();
			Debug.Log(name);
        }
    }
}
