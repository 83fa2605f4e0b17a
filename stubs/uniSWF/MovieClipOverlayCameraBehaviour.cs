// Stands in for the uniSWF movie-clip library: the UI camera's component that owns the stage and plays it each frame.
using pumpkin.display;
using UnityEngine;

public class MovieClipOverlayCameraBehaviour : MonoBehaviour
{
    public Stage stage = new Stage();

    void Update()
    {
        stage.AdvanceFrame();
    }
}
