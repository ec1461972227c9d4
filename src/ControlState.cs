using UnityEngine;
  /// <summary>
  /// The declaration order gives the values 0 to 6, so reordering changes their numbers.
  /// </summary>
  [System.Serializable]
  public enum ControlState
  {
    /// <summary>
    /// Control state where we're waiting for the first fouch to make movement.
    /// </summary>
    WaitingForFirstTouch,
    WaitingForSecondTouch,
    /// <summary>
    /// The finger is held still waiting to touch to drag along
    /// </summary>
    MovingCharacter,
    WaitingForMovement,
    ZoomingCamera,
    RotatingCamera,
    WaitingForNoFingers
  }
