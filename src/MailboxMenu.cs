/*
 * Runs the mailbox popup on the quick menu's stage, mostly through frame scripts. Clicking the
 * mailbox plays the clip from frame 1; at "open" MailboxIsOpen hides the main menu, caches the tab
 * and button clips, shows the message counts, wires tab clicks and calls SwitchInset. SwitchInset
 * highlights the tab in curMailBtn and resets the ten slots, whose "short" frame script fills each
 * slot; "openAndFill" sets slots by tab and count, and "longBG" shows the detail page. Update
 * closes the popup on any left click outside the panel.
 */
using System;
using System.Linq;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;



public class MailboxMenu : MonoBehaviour {

    Stage myStage;
    public MovieClip Mailbox;
    public bool isMenuOpen;
    private QuickMenuHandlerScript QuickMenu;

    public int messFleetCount;
    public int messWarningCount;
    public int messChatCount;

    public BtnMailbox curMailBtn;
    BtnMailbox oldCurBtn;
    public BtnItem curItem;

    /// <summary>
    /// Filled by name lookups in MailboxIsOpen and SwitchInset rather than at construction.
    /// </summary>
    MovieClip[] backBtn = new MovieClip[4];
    MovieClip[] btn = new MovieClip[3];
    MovieClip[] slot = new MovieClip[10];

    void Start () {
        QuickMenu = GetComponent<QuickMenuHandlerScript>();
        myStage = QuickMenu.stage;
        Mailbox = new MovieClip("FlashGUI/animationSources/mailbox.swf:main");
        Mailbox.x = Screen.width / 2;
        Mailbox.y = Screen.height;
        Mailbox.scaleX = Screen.height / 1536f;
        Mailbox.scaleY = Mailbox.scaleX;
        Mailbox.gotoAndStop(1);
        Mailbox.looping = false;
        Mailbox.getChildByName<MovieClip>("mailbox").addEventListener(MouseEvent.CLICK, StartMenu);
        Mailbox.addFrameScript("open", MailboxIsOpen);
        Mailbox.addFrameScript("openAndFill", MailboxIsOpenFill);
        Mailbox.addFrameScript("blink", blinkMail);
        Mailbox.addFrameScript("longBG", MailboxDetails);
        messChatCount = 0;
        // Starting message counts per tab; the fill step shows exactly this many slots as "short".
        messFleetCount = 5;
        messWarningCount = 4;
    }

    void StartMenu(CEvent e) {
        OpenMenu();
    }

    void OpenMenu() {
        isMenuOpen = true;
        Mailbox.gotoAndPlay(1);
    }

    /// <summary>
    /// Each new-message call plays the "blink" animation and sets the tab the mailbox will open on.
    /// </summary>
    public void newMail() {
        Mailbox.gotoAndPlay("blink");
        curMailBtn = BtnMailbox.chat;
    }
    public void newWarning() {
        Mailbox.gotoAndPlay("blink");
        curMailBtn = BtnMailbox.warnings;
    }
    public void newReport() {
        Mailbox.gotoAndPlay("blink");
        curMailBtn = BtnMailbox.fleet;
    }

    /// <summary>
    /// Attaches the mailbox click listener again when the "blink" frame is reached.
    /// </summary>
    void blinkMail(CEvent e) {
        Mailbox.getChildByName<MovieClip>("mailbox").addEventListener(MouseEvent.CLICK, StartMenu);
    }
    
    void MailboxIsOpen(CEvent e) {
        print(curMailBtn);
        QuickMenu.mainMenu.gameObject.SetActive(false);
        for (int i = 0; i < backBtn.Length; i++) {
            backBtn[i] = Mailbox.getChildByName<MovieClip>("back" + i);
            backBtn[i].gotoAndStop(1);
        }

        for (int i = 0; i < btn.Length; i++) {
            // Converting the index to BtnMailbox gives the child names "fleet", "warnings" and
            // "chat", so btn indices match the enum values 0 to 2.
            btn[i] = Mailbox.getChildByName<MovieClip>("" + (BtnMailbox)i);
        }

        btn[(int)BtnMailbox.fleet                 ].getChildByName<TextField>("count").text = "(" + messFleetCount + ")";
        btn[(int)BtnMailbox.warnings              ].getChildByName<TextField>("count").text = "(" + messWarningCount + ")";
        btn[(int)BtnMailbox.chat                  ].getChildByName<TextField>("count").text = "(" + messChatCount + ")";
        
        btn[(int)BtnMailbox.fleet                 ].addEventListener(MouseEvent.CLICK, btnFleetDown);
        btn[(int)BtnMailbox.warnings              ].addEventListener(MouseEvent.CLICK, btnWarningsDown);
        btn[(int)BtnMailbox.chat                  ].addEventListener(MouseEvent.CLICK, btnChatDown);
        SwitchInset((int)curMailBtn);
    }

