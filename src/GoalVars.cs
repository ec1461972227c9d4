using UnityEngine;

/// <summary>
/// Marks a goal; ThrowableObject.CauseGoal fetches it from the goal it reaches.
/// </summary>
[System.Serializable]
public class GoalVars : MonoBehaviour
{
}
