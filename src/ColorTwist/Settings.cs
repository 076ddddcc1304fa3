using System.Collections.Generic;
using UnityEngine;

namespace ColorTwist {
	public enum BaseColor {
		Blank = 0,
		/// <summary>
		/// The runner's colour until the first colour cube gives it one, so it shares Blank's value.
		/// </summary>
		White = Blank,
		Red,
		Yellow,
		Green,
		Blue
	}

	/// <summary>
	/// The plane the track lies on, named after its normal's axis.
	/// </summary>
	public enum PlaneType {
		X,
		Y,
		Z
	}

	public static class Settings {
		public const string PlatformTag = "Platform";
		public const string TurnPointTag = "TurnPoint";
		public const string GemTag = "Gem";

		public static readonly Dictionary<BaseColor, Color> ColorTable = new Dictionary<BaseColor, Color> {
			{BaseColor.Blank,  Color.white},
			{BaseColor.Red,    new Color(0.93f, 0.26f, 0.31f)},
			{BaseColor.Yellow, new Color(1f, 0.84f, 0.2f)},
			{BaseColor.Green,  new Color(0.3f, 0.85f, 0.45f)},
			{BaseColor.Blue,   new Color(0.2f, 0.55f, 1f)}
		};
	}
}
