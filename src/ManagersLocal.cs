/*
 * Serializable class with no members.
 */
using Sirenix.OdinInspector;
using System;
using UnityEngine;

[Serializable]
public class ManagersLocal
{

}
