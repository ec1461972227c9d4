using UnityEngine;

/// <summary>
/// The number of a numbered hay bale; beamable hands it to LevelControler.BaleNumberCurrent.
/// </summary>
[System.Serializable]
public class HayBaleNumbers : MonoBehaviour
{
	public int HayBaleNumber;
}
