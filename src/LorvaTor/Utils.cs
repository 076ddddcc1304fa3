using System.IO;
using System.Xml;
using UnityEngine;

namespace LorvaTor
{
	public static class Utils
	{
		private const string k_AndroidNamespace = "http://schemas.android.com/apk/res/android";

		private static string s_ManifestPath => Path.Combine(Application.dataPath, "Plugins", "Android", "AndroidManifest.xml");

		/// <summary>
		/// Opens the app's store page: the App Store on iOS, Google Play elsewhere.
		/// </summary>
		public static void OpenUrlStore(string i_AndroidId, string i_iOSId)
		{
#if UNITY_IOS
			Application.OpenURL("itms-apps://itunes.apple.com/app/id" + i_iOSId);
#else
			Application.OpenURL("market://details?id=" + i_AndroidId);
#endif
		}

		/// <summary>
		/// i_Node picks the manifest element by an attribute test, e.g. "android:name='applovin.sdk.key'";
		/// gives its i_Attribute, or null when no element matches.
		/// </summary>
		public static string FetchAndroidManifestData(string i_Node, string i_Attribute)
		{
			XmlDocument manifest = loadManifest();
			return findElement(manifest, i_Node)?.GetAttribute(i_Attribute);
		}

		public static void SaveAndroidManifestData(string i_Value, string i_Node, string i_Attribute)
		{
			XmlDocument manifest = loadManifest();
			findElement(manifest, i_Node).SetAttribute(i_Attribute, i_Value);
			manifest.Save(s_ManifestPath);
		}

		public static void UpdateAndroidManifestPackageName(string i_PackageName)
		{
			XmlDocument manifest = loadManifest();
			manifest.DocumentElement.SetAttribute("package", i_PackageName);
			manifest.Save(s_ManifestPath);
		}

		private static XmlDocument loadManifest()
		{
			XmlDocument manifest = new XmlDocument { PreserveWhitespace = true };
			manifest.Load(s_ManifestPath);
			return manifest;
		}

		private static XmlElement findElement(XmlDocument i_Manifest, string i_Node)
		{
			XmlNamespaceManager namespaces = new XmlNamespaceManager(i_Manifest.NameTable);
			namespaces.AddNamespace("android", k_AndroidNamespace);
			return (XmlElement)i_Manifest.SelectSingleNode("//*[@" + i_Node + "]", namespaces);
		}
	}
}
