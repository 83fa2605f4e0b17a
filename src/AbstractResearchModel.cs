using UnityEngine;

/// <summary>
/// A MonoBehaviour with empty Unity callbacks, unrelated to the model hierarchy.
/// </summary>
public class AbstractResearchModel : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
