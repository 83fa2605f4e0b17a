using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using I2.Loc;

/// <summary>
/// Has no members; adding it to an object has no effect.
/// </summary>
public class QuestFlashController : MonoBehaviour {
}
