/*
 * Draws a 200×100 button centred on screen. A click statically batches this object's child
 * hierarchy through StaticBatchingUtility.Combine.
 */
using UnityEngine;

public class TestBatching : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void GenerateStatic()
	{
		StaticBatchingUtility.Combine(base.gameObject);
	}

	private void OnGUI()
	{
		if (GUI.Button(new Rect((float)(Screen.width / 2 - 100), (float)(Screen.height / 2 - 50), 200f, 100f), "Batching"))
		{
			this.GenerateStatic();
		}
	}
}
