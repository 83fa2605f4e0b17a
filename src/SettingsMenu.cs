/*
 * Builds a settings button and a centred settings panel from SWF movie clips, with toggles for
 * sound effects and music and links to a forum, a social profile and support mail. Awake creates
 * both clips and wires the button's listeners; the panel opens from the button, the S key or
 * ShowSettingsMenu, and its own button listeners and open flag are set only once its animation
 * reaches the "end" frame. While the panel is open, Update blocks camera input and closes it on a
 * mouse release outside the menu rectangle. Sound state lives in the static EffectManager flags:
 * the toggles flip them and the button frames mirror them.
 */
using System;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;
using pumpkin.text;
using UnityEngine;

public class SettingsMenu : MonoBehaviour
{
    /// <summary>
    /// Set true by the "end" frame callback and false by CloseSettingsMenu; it gates outside-click
    /// closing and camera blocking in Update.
    /// </summary>
    private bool isMenuOpen;

    private MovieClip settingsMenu;

    /// <summary>
    /// Public, but Awake overwrites it with the CameraFly found on the main camera.
    /// </summary>
    public CameraFly CamFly;

    public MovieClip settingsBtn;

    public Stage stage;

    private void Awake()
    {
        // UI is laid out for a 1536-pixel-high screen, so a 768-pixel screen gives scale 0.5 and a
        // 1536-pixel screen gives 1.0.
        float scale = (float)Screen.height / 1536f;
        this.settingsBtn = new MovieClip(UISizeFixer.swfPath + "settings_btn");
        this.settingsBtn.x = 0f;
        this.settingsBtn.y = 0f;
        this.settingsBtn.scaleX = scale;
        this.settingsBtn.scaleY = scale;
        this.settingsBtn.looping = false;
        this.settingsBtn.gotoAndStop(1);
        this.settingsBtn.addEventListener(MouseEvent.CLICK, new EventDispatcher.EventCallback(this.SettingsBtnHandler));
        this.settingsBtn.addEventListener(MouseEvent.MOUSE_DOWN, new EventDispatcher.EventCallback(this.SelectSetBtn));
        this.settingsBtn.addEventListener(MouseEvent.MOUSE_LEAVE, new EventDispatcher.EventCallback(this.UnSelectSetBtn));
        this.settingsMenu = new MovieClip(UISizeFixer.swfPath + "settings_menu");
        // Integer division happens before the float cast, so a width of 1025 centres the panel at
        // x 512.
        this.settingsMenu.x = (float)(Screen.width / 2);
        this.settingsMenu.y = (float)(Screen.height / 2);
        this.settingsMenu.scaleX = scale;
        this.settingsMenu.scaleY = scale;
        this.settingsMenu.looping = false;
        this.settingsMenu.gotoAndStop(1);
        // The panel becomes interactive only when playback reaches the "end" label, not when it is
        // added to the stage.
        this.settingsMenu.addFrameScript("end", new MovieClipPlayer.FrameCallback(this.InitSettingsMenu));
        this.CamFly = Camera.main.GetComponent<CameraFly>();
        this.isMenuOpen = false;
    }

    private void Update()
    {
        // Pressing S opens the panel even if the settings button is hidden.
        if (Input.GetKeyDown(KeyCode.S))
        {
            this.ShowSettingsMenu();
        }
        if (this.isMenuOpen)
        {
            // Reapplied every frame while the panel is open, so the camera ignores presses until
            // the panel closes.
            this.CamFly.isCanPress = false;
            if (Input.GetMouseButtonUp(0))
            {
                // Mouse input has its origin at the bottom left, so y is flipped to match the
                // top-down menu rectangle before the hit test.
                if (!UISizeFixer.settingsMenuRect.Contains(new Vector2(Input.mousePosition.x, (float)Screen.height - Input.mousePosition.y)))
                {
                    this.CloseSettingsMenu();
                }
            }
        }
    }

    /// <summary>
    /// Showing adds the button to the stage and plays its intro; hiding parks it on "hide" before
    /// removing it.
    /// </summary>
    public void SettingsBtn(bool show)
    {
        if (show)
        {
            this.stage.addChild(this.settingsBtn);
            this.settingsBtn.gotoAndPlay("show");
        }
        else
        {
            this.settingsBtn.gotoAndStop("hide");
            this.stage.removeChild(this.settingsBtn);
        }
    }

