// Stands in for the highlighting system's camera effect: a component that draws nothing.
using UnityEngine;

public class HighlightingEffect : MonoBehaviour
{
}
