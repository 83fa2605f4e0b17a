/*
 * Draws a line and a second arrow line from this object to the target, then scrolls the arrow's
 * texture every frame so its pattern appears to flow along the line.
 */
using UnityEngine;

public class selectLine : MonoBehaviour
{
    public GameObject target;
    LineRenderer lr;
    LineRenderer arrowLn;
    public GameObject arrow;

    float speed = 1;

    public void Start()
    {
        if (target)
        {
            lr = GetComponent<LineRenderer>();
            lr.enabled = true;
            lr.SetPosition(0, transform.position);
            lr.SetPosition(1, target.transform.position);

            arrowLn = arrow.GetComponent<LineRenderer>();
            arrowLn.SetPosition(0, transform.position);
            arrowLn.SetPosition(1, target.transform.position);
            // Tiling by distance gives one texture repeat per world unit, so a 4-unit gap shows
            // four copies.
            arrowLn.material.mainTextureScale = new Vector2(Vector3.Distance(transform.position, target.transform.position), 1);
            arrowLn.enabled = true;

        }
        
    }

    void Update()
    {
        if (target)
        {
            // Scaling by deltaTime keeps the scroll rate independent of frame rate.
            arrowLn.material.mainTextureOffset += Vector2.left * speed * Time.deltaTime;
        }
    }


}
