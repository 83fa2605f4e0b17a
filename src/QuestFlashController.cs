/*
 * Declares an empty MonoBehaviour component with no fields or behaviour.
 */
using UnityEngine;
using I2.Loc;

public class QuestFlashController : MonoBehaviour {
}