    /// <summary>
    /// Reads slot entries that are assigned only in SwitchInset, so it depends on the "open" frame
    /// script having run first.
    /// </summary>
    void MailboxIsOpenFill(CEvent e) {
        switch (curMailBtn) { 
            case BtnMailbox.fleet: 
                for (int i = 0; i < 10; i++) { 
                    if(i < messFleetCount) { 
                        slot[i].gotoAndStop("short");
                        slot[i].getChildByName<TextField>("target").text = "fleet"+i;
                    } 
                    else {
                        slot[i].gotoAndStop("idle");
                    } 
                } 
                break;
            case BtnMailbox.warnings:
                for (int i = 0; i < 10; i++) {
                    if (i < messWarningCount) {
                        slot[i].gotoAndStop("short");
                        slot[i].getChildByName<TextField>("target").text = "warning"+i;
                    }
                    else {
                        slot[i].gotoAndStop("idle");
                    }
                }   
                break;
            case BtnMailbox.chat:
                for (int i = 0; i < 10; i++) {
                    if (i < messChatCount) { 
                        slot[i].gotoAndStop("short");
                    } 
                    else {
                        slot[i].gotoAndStop("idle");
                    } 
                }  
                break;
        } 
    }

    /// <summary>
    /// Runs for each slot reaching its "short" frame; the icon label is the name of curItem.
    /// </summary>
    void shortMail(CEvent e) {
        MovieClip temp = (MovieClip)e.currentTarget;
        temp.getChildByName<MovieClip>("mapBtn").addEventListener(MouseEvent.CLICK, btnItemMap);
        temp.getChildByName<MovieClip>("icon").gotoAndStop(""+curItem);
        switch (curMailBtn) {
            case BtnMailbox.fleet:
                temp.getChildByName<MovieClip>("short").gotoAndStop("shortInfo");
                temp.getChildByName<MovieClip>("short").getChildByName<MovieClip>("detailBtn").addEventListener(MouseEvent.CLICK, showDetailItem);
                break;
            case BtnMailbox.warnings:
                // On the warnings tab the label combines the item and a suffix, for example
                // "spyWarning".
                temp.getChildByName<MovieClip>("short").gotoAndStop(""+curItem+"Warning");
                break;
            case BtnMailbox.chat:
                break;
        } 
    }

    void btnFleetDown(CEvent e) {
        curMailBtn = BtnMailbox.fleet;
        SwitchInset((int)curMailBtn);
    }

    void btnWarningsDown(CEvent e) {
        curMailBtn = BtnMailbox.warnings;
        SwitchInset((int)curMailBtn);
    }

    void btnChatDown(CEvent e) {
        curMailBtn = BtnMailbox.chat;
        SwitchInset((int)curMailBtn);
    }

    void btnItemMap(CEvent e) {
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        print(((MovieClip)((MovieClip)e.currentTarget).parent).getChildByName<MovieClip>("icon").currentLabel);
    }

    void showDetailItem(CEvent e) {
        MovieClip temp = (MovieClip)e.currentTarget;
        temp.gotoAndPlay("click");
        // Cancelling first means repeated clicks within half a second restart the delay, and the
        // detail page opens once.
        CancelInvoke("delayShowDetailItem");
        Invoke("delayShowDetailItem", 0.5f);
    }

    /// <summary>
    /// Tab i gets frame 2 and the other tabs frame 1, so only the active tab looks pressed.
    /// </summary>
    void SwitchInset(int i) {
        Mailbox.gotoAndPlay("open");
        for (int j = 0; j < 3; j++) {
            if (j == i) {
                backBtn[j].gotoAndStop(2);
            } else {
                backBtn[j].gotoAndStop(1);
            }
        }
        for (int j = 0; j < 10; j++) {
            slot[j] = Mailbox.getChildByName<MovieClip>("slot" + j);
            // The slot clips are looked up again and their "short" frame script re-registered each
            // time the tab changes.
            slot[j].addFrameScript("short", shortMail);
            slot[j].gotoAndStop("idle");
        }
    }

    void delayShowDetailItem() {
        Mailbox.gotoAndPlay("showDetails");
    }

    void MailboxDetails(CEvent e) {
        print("long " + curItem);
        MovieClip temp = Mailbox.getChildByName<MovieClip>("long");
        switch (curItem) { 
            case BtnItem.attack: 
                temp.gotoAndStop("attack");    
                break;
            // Resource and transport items share the "trans_res" detail page.
            case BtnItem.resource:
                temp.gotoAndStop("trans_res");   
                break;
            case BtnItem.transport:
                temp.gotoAndStop("trans_res");   
                break;
            case BtnItem.spy:
                temp.gotoAndStop("spy");   
                break;
        }
    }

    /// <summary>
    /// Rewinds the popup and brings the main menu back, reversing what MailboxIsOpen hid.
    /// </summary>
    void HideMenu() {
        isMenuOpen = false;
        Mailbox.gotoAndStop(1);
        QuickMenu.mainMenu.gameObject.SetActive(true);
        QuickMenu.mainMenu.ShowAll();
    }

    void Update () {
        if (isMenuOpen) {
            
            if (Input.GetMouseButtonDown(0)) { 
                
                float factor = Screen.height/1536f;
                // Panel area 1330 by 800 reference pixels, anchored to the screen bottom and
                // scaled like the clip; at 1536 pixels high it spans y 735.7 to 1535.7.
                Rect curRect= new Rect(Screen.width/2 - 671.45f*factor, Screen.height - 800.3f*factor, 1330f*factor, 800f*factor);
                // Input.mousePosition counts y from the bottom, so it is flipped to the top-down y
                // that Rect uses.
                if (!curRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) {
                    HideMenu();
                } 
            }
            
        } else {
            
        }
    }

    public enum BtnItem {
        attack, spy, transport, resource
    }
    public enum BtnMailbox {
        fleet, warnings, chat
    }
    
}