    private void SettingsBtnHandler(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        this.ShowSettingsMenu();
        // Resets the button from "selected" back to "end" after the click.
        this.UnSelectSetBtn(e);
    }

    private void SelectSetBtn(CEvent e)
    {
        // The button can only become highlighted once its show animation has settled on "end".
        if (((MovieClip)e.currentTarget).currentLabel.Equals("end"))
        {
            ((MovieClip)e.currentTarget).gotoAndStop("selected");
        }
    }

    /// <summary>
    /// The reverse of SelectSetBtn; any other label, such as a running intro, is left alone.
    /// </summary>
    private void UnSelectSetBtn(CEvent e)
    {
        if (((MovieClip)e.currentTarget).currentLabel.Equals("selected"))
        {
            ((MovieClip)e.currentTarget).gotoAndStop("end");
        }
    }

    public void ShowSettingsMenu()
    {
        // Nothing opens while the camera is flying, so the S key and the button are ignored during
        // a flight.
        if (!this.CamFly.flying)
        {
            this.stage.addChild(this.settingsMenu);
            this.settingsMenu.gotoAndPlay("start");
            // Other full-screen menus are hidden here and restored in CloseSettingsMenu.
            base.GetComponent<MainShopMenu>().HideAllMenuForFullScreen_FromResourcePanel();
            AudioListMenu.container.Play(AudioListMenu.container.open);
            this.settingsMenu.getChildByName<TextField>("labelTxt").text = I2.Loc.ScriptLocalization.Interface.settings_name;
            this.settingsMenu.getChildByName<MovieClip>("fxBtn").getChildByName<TextField>("txt").text = I2.Loc.ScriptLocalization.Interface.settings_sound_fx;
            // Each toggle opens on "idle" when its sound is on and on "off" when it is muted.
            if (EffectManager.soundEffects)
            {
                this.settingsMenu.getChildByName<MovieClip>("fxBtn").gotoAndStop("idle");
            }
            else
            {
                this.settingsMenu.getChildByName<MovieClip>("fxBtn").gotoAndStop("off");
            }
            this.settingsMenu.getChildByName<MovieClip>("musicBtn").getChildByName<TextField>("txt").text = I2.Loc.ScriptLocalization.Interface.settings_music;
            if (EffectManager.soundBG)
            {
                this.settingsMenu.getChildByName<MovieClip>("musicBtn").gotoAndStop("idle");
            }
            else
            {
                this.settingsMenu.getChildByName<MovieClip>("musicBtn").gotoAndStop("off");
            }
            this.settingsMenu.getChildByName<MovieClip>("helpBtn").getChildByName<TextField>("txt").text = I2.Loc.ScriptLocalization.Interface.settings_forum;
        }
    }

    public void CloseSettingsMenu()
    {
        base.GetComponent<MainShopMenu>().ShowBackAllMenuFromFullScreen();
        // Rewinding to frame 1 makes the next open replay from the start and fire the "end"
        // callback again.
        this.settingsMenu.gotoAndStop(1);
        this.stage.removeChild(this.settingsMenu);
        this.isMenuOpen = false;
    }

