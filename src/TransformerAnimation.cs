/*
 * A click on this object's collider starts a queued copy of "Transformer Animation" immediately,
 * because of QueueMode.PlayNow.
 */
using UnityEngine;

public class TransformerAnimation : MonoBehaviour
{
	public Animation animControll;

	private void OnMouseDown()
	{
		this.animControll.PlayQueued("Transformer Animation", QueueMode.PlayNow);
	}
}
