// Stand-in for Google Analytics' GoogleAnalyticsV4 component (not Google's code): holds the tracking codes.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public string androidTrackingCode;
	public string IOSTrackingCode;
}
