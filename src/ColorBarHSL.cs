/*
 * Makes the color bar pick the lightness of an HSL color: moving the bar writes its Percent into
 * the color's Lightness.
 */
using System.Drawing;

namespace Veltetec.oComponent
{
	internal class ColorBarHSL : ColorBar
	{
		private HSLColor selectedHSLColor=new HSLColor();

		public HSLColor SelectedHSLColor
		{
			get
			{
				selectedHSLColor.Lightness = Percent;
				return selectedHSLColor ;
			}
			set
			{
				if(selectedHSLColor == value)
					return;

				selectedHSLColor = value;
				// Lightness is set to .5 on value before Color2 is read, so the bar's end color is
				// the given hue at mid lightness.
				value.Lightness = .5;

				Color2 = Color.FromArgb(255, value.Color);

				Percent = (float)selectedHSLColor.Lightness;
				Refresh();
			}
		}

		protected override void SetPercent(PointF mousepoint)
		{
			base.SetPercent(mousepoint);
			selectedHSLColor.Lightness = Percent;
			Refresh();
		}
	
		protected override void SetPercent(float percent)
		{
			base.SetPercent(percent);
			selectedHSLColor.Lightness = percent/100f;
			SelectedHSLColor = selectedHSLColor;
		}
	}
}
