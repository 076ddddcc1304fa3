// Stand-in for the Facebook SDK's Facebook.Unity.Settings.FacebookSettings (not Facebook's code): the app label and id lists, one default entry each.
using System.Collections.Generic;

namespace Facebook.Unity.Settings
{
	public static class FacebookSettings
	{
		public static List<string> AppLabels { get; } = new List<string> { "App Name" };

		public static List<string> AppIds { get; } = new List<string> { "0" };
	}
}
