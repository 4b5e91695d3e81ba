/*
 * Adds no members; it inherits every Upgrade method unchanged.
 */
using UnityEngine;

[System.Serializable]
public class Upgrade_PowerUps : Upgrade
{
}