    private void InitSettingsMenu(CEvent e)
    {
        // From this point Update treats the panel as open.
        this.isMenuOpen = true;
        MovieClip fxBtn = this.settingsMenu.getChildByName<MovieClip>("fxBtn");
        fxBtn.addEventListener(MouseEvent.CLICK, new EventDispatcher.EventCallback(this.SwitchEffectSound));
        fxBtn.addEventListener(MouseEvent.MOUSE_DOWN, new EventDispatcher.EventCallback(this.SelectPanelBtn));
        fxBtn.addEventListener(MouseEvent.MOUSE_LEAVE, new EventDispatcher.EventCallback(this.RemoveSoundEffectBtnSelection));
        // Both mouse up and mouse leave restore the toggle to the frame that matches its flag,
        // undoing the "selected" press state.
        fxBtn.addEventListener(MouseEvent.MOUSE_UP, new EventDispatcher.EventCallback(this.RemoveSoundEffectBtnSelection));
        MovieClip musicBtn = this.settingsMenu.getChildByName<MovieClip>("musicBtn");
        musicBtn.addEventListener(MouseEvent.CLICK, new EventDispatcher.EventCallback(this.SwitchMusic));
        musicBtn.addEventListener(MouseEvent.MOUSE_DOWN, new EventDispatcher.EventCallback(this.SelectPanelBtn));
        musicBtn.addEventListener(MouseEvent.MOUSE_LEAVE, new EventDispatcher.EventCallback(this.RemoveMusicBtnSelection));
        musicBtn.addEventListener(MouseEvent.MOUSE_UP, new EventDispatcher.EventCallback(this.RemoveMusicBtnSelection));
        this.settingsMenu.getChildByName<MovieClip>("helpBtn").addEventListener(MouseEvent.CLICK, new EventDispatcher.EventCallback(this.GoToForum));
        // The link buttons use the shared selection behaviour instead of the custom toggle
        // handlers.
        MainMovieClipBehaviour.AddSelectionOnButton(this.settingsMenu.getChildByName<MovieClip>("helpBtn"));
        this.settingsMenu.getChildByName<MovieClip>("fbBtn").addEventListener(MouseEvent.CLICK, new EventDispatcher.EventCallback(this.GoToFB));
        MainMovieClipBehaviour.AddSelectionOnButton(this.settingsMenu.getChildByName<MovieClip>("fbBtn"));
        this.settingsMenu.getChildByName<MovieClip>("mailtoBtn").addEventListener(MouseEvent.CLICK, new EventDispatcher.EventCallback(this.GoToMail));
        MainMovieClipBehaviour.AddSelectionOnButton(this.settingsMenu.getChildByName<MovieClip>("mailtoBtn"));
    }

    private void SwitchMusic(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        // The static flag is flipped first, so RemoveMusicBtnSelection then shows the new state.
        EffectManager.soundBG = !EffectManager.soundBG;
        this.RemoveMusicBtnSelection(e);
    }

    private void SwitchEffectSound(CEvent e)
    {
        // Same flip-then-redraw pattern as SwitchMusic, so the button lands on "idle" or "off" for
        // the new value.
        EffectManager.soundEffects = !EffectManager.soundEffects;
        AudioListButton.container.Play(AudioListButton.container.standard);
        this.RemoveSoundEffectBtnSelection(e);
    }

    private void GoToForum(CEvent e)
    {
        ((MovieClip)e.currentTarget).gotoAndStop("idle");
        AudioListButton.container.Play(AudioListButton.container.standard);
        AdaptersManager.Instance().GoToForum();
    }

    private void GoToFB(CEvent e)
    {
        ((MovieClip)e.currentTarget).gotoAndStop("idle");
        AudioListButton.container.Play(AudioListButton.container.standard);
        // Android opens a web page, while other platforms use the app's own URL scheme.
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://www.facebook.com/000000000000000");
        }
        else
        {
            Application.OpenURL("fb://profile/000000000000000");
        }
    }

    private void GoToMail(CEvent e)
    {
        ((MovieClip)e.currentTarget).gotoAndStop("idle");
        AudioListButton.container.Play(AudioListButton.container.standard);
        // The subject carries the running version, and the body is an empty escaped string.
        string subject = this.MyEscapeURL("spacedominion v " + UniverseSystemInfo.version);
        string body = this.MyEscapeURL(string.Empty);
        Application.OpenURL("mailto:support@mail.example?subject=" + subject + "&body=" + body);
    }

    private string MyEscapeURL(string url)
    {
        // A space becomes %20 through escaping, and a literal plus, which EscapeUriString leaves
        // as is, is also turned into %20, so "a+b c" becomes "a%20b%20c".
        return Uri.EscapeUriString(url).Replace("+", "%20");
    }

    private void SelectPanelBtn(CEvent e)
    {
        ((MovieClip)e.currentTarget).gotoAndStop("selected");
    }

    private void RemoveMusicBtnSelection(CEvent e)
    {
        // Picks the resting frame from the current music flag.
        if (EffectManager.soundBG)
        {
            ((MovieClip)e.currentTarget).gotoAndStop("idle");
        }
        else
        {
            ((MovieClip)e.currentTarget).gotoAndStop("off");
        }
    }

    private void RemoveSoundEffectBtnSelection(CEvent e)
    {
        // Picks the resting frame from the current sound-effects flag.
        if (EffectManager.soundEffects)
        {
            ((MovieClip)e.currentTarget).gotoAndStop("idle");
        }
        else
        {
            ((MovieClip)e.currentTarget).gotoAndStop("off");
        }
    }
}
