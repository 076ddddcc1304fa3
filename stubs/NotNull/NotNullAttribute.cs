// Stand-in for the NotNull inspector check plug-in's attribute (not its code): marks fields the scene must fill; checks nothing here.
using System;

[AttributeUsage(AttributeTargets.Field)]
public class NotNullAttribute : Attribute
{
	public bool IgnorePrefab { get; set; }
}
