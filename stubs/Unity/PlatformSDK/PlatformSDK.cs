// Stands in for the platform SDK (BY.PlatformSDK): the platform's sign-in. Signing in gives a
// guest account at once: its user id (kept in PlayerPrefs, made once), a new session id and the
// platform id 0. Role reports are written to the log.
using System;
using UnityEngine;

namespace BY.PlatformSDK
{
	public static class PlatformSDK
	{
		static string mSession;

		/// <summary>Signs in; onLogin gets the user id, the session id and the platform id.</summary>
		public static void Login(Action<string, string, string> onLogin)
		{
			string uid = PlayerPrefs.GetString("sdk.uid", string.Empty);
			if (uid == string.Empty)
			{
				uid = "guest" + Guid.NewGuid().ToString("N").Substring(0, 8);
				PlayerPrefs.SetString("sdk.uid", uid);
			}
			mSession = Guid.NewGuid().ToString("N");
			onLogin(uid, mSession, "0");
		}

		public static void Logout()
		{
			mSession = null;
		}

		/// <summary>Whether the session of the last sign-in is still open.</summary>
		public static bool IsSessionValid()
		{
			return mSession != null;
		}

		/// <summary>Reports the role's name and level to the platform.</summary>
		public static void SubmitRoleData(string roleName, int level)
		{
			Debug.Log("PlatformSDK role " + roleName + " level " + level);
		}
	}
}
