/*
 * Loads the two LED bitmaps from the assembly's MTBTest.Icons resources through one
 * ResourceManager that is created lazily.
 */
using System.Drawing;
using System.Resources;

namespace MTBTest
{
	/// <summary>
	/// Strongly typed access to Icons.resx.
	/// </summary>
	internal class Icons
	{
		private static ResourceManager m_ResourceManager;

		internal static ResourceManager ResourceManager
		{
			get
			{
				// Created on first use and kept for all later calls.
				if (m_ResourceManager == null)
					m_ResourceManager = new ResourceManager("MTBTest.Icons", typeof(Icons).Assembly);
				return m_ResourceManager;
			}
		}

		internal static Bitmap LED_red
		{
			get { return (Bitmap)ResourceManager.GetObject("LED_red"); }
		}

		internal static Bitmap LED_green
		{
			get { return (Bitmap)ResourceManager.GetObject("LED_green"); }
		}
	}
}
