using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

using ZENLELIO.MTB.Api;

#pragma warning disable 1591
namespace MTBTest
{
	/// <summary>
	///   Control that implements a beam combiner-specific subset of the MTB API.
	/// </summary>
	public partial class BeamCombinerControl : BaseControl
	{
		public BeamCombinerControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public BeamCombinerControl(MTBTestForm parent)
			: base(parent)
		{
			InitializeComponent();

			m_BeamCombiner = null;
		}

		public override void SetMTBComponent(IMTBComponent beamCombiner, Image captionImage)
		{
			base.SetMTBComponent(beamCombiner, captionImage);

			// Throws InvalidCastException if the component is not a beam combiner.
			m_BeamCombiner = (IMTBBeamCombiner)beamCombiner;

			StringBuilder caption = new StringBuilder(m_BeamCombiner.Name);
			if (m_BeamCombiner.ID.Contains("MTBFLLEDCombiner"))
			{
				caption.Append(" (");
				// Every occurrence of the prefix is removed, so an ID of "MTBFLLEDCombiner1" gives
				// the caption "<name> (1)".
				caption.Append(m_BeamCombiner.ID.Replace("MTBFLLEDCombiner", ""));
				caption.Append(")");
			}

			this.Text = caption.ToString();
			this.textBoxWavelength.Text = m_BeamCombiner.Wavelength.ToString();
		}

		IMTBBeamCombiner m_BeamCombiner = null;

	} // class BeamCombinerControl
} // namespace MTBTest
#pragma warning restore 1591
