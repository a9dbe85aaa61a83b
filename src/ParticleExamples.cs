/*
 * Serializable data for one particle showcase entry: its text, a weapon flag, the prefab and its
 * placement.
 */
using System;
using UnityEngine;

[Serializable]
public class ParticleExamples
{
    public string title;
    [TextArea]
    public string description;
    public bool isWeaponEffect;
    public GameObject particleSystemGO;
    public Vector3 particlePosition;
    public Vector3 particleRotation;
}
