/*
 * Holds project-wide settings in a single Odin GlobalConfig asset under the Resources folder, with
 * each inspector tab backed by one serializable editor object. Several of these objects do more
 * than store values: they copy settings into Facebook settings or the Android manifest, open store
 * or SDK links, or read values from components found in the open scene. Inspector edits reach
 * these helpers through Odin OnValueChanged and InlineButton attributes, which name the methods to
 * call.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity.Settings;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.Advertisements;
using LorvaTor;

[CreateAssetMenu(fileName = "GameSettings")]
[GlobalConfig("Assets/Project Specific Folders/Resources", UseAsset=true)]
public class GameSettings : GlobalConfig<GameSettings>
{
	[HideLabel]
	[HideReferenceObjectPicker]
	[TabGroup("General")]
	[ShowInInspector]
	[OdinSerialize]
	public SceneSelectionEditor SceneSelection = new SceneSelectionEditor();

	[HideLabel]
	[HideReferenceObjectPicker]
	[TabGroup("General")]
	[ShowInInspector]
	[OdinSerialize]
	public GeneralEditor General = new GeneralEditor();

	[HideLabel]
	[HideReferenceObjectPicker]
	[TabGroup("Screenshots")]
	[ShowInInspector]
	[OdinSerialize]
	public ScreenshotsEditor Screenshots = new ScreenshotsEditor();
	
	[HideLabel]
	[HideReferenceObjectPicker]
	[TabGroup("Ads Mediation")]
	[ShowInInspector]
	[OdinSerialize]
	public AdsMediationEditor AdsMediation = new AdsMediationEditor();
	
	[HideLabel]
	[HideReferenceObjectPicker]
	[TabGroup("Remote Settings")]
	[ShowInInspector]
	[OdinSerialize]
	public RemoteSettingsEditor RemoteSettings = new RemoteSettingsEditor();
	
	[HideLabel]
	[HideReferenceObjectPicker]
	[TabGroup("Analytics")]
	[ShowInInspector]
	[OdinSerialize]
	public AnalyticsEditor Analytics = new AnalyticsEditor();
	
	[HideLabel]
	[HideReferenceObjectPicker]
	[TabGroup("About")]
	[ShowInInspector]
	[OdinSerialize]
	public AboutEditor About = new AboutEditor();
}

[Serializable]
public class SceneSelectionEditor
{	
	[SerializeField]
	[OnValueChanged("saveAdditiveSceneName")]
	[Title("Scene Selector")]
	public UnityEngine.Object AdditiveSceneObj;

	[HideInInspector]
	[SerializeField, OdinSerialize]
	public string AdditiveScene;

	private void saveAdditiveSceneName()
	{
		// A cleared field keeps the last saved name, so AdditiveScene only changes when a new
		// object is assigned.
		if(AdditiveSceneObj != null)
		{
			// Stores only the object's name; AdditiveScene is what gets kept, since
			// AdditiveSceneObj is only a picker.
			AdditiveScene = AdditiveSceneObj.name;			
		}	
	}
}

[Serializable]
public class ScreenshotsEditor
{
	public ScreenshotsEditor()
	{}
}

[Serializable]
public class GeneralEditor
{
	// ##################### Fields ########################

	[Title("General")]		
	public bool IsDebugEnabled;

	[OnValueChanged("Save")]
	public Sprite Icon;

	[OnValueChanged("Save")]
	public Sprite SplashImage;

	[OnValueChanged("Save")]
	[InlineButton("UpdatePackageInManifest","Update Manifest")]
	public string BundleIdentifier;

	[OnValueChanged("Save")]
	public string GameName;

	[OnValueChanged("Save")]
	public string BuildVersion;

	[OnValueChanged("Save")]
	public int BuildNumber;
	
	/// <summary>
	/// Changing this also copies GameName into the first Facebook app label.
	/// </summary>
	[OnValueChanged("SetFacebookAppId")]
	public string FacebookAppId;

	[OnValueChanged("Save")]
	public bool IsUseGradleBuild = true;

	[InfoBox("Make sure to select a key store", "SignAPK")]
	[OnValueChanged("SetSignAPK")]
	public bool SignAPK;
	
	/// <summary>
	/// Set by SetFacebookAppId after each write to the Facebook settings.
	/// </summary>
	[HideInInspector]
	public bool IsFacebookAppIdSave;

	// ##################### Setter's ######################
	public void SetSignAPK()
	{
	}

	// ##################### Functions ######################
	public void UpdatePackageInManifest()
	{
		// Utils writes BundleIdentifier into the Android manifest as the package name.
		Utils.UpdateAndroidManifestPackageName(BundleIdentifier);
	}
	
	private void SetFacebookAppId()
	{
		// Only existing first entries are overwritten; an empty list is left empty.
		if(FacebookSettings.AppLabels.Count > 0)
		{
		
			FacebookSettings.AppLabels[0] = this.GameName;
		}
		
		
		// An empty FacebookAppId is not written, so the previous id stays in place.
		if(FacebookSettings.AppIds.Count > 0 && this.FacebookAppId != string.Empty)
		{
			FacebookSettings.AppIds[0] = this.FacebookAppId;
		}
			
		// Set even when neither list had an entry to update.
		this.IsFacebookAppIdSave = true;			
		Save ();	
	}
	
	private void Save()
	{
	}
}

[Serializable]
public class AdsMediationEditor
{
	
	// ################### Fields #########################

	[PropertyOrder(1)]
	[LabelText("SDK Versions")]
	[ShowInInspector]
	[HideReferenceObjectPicker]
	[ListDrawerSettings(ShowIndexLabels=false)]
	public List<SDKVersion> SDKVersions;
		
	[PropertyOrder(1)]
	[LabelText("UnityId Android")]
	public string UnityIDAndroid;
	
	[PropertyOrder(1)]
	[LabelText("UnityId iOS")]
	public string UnityIDIOS;
	
	/// <summary>
	/// Starts at 1 for a new settings object.
	/// </summary>
	[Title("AdsMediation")]
	public int MaxContinueAmount = 1;
	
	/// <summary>
	/// Fetch and Set move this key to and from the Android manifest element whose name is
	/// applovin.sdk.key.
	/// </summary>
	[PropertyOrder(1)]
	[InlineButton("SetAppLovinSDKKeyOnManifest", "Set")]
	[InlineButton("FetchAppLovinSDKKeyFromManifest", "Fetch")]
	[LabelText("AppLovin SDK Key")]
	public string AppLovinSDKKey;

	[PropertyOrder(1)]
	public string HeyZapID = "YOUR_HEYZAP_ID";

	// ########################################################
	
	public void FetchAppLovinSDKKeyFromManifest()
	{
		// Reads the android:value of that manifest element into the field, replacing what was
		// typed.
		this.AppLovinSDKKey = Utils.FetchAndroidManifestData("android:name='applovin.sdk.key'", "android:value");
	}

	public void SetAppLovinSDKKeyOnManifest()
	{
		// Writes the field into that element's android:value.
		Utils.SaveAndroidManifestData (this.AppLovinSDKKey, "android:name='applovin.sdk.key'", "android:value");
	}
}

[Serializable]
public class RemoteSettingsEditor
{
	[Title("RemoteSettings")]
	[PropertyOrder(2)]
	[InlineEditor(InlineEditorModes.GUIOnly, InlineEditorObjectFieldModes.Boxed)]
	[HideReferenceObjectPicker]
	[HideLabel]
	[ShowInInspector]
	public RemoteSettingsManager RemoteSettingsManager
	{
		// Searched in the open scene on each access, and null when the scene has none.
		get { return GameObject.FindObjectOfType<RemoteSettingsManager>();}
		set {RemoteSettingsManager _Manager = GameObject.FindObjectOfType<RemoteSettingsManager>(); _Manager = value;}
	}
}

[Serializable]
public class AnalyticsEditor
{
	// ################# Fields #############################
	[Title("Analytics")]
	[OnInspectorGUI("setGAv4Params", true)]
	[ShowInInspector]
	[PropertyOrder(3)]
	public string AndroidTrackerId
	{
		// Forwards to the GoogleAnalyticsV4 component in the scene, so the value lives there and
		// not in this asset; with none it reads empty.
		get { return (m_GAv4 != null) ? this.m_GAv4.androidTrackingCode : string.Empty;}
		// With no such component in the scene, the new value is discarded.
		set { GoogleAnalyticsV4 gaV4 = this.m_GAv4; if (gaV4 != null) gaV4.androidTrackingCode = value;}
	}
	
	[ShowInInspector]
	[PropertyOrder(3)]
	public string iOSTrackerId
	{
		get { return (this.m_GAv4 != null) ? this.m_GAv4.IOSTrackingCode : string.Empty;}
		// Same rule as the Android code: it is written only when a component is found.
		set { GoogleAnalyticsV4 gaV4 = this.m_GAv4; if (gaV4 != null) gaV4.IOSTrackingCode = value;}
	}
	
	/// <summary>
	/// Looked up again on every access, so it follows whatever scene is open.
	/// </summary>
	[HideInInspector]
	private GoogleAnalyticsV4 m_GAv4{ get{ return UnityEngine.GameObject.FindObjectOfType<GoogleAnalyticsV4>();}}

	// ################## Setter's #############################
	private void setGAv4Params()
	{
	}

	public void SelectionChanged()
	{
	}
}

[Serializable]
public class AboutEditor
{
	// ############### Fields ######################

	[Title("About Info")]
	public string WebsiteLink = "http://peltenix.com/";
	public Sprite WebsiteSprite;
	public string GooglePlayId = string.Empty;
	public string AppStoreId = string.Empty;
	/// <summary>
	/// Each entry pairs a name and sprite with one store id per platform.
	/// </summary>
	public List<PelteNixInfo> PelteNixList = new List<PelteNixInfo>();

	// ################# Setters #######################

	public void OpenAppStoreURL()
	{
		// Utils gets both store ids and picks between them.
		Utils.OpenUrlStore (this.GooglePlayId, this.AppStoreId);
	}
}

// ##################### Supporting Classes ########################

namespace LorvaTor
{
	[Serializable]
	public class PelteNixInfo
	{
		public string Name;
		public Sprite Sprite;
		public string AndroidStoreId;
		public string iOSStoreId;
	}
}

[InlineProperty]
[HideMonoScript]
[HideReferenceObjectPicker]
[Serializable]
public class SDKVersion
{
	/// <summary>
	/// The horizontal groups and property orders lay out Name, Version, the Open button and URL in
	/// one row.
	/// </summary>
	[HorizontalGroup(0f)]
	[PropertyOrder(1)]
	[LabelWidth(40)]
	public string Name;

	[HorizontalGroup(85f)]
	[HideLabel]
	[PropertyOrder(2)]
	public string Version;

	[PropertyOrder(4)]
	[HorizontalGroup(25f)]
	[HideLabel]
	public string URL;

	[PropertyOrder(3)]
	[HorizontalGroup(60)]
	[Button]
	public void Open()
	{
		// Opens whatever text URL holds, so an empty URL passes an empty string.
		Application.OpenURL(this.URL);
	}
}
