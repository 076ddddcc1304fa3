// Stand-in for DOTween's easing (DG.Tweening.Plugins is a namespace the scripts import; not DOTween's code): the standard Robert Penner curves.
using System;

namespace DG.Tweening.Plugins
{
	internal static class EaseCurves
	{
		public const float k_DefaultOvershoot = 1.70158f;

		/// <summary>Eased progress for i_Progress (0..1) of a tween lasting i_Duration seconds.</summary>
		public static float Evaluate(Ease i_Ease, float i_Progress, float i_Duration, float i_Overshoot, float i_Period)
		{
			if (i_Ease == Ease.Linear)
			{
				return i_Progress;
			}

			int index = (int)(i_Ease == Ease.Unset ? Ease.OutQuad : i_Ease) - (int)Ease.InSine;
			int family = index / 3;
			double x = i_Progress;
			double period = i_Period > 0f ? i_Period / i_Duration : 0.3;
			Func<double, double> easeIn = v => easeInFamily(family, v, i_Overshoot, period);
			switch (index % 3)
			{
				case 0:
					return (float)easeIn(x);
				case 1:
					return (float)(1 - easeIn(1 - x));
				default:
					return (float)(x < 0.5 ? easeIn(2 * x) / 2 : 1 - easeIn(2 - 2 * x) / 2);
			}
		}

		/// <summary>The In curve of a family (Sine, Quad, Cubic, Quart, Quint, Expo, Circ, Elastic, Back, Bounce); Out and InOut mirror it.</summary>
		private static double easeInFamily(int i_Family, double x, double i_Overshoot, double i_Period)
		{
			switch (i_Family)
			{
				case 0:
					return 1 - Math.Cos(x * Math.PI / 2);
				case 1:
				case 2:
				case 3:
				case 4:
					return Math.Pow(x, i_Family + 1);
				case 5:
					return x == 0 ? 0 : Math.Pow(2, 10 * (x - 1));
				case 6:
					return 1 - Math.Sqrt(1 - x * x);
				case 7:
					if (x == 0 || x == 1)
					{
						return x;
					}
					double amplitude = Math.Max(1, i_Overshoot);
					double shift = i_Overshoot < 1 ? i_Period / 4 : i_Period / (2 * Math.PI) * Math.Asin(1 / amplitude);
					return -amplitude * Math.Pow(2, 10 * (x - 1)) * Math.Sin((x - 1 - shift) * 2 * Math.PI / i_Period);
				case 8:
					return x * x * ((i_Overshoot + 1) * x - i_Overshoot);
				default:
					return 1 - bounceOut(1 - x);
			}
		}

		private static double bounceOut(double x)
		{
			if (x < 1 / 2.75)
			{
				return 7.5625 * x * x;
			}
			if (x < 2 / 2.75)
			{
				x -= 1.5 / 2.75;
				return 7.5625 * x * x + 0.75;
			}
			if (x < 2.5 / 2.75)
			{
				x -= 2.25 / 2.75;
				return 7.5625 * x * x + 0.9375;
			}
			x -= 2.625 / 2.75;
			return 7.5625 * x * x + 0.984375;
		}
	}
}
