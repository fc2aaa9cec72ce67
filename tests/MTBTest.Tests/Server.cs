using System;
using ZENLELIO.MTB.Api;

namespace MTBTest.Tests
{
	/// <summary>
	/// A second client of the stand-in, to read and change what the programs under test see.
	/// </summary>
	static class Server
	{
		static IMTBRoot s_Root;

		public static IMTBRoot Root
		{
			get
			{
				if (s_Root == null)
				{
					MTBConnection connection = new MTBConnection();
					string id;
					connection.Login("en", out id);
					s_Root = connection.GetRoot(id);
				}
				return s_Root;
			}
		}

		public static IMTBChanger Changer(string id)
		{
			return (IMTBChanger)Root.GetComponent(id);
		}

		/// <summary>
		/// Runs the action while yet another client holds the component's lock; that client's
		/// logout ends the lock.
		/// </summary>
		public static void LockedByAnother(string componentID, Action whileLocked)
		{
			MTBConnection other = new MTBConnection();
			string id;
			other.Login("en", out id);
			((IMTBBase)other.GetRoot(id).GetComponent(componentID)).Lock(id);
			try
			{
				whileLocked();
			}
			finally
			{
				other.Logout(id);
			}
		}
	}
}
