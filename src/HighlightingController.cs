/*
 * Tints every child renderer cyan when selected and restores each saved colour on deselect;
 * buildings and battle units share the same highlight.
 */
using UnityEngine;

public class HighlightingController : MonoBehaviour
{
    private Renderer[] renderers;
    private Color[] normalColors;

    public void SelectBuilding(bool select)
    {
        Highlight(select);
    }

    public void SelectBattleUnit(bool select)
    {
        Highlight(select);
    }

    void Highlight(bool select)
    {
        // A null renderer array means not highlighted, so a second select or deselect in a row
        // does nothing.
        if (select && renderers == null)
        {
            renderers = GetComponentsInChildren<Renderer>();
            normalColors = new Color[renderers.Length];
            for (int i = 0; i < renderers.Length; i++)
            {
                normalColors[i] = renderers[i].material.GetColor("_Color");
                renderers[i].material.SetColor("_Color", Color.cyan);
            }
        }
        else if (!select && renderers != null)
        {
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].material.SetColor("_Color", normalColors[i]);
            }
            renderers = null;
        }
    }
}
