/*
 * Attaches an OnGUI hook that draws nothing.
 */
using UnityEngine;

public class ResearchGUI : MonoBehaviour
{
    void OnGUI()
    {
    }
}
