using System;
using UnityEngine;

/// <summary>
/// Put on a track section's trigger: the other sections still seen from inside it.
/// </summary>
[Serializable]
public class SectionVision : MonoBehaviour
{
	public GameObject[] VisibleSections = new GameObject[0];
}
