// Stands in for the uniSWF movie-clip library: a component that owns a stage and plays it each frame.
using pumpkin.display;
using UnityEngine;

public class InteractiveMovieClipBehaviour : MonoBehaviour
{
    public Stage stage = new Stage();

    void Update()
    {
        stage.AdvanceFrame();
    }
}
