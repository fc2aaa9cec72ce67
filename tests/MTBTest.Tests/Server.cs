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
	}
}
