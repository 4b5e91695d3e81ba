/*
 * Serializable placement enums: X and Y give horizontal and vertical slots with 0 as none, while
 * the coin, gem and power-up variants use 0 for random.
 */
using UnityEngine;

[System.Serializable]
public enum X { none = 0, left = 1, center = 2, right = 3 };
[System.Serializable]
public enum Y { none = 0, top = 1, center = 2, bottom = 3 };
[System.Serializable]
public enum coinY { random = 0, top = 1, center = 2, bottom = 3 };
[System.Serializable]
public enum gemY { random = 0, top = 1, center = 2, bottom = 3 };
[System.Serializable]
public enum pupY { random = 0, top = 1, center = 2, bottom = 3 };
