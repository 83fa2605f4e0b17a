/*
 * Shows a cut-scene window on the overlay stage and hands over to runAwaySceneControl once the
 * player dismisses it. OpenWindow adds and plays the window, and its "open" frame hooks the
 * button. A click plays the closing animation and then calls goAway.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;

public class AwaySceneFlash : MonoBehaviour
{

    private MovieClipOverlayCameraBehaviour fg;
    public Stage stage;
    private MovieClip window;

    public runAwaySceneControl control;

    public AudioSource guiSound;	// звуки для интерфейса
    public AudioClip click, menu;

    void Start()
    {
        fg = GetComponent<MovieClipOverlayCameraBehaviour>();
        if (fg == null)
        {
            Debug.Log("Can`t find overlay behaviour ");
        }

        stage = fg.stage;

        window = new MovieClip("FlashGUI/animationSources/CutScene.swf:main");
        window.x = Screen.width / 2;
        window.y = Screen.height / 2;
        window.scaleX = Screen.height / 1536.0f;
        window.scaleY = window.scaleX;
        window.looping = false;
        window.gotoAndStop(1);
        window.addFrameScript("open", AddButton);
    }

    // открываем окно
    public void OpenWindow()
    {
        stage.addChild(window);
        window.play();
        guiSound.PlayOneShot(menu);
    }

    void AddButton(CEvent e)            // добавляем кнопку
    {
        window.getChildByName<MovieClip>("button1").addEventListener(MouseEvent.CLICK, buttonClick);
    }

    void buttonClick(CEvent e)          // обработка нажатия на кнопку
    {
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        guiSound.PlayOneShot(click);
        // From the click, the window starts closing after 0.5 s and goAway runs 2.5 s later, 3 s
        // in all.
        Invoke("closeWindow", 0.5f);
    }

    // закрываем окно
    void closeWindow()
    {
        window.playBackwards();
        Invoke("next", 2.5f);
    }

    void next()
    {
        stage.removeChild(window);
        control.goAway();
    }
}
