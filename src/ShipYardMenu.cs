/*
 * Runs the shipyard screen. Start builds and scales the shipyard clip, and once that clip reaches
 * its "start" label the build buttons, info buttons, fleet list and queue panel are filled from
 * UniverseSystemInfo and the shared TaskQueue. Holding a build button orders ships: each order
 * spends resources locally, sends "AddShip" over the socket and appends to the TaskQueue, and the
 * cancel handlers reverse this. After the queue panel plays to its "end" label,
 * UpdateShipYardQueueInfo repeats every half second to refresh time, finish-now cost and progress,
 * and it cancels itself when the queue empties or the screen closes. Alongside this, Update sends
 * periodic "Tick" messages and OnGUI offers a reconnect button after a socket error.
 */
using Assets.Scripts.PublicEnum;
using HTTP;
using I2.Loc;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Интерфейс верфи (создание кораблей)
/// </summary>
public class ShipYardMenu : MonoBehaviour
{
    //Может ли нажимать кнопки добавления или отмены кораблей
    public static bool CanAddOrCancelShips;

    /// <summary>
    /// Основной клип интерфейса довещи
    /// </summary>
    public MainMovieClipBehaviour mainClip;

    /// <summary>
    /// Количество всех типов кораблей
    /// </summary>
    private int shipTypesCount;

    /// <summary>
    /// Очередь к верфи
    /// </summary>
    private Queue queue;

    /// <summary>
    /// Стоимость закончить сразу
    /// </summary>
    private int cost;


    /// <summary>
    /// Style for the reconnect button drawn in OnGUI. Start swaps its normal and active backgrounds
    /// for Russian textures only when the current language is Russian; other languages keep the
    /// textures already assigned.
    /// </summary>
    public GUIStyle customButton;

    /// <summary>
    /// Socket for AddShip, RemoveShip and Tick messages. It is null until StartWebSocket or
    /// ConnectRepeate creates one, and it is set back to null on pause and before a manual
    /// reconnect, so every send first checks both null and connected.
    /// </summary>
    public WebSocket ws;
    string text;

    /// <summary>
    /// True while a connect coroutine is waiting on ws.Wait(). OnGUI hides the reconnect button
    /// during that time, so a second attempt cannot start over one already in progress.
    /// </summary>
    bool connecting = false;
    /// <summary>
    /// Seconds counted since the last tick. Update resets it to zero once it passes 5, and its
    /// value at that moment is written into each Tick message.
    /// </summary>
    float timer = 0.0f;
    /// <summary>
    /// Cleared when StartWebSocket begins and set five seconds after its connect attempt ends. It
    /// gates both the reconnect button and the no-reply check in Update, so neither acts during the
    /// first connect.
    /// </summary>
    private bool canTryConnecAgain = false;
    /// <summary>
    /// Counts five-second ticks since the last "online" reply or the last successful StartWebSocket
    /// connection. Once it exceeds 10, which means more than 55 seconds without a reply, Update
    /// raises the socket error flag.
    /// </summary>
    private int tickCounter = 0;

    /// <summary>
    /// Server address copied from UniverseSystemInfo when the component is created. Every Connect
    /// call in this class uses it.
    /// </summary>
    private string url = UniverseSystemInfo.socketServ;

    /// <summary>
    /// Инициализация
    /// </summary>
    private void Start()
    {
        // The clip is centered on screen and scaled uniformly by screen height relative to 1536.
        // On a 1536-pixel-high screen the scale is 1, and on a 768-pixel-high screen it is 0.5.
        // Screen width is not used, so the clip keeps its aspect ratio.
        mainClip = FindObjectOfType<MainMovieClipBehaviour>();
        mainClip.shipYardSpecial = new MovieClip(UISizeFixer.swfPath + "MainSY");
        mainClip.shipYardSpecial.x = Screen.width / 2;
        mainClip.shipYardSpecial.y = Screen.height / 2;
        mainClip.shipYardSpecial.scaleX = Screen.height / 1536f;
        mainClip.shipYardSpecial.scaleY = Screen.height / 1536f;

        // StartInit is registered as a frame script, so the button, fleet and queue setup runs
        // when the clip reaches its "start" label rather than during Start.
        mainClip.shipYardSpecial.addFrameScript("start", StartInit);

        // Counts every ShipType name, including value 0. The fleet and capacity loops start at 1,
        // so they skip that first value.
        shipTypesCount = Enum.GetNames(typeof(ShipType)).Length;
        // Keeps a reference to the same TaskQueue that other lines reach through
        // EntityManager.GetInstance().TaskQueue, so reads through queue see the changes those
        // calls make.
        queue = EntityManager.GetInstance().TaskQueue;

        // With no socket, any running StartWebSocket coroutine is stopped by name and a new one is
        // started. An existing socket that has lost its connection is instead reconnected to the
        // same url.
        if (ws == null)
        {
            StopCoroutine("StartWebSocket");
            StartCoroutine("StartWebSocket");
        }
        else
        {
            if (!ws.connected)
            {
                ws.Connect(url);
            }
        }
        // Re-enables the add and cancel handlers for this opening of the screen.
        CanAddOrCancelShips = true;
        if (LocalizationManager.CurrentLanguage == "Russian")
        {
            customButton.normal.background = Resources.Load("connectButton_Russian") as Texture2D;
            customButton.active.background = Resources.Load("connectButton_sel_Russian") as Texture2D;
        }
    }

    /// <summary>
    /// Инициализация кол-ва флота
    /// </summary>
    private void InitCapacityFleet()
    {
        int shipAmount = 0;

        for (int i = 1; i < shipTypesCount; i++)
        {
            if (UniverseSystemInfo.Ships[(ShipType)i] > 0)
            {
                shipAmount += UniverseSystemInfo.Ships[(ShipType)i] * FleetInfo.GetShipCosts((ShipType)i).Space;
            }
        }
        if (mainClip.shipYardSpecial.getChildByName<MovieClip>("fleetCap") != null)
        {
            mainClip.shipYardSpecial.getChildByName<MovieClip>("fleetCap").getChildByName<TextField>("space").text = string.Empty + shipAmount + "/" + ((ShipYardModel)((ShipYardController)mainClip.controll).Model).Capacity;
        }
    }

    /// <summary>
    /// Frame script for the "start" label. When queueForShipMovieClip is still null, the first
    /// refresh falls into its else branch: it redraws the fleet counts and cancels any repeating
    /// refresh left running from before.
    /// </summary>
    private void StartInit(CEvent e)
    {
        UpdateShipYardQueueInfo();
        AudioListMenu.container.Play(AudioListMenu.container.open);


        mainClip.shipYardSpecial.getChildByName<TextField>("labelTxt").text = ScriptLocalization.Names_Infos.Shipyard_name;


        // The controller is taken from the object the camera is flying to. Later lines cast it to
        // ShipYardController and read its model capacity, so the shipyard must be the camera
        // target when this runs.
        mainClip.objectOwr = Camera.main.GetComponent<CameraFly>().newTarget.gameObject;
        mainClip.controll = mainClip.objectOwr.GetComponent<AbstractEconomicsObjectController>();

        //first init
        for (int i = 0; i < shipTypesCount; i++)
        {
            // Every ShipType value is passed in, including values that InitBuildButtonsForShipYard
            // maps to no clip and skips.
            InitBuildButtonsForShipYard((ShipType)i);
        }

        InitInfoButtonsForShipYard();

        // If a ship is already being built, the queue panel plays "show" and is stored as
        // queueForShipMovieClip. Otherwise it stays idle and null, which makes both queue refresh
        // methods do nothing.
        if (EntityManager.GetInstance().TaskQueue.firstShipNode != null)
        {
            mainClip.shipYardSpecial.getChildByName<MovieClip>("current1").gotoAndPlay("show");

            mainClip.queueForShipMovieClip = mainClip.shipYardSpecial.getChildByName<MovieClip>("current1");
            mainClip.openedQueueSY = true;
        }
        else
        {
            mainClip.shipYardSpecial.getChildByName<MovieClip>("current1").gotoAndStop("idle");
            mainClip.queueForShipMovieClip = null;
            mainClip.openedQueueSY = false;
        }
        // startInvokeForQueue runs when the panel reaches its "end" label. With an empty queue the
        // panel is not played here, so the half-second refresh only begins once
        // PlayAndShowQueueMovieClip opens the panel for the first order.
        mainClip.shipYardSpecial.getChildByName<MovieClip>("current1").addFrameScript("end", startInvokeForQueue);
        InitCurrentFleetAmount();
        NewItemManager.ShipsChecked();

        // In tutorial phase FirstFleet at step 3, if the queued space already equals
        // firstFleetCount, the tutorial moves to step 4. Otherwise the Light1 button and the fleet
        // capacity clip are highlighted every frame to guide the player.
        if (TutorialBuildingManager.phase == TutorPhase.FirstFleet && TutorialBuildingManager.curStepNumber == 3)
        {
            if (UniverseSystemInfo.shipYardQueueAmount == TutorialBuildingManager.firstFleetCount)
            {
                TutorialBuildingManager.manager.ScriptBuildFleetTutorial(4);
            }
            else
            {
                List<MovieClip> clipsToSelect = new List<MovieClip>();
                clipsToSelect.Add(mainClip.shipYardSpecial.getChildByName<MovieClip>("Light1"));
                clipsToSelect.Add(mainClip.shipYardSpecial.getChildByName<MovieClip>("fleetCap"));
                mainClip.SelectClipsEachFrame(clipsToSelect);
            }
        }
    }

    /// <summary>
    /// Инициализация текущего кол-ва кораблей в нашем флоте
    /// </summary>
    public void InitCurrentFleetAmount()
    {
        // Runs only while the shipyard menu type is active. Owned ship types with a count above
        // zero are packed in enum order into slots n1, n2 and so on, skipping empty types. For
        // example, owning only types 2 and 5 puts type 2 in n1 and type 5 in n2.
        if (mainClip.specialMenuType == MainMovieClipBehaviour.SpecialMenuType.shipYard)
        {
            int j = 1;
            for (int i = 1; i < shipTypesCount; i++)
            {
                if (UniverseSystemInfo.Ships[(ShipType)i] > 0)
                {
                    MovieClip curShip = mainClip.shipYardSpecial.getChildByName<MovieClip>("n" + j);
                    curShip.gotoAndStop(((ShipType)i).ToString());
                    LevelForShipClip((ShipType)i, curShip);
                    curShip.getChildByName<MovieClip>("unitAmount").gotoAndStop("show");
                    curShip.getChildByName<MovieClip>("unitAmount").getChildByName<TextField>("amount").text = UniverseSystemInfo.Ships[(ShipType)i].ToString();
                    j++;
                }
            }

            // The remaining slots, from j up to shipTypesCount-1, are reset to idle. That gives
            // one slot per type after value 0, so slots left from an earlier, larger fleet are
            // cleared.
            for (int i = j; i < shipTypesCount; i++)
            {
                MovieClip curShip = mainClip.shipYardSpecial.getChildByName<MovieClip>("n" + i);
                curShip.gotoAndStop("idle");
            }

            InitCapacityFleet();
        }
    }

    /// <summary>
    /// Инициализация кнопок постройки на верфи
    /// </summary>
    public void InitBuildButtonsForShipYard(ShipType shipType)
    {
        // Does nothing unless the shipyard clip is on stage. Only the six Light and Heavy types
        // get a button, which is the iconContainer inside the child named after the type; any
        // other value leaves curClip null and is skipped.
        if (mainClip.OurStage.contains(mainClip.shipYardSpecial))
        {
            MovieClip curClip = null;
            switch (shipType)
            {
                case ShipType.Light1:
                    curClip = mainClip.shipYardSpecial.getChildByName<MovieClip>(shipType.ToString()).getChildByName<MovieClip>("iconContainer");
                    break;
                case ShipType.Light2:
                    curClip = mainClip.shipYardSpecial.getChildByName<MovieClip>(shipType.ToString()).getChildByName<MovieClip>("iconContainer");
                    break;
                case ShipType.Light3:
                    curClip = mainClip.shipYardSpecial.getChildByName<MovieClip>(shipType.ToString()).getChildByName<MovieClip>("iconContainer");
                    break;
                case ShipType.Heavy1:
                    curClip = mainClip.shipYardSpecial.getChildByName<MovieClip>(shipType.ToString()).getChildByName<MovieClip>("iconContainer");
                    break;
                case ShipType.Heavy2:
                    curClip = mainClip.shipYardSpecial.getChildByName<MovieClip>(shipType.ToString()).getChildByName<MovieClip>("iconContainer");
                    break;
                case ShipType.Heavy3:
                    curClip = mainClip.shipYardSpecial.getChildByName<MovieClip>(shipType.ToString()).getChildByName<MovieClip>("iconContainer");
                    break;
                default:
                    curClip = null;
                    break;
            }
            if (curClip != null)
            {
                ((MovieClip)curClip.parent).getChildByName<TextField>("txt").text = FleetInfo.GetNames(shipType);

                // Draws the ship's research level marker on the button icon before the icon frame
                // is set.
                LevelForShipClip(shipType, curClip);

                curClip.getChildByName<MovieClip>("iconSet").gotoAndStop(shipType.ToString());
                ((MovieClip)curClip.parent).getChildByName<TextField>("price").text = Converter.resourseFormat(FleetInfo.GetShipCosts(shipType).Cost);
                // The new-item badge goes to its "show" frame for ships NewItemManager reports as
                // new; otherwise it returns to frame 1.
                if (NewItemManager.CheckShip(shipType))
                {
                    curClip.getChildByName<MovieClip>("showNew").gotoAndStop("show");
                }
                else
                {
                    curClip.getChildByName<MovieClip>("showNew").gotoAndStop(1);
                }
               // When the availability check allows the ship, the hold-to-order and release
               // handlers are attached. When it does not, those handlers are removed and the clip
               // jumps to the frame named by mAnswerDescription.
               UpgradeAnswerAdapter res = ConditionsChecker.Check_AvaliableShip((ShipYardController)mainClip.controll, shipType);
                if (res.mAnswer)
				{
                    curClip.addEventListener(MouseEvent.CLICK, switchToShow);
                    curClip.addEventListener(MouseEvent.MOUSE_DOWN, FirstTouchShipBtnHandler);
                    // MOUSE_LEAVE also routes to switchToShow, which stops the hold-to-order
                    // coroutine. Dragging off the button therefore ends repeated ordering in the
                    // same way as releasing it.
                    curClip.addEventListener(MouseEvent.MOUSE_LEAVE, switchToShow);

                    // A held button keeps its "selected" frame during this refresh. Each order
                    // calls SubtractingResourse, which re-runs this method, and OrderShipOnHold
                    // keeps ordering only while the label stays "selected".
                    if (curClip.currentLabel == null || !curClip.currentLabel.Equals("selected"))
                    {
                        curClip.gotoAndStop("show");
                    }
                }
                else
                {
                    curClip.removeEventListener(MouseEvent.CLICK, switchToShow);
                    curClip.removeEventListener(MouseEvent.MOUSE_DOWN, FirstTouchShipBtnHandler);
                    curClip.removeEventListener(MouseEvent.MOUSE_LEAVE, switchToShow);

                    curClip.gotoAndStop(res.mAnswerDescription);
                    // The "restricted2" frame shows the fleet-capacity-full text. Other
                    // restriction frames that contain a "restrict" field show the shipyard level
                    // the ship requires, taken from FleetInfo.
                    if (res.mAnswerDescription.Equals("restricted2") && curClip.getChildByName<TextField>("fullTxt") != null)
                        curClip.getChildByName<TextField>("fullTxt").text = I2.Loc.ScriptLocalization.Interface.fleet_capacity_full;
                    else
                        if (curClip.getChildByName<TextField>("restrict") != null)
                        {
                            curClip.getChildByName<TextField>("reqTxt").text = I2.Loc.ScriptLocalization.Interface.Requires + '\n' + I2.Loc.ScriptLocalization.Names_Infos.Shipyard_name;
                            curClip.getChildByName<TextField>("lvlTxt").text = I2.Loc.ScriptLocalization.Interface.level;
                            curClip.getChildByName<TextField>("restrict").text = FleetInfo.GetShipRequeredLevel(shipType).ToString();
                        }
                }
            }
        }
    }

    /// <summary>
    /// Инициализация кнопок информации на верфи
    /// </summary>    
    private void InitInfoButtonsForShipYard()
    {
        // If an info button was selected earlier, the info panel replays open. Otherwise the panel
        // idles and the shipyard hologram is hidden. The hologram container is a child component
        // of the first ShipYardController found in BuildManager's list.
        MovieClip curCLip = null;

        if (mainClip.selectedInfoInShipYard != null)
        {
            mainClip.shipYardSpecial.getChildByName<MovieClip>("infoBuilding").gotoAndPlay("show");

            mainClip.openedInfoSY = true;
        }
        else
        {
            mainClip.shipYardSpecial.getChildByName<MovieClip>("infoBuilding").gotoAndStop("idle");
            ShipGologramContainer cont = BuildManager.buildingObjectControllList.Find(
              elemList => elemList.GetType().Equals(typeof(ShipYardController))).GetComponentInChildren<ShipGologramContainer>();
            cont.HidePrevGolo();
        }

        // Uses the same six-type mapping as the build buttons, but to each type's infoBtn child. A
        // click opens the ship info, while press and leave toggle the hover highlight.
        for (int i = 0; i < Enum.GetNames(typeof(ShipType)).Length; i++)
        {
            switch ((ShipType)i)
            {
                case ShipType.Light1:
                    curCLip = mainClip.shipYardSpecial.getChildByName<MovieClip>(((ShipType)i).ToString()).getChildByName<MovieClip>("infoBtn");
                    break;
                case ShipType.Light2:
                    curCLip = mainClip.shipYardSpecial.getChildByName<MovieClip>(((ShipType)i).ToString()).getChildByName<MovieClip>("infoBtn");
                    break;
                case ShipType.Light3:
                    curCLip = mainClip.shipYardSpecial.getChildByName<MovieClip>(((ShipType)i).ToString()).getChildByName<MovieClip>("infoBtn");
                    break;
                case ShipType.Heavy1:
                    curCLip = mainClip.shipYardSpecial.getChildByName<MovieClip>(((ShipType)i).ToString()).getChildByName<MovieClip>("infoBtn");
                    break;
                case ShipType.Heavy2:
                    curCLip = mainClip.shipYardSpecial.getChildByName<MovieClip>(((ShipType)i).ToString()).getChildByName<MovieClip>("infoBtn");
                    break;
                case ShipType.Heavy3:
                    curCLip = mainClip.shipYardSpecial.getChildByName<MovieClip>(((ShipType)i).ToString()).getChildByName<MovieClip>("infoBtn");
                    break;
                default:
                    curCLip = null;
                    break;
            }

            if (curCLip != null)
            {
                curCLip.addEventListener(MouseEvent.CLICK, showShip1Info);
                curCLip.addEventListener(MouseEvent.MOUSE_DOWN, switchInfoToSelected);
                curCLip.addEventListener(MouseEvent.MOUSE_LEAVE, switchInfoToIdle);
            }
        }
    }

    /// <summary>
    /// Запуск обновления очереди
    /// </summary>
    /// <param name="e"></param>
    public void startInvokeForQueue(CEvent e)
    {
        // Calls the queue refresh at once and then every 0.5 seconds, redraws the queue icons
        // immediately, and wires the finish-now button. The repetition is ended only by
        // CancelInvoke inside UpdateShipYardQueueInfo.
        Debug.LogError("Start queue repeat");
        InvokeRepeating("UpdateShipYardQueueInfo", 0f, 0.5f);
        UpdateAllQueueIconAndAmount();
        // The finish button handlers are attached only if the panel contains a "finish" child.
        if (mainClip.queueForShipMovieClip.getChildByName<MovieClip>("finish") != null)
        {
            mainClip.queueForShipMovieClip.getChildByName<MovieClip>("finish").addEventListener(MouseEvent.CLICK, OnClickFinishAllFleet);
            mainClip.queueForShipMovieClip.getChildByName<MovieClip>("finish").addEventListener(MouseEvent.MOUSE_DOWN, switchToSelectedFinish);
            mainClip.queueForShipMovieClip.getChildByName<MovieClip>("finish").addEventListener(MouseEvent.MOUSE_LEAVE, switchToIdle);
        }

    }

    /// <summary>
    /// Обновление информации очереди кораблей
    /// </summary>
    private void UpdateShipYardQueueInfo()
    {
        // Acts only while the shipyard clip is on stage and the queue panel is open. Otherwise it
        // redraws the fleet counts and cancels its own repetition.
        if (mainClip.OurStage.contains(mainClip.shipYardSpecial) && mainClip.queueForShipMovieClip != null)
        {
            if (queue.firstShipNode != null)
            {
                ShipNode firstInQueue;

                // If the type being built also has waiting entries in _buildShipQueue, the head is
                // shown merged with them as one node with amount+1. For example, one Light1 in
                // progress with 4 waiting is shown as Light1 x5.
                int listIndex = queue.FindIndexOfShipType(queue.firstShipNode.shipType);
                if (listIndex == -1)
                {
                    firstInQueue = queue.firstShipNode;
                }
                else
                {
                    firstInQueue = new ShipNode(queue.firstShipNode.shipType, queue.firstShipNode.Time, queue._buildShipQueue[listIndex].amount + 1);
                }

                // Remaining time for the ship in progress is its Time minus the seconds since
                // _buildShipIterationStartTime. A ship with Time 60 that started 20 seconds ago
                // has 40 seconds left.
                float timeRemaining = firstInQueue.Time - (Time.time - EntityManager.GetInstance().TaskQueue._buildShipIterationStartTime);
                int finishTime = (int)timeRemaining;

                // Every waiting entry adds Time × amount, each term truncated to int. For example,
                // 40 + 2×30 + 1×90 = 190 seconds. The merged waiting ships are counted here
                // because their entry is still in _buildShipQueue.
                for (int i = 0; i < queue._buildShipQueue.Count; i++)
                {
                    finishTime += (int)queue._buildShipQueue[i].Time * queue._buildShipQueue[i].amount;
                }

                // The result is stored in the cost field, and the finish-now click and its
                // end-of-animation handler both use the latest refreshed value.
                cost = Converter.TimeToCredit(finishTime);

                MovieClip finishFull = mainClip.queueForShipMovieClip.getChildByName<MovieClip>("finish");
                finishFull.getChildByName<MovieClip>("cost").getChildByName<TextField>("cost").text = cost.ToString();
                finishFull.getChildByName<TextField>("btnTxt").text = ScriptLocalization.Interface.finish_now_button;

                UnitCosts shipNodeUnit = FleetInfo.GetShipCosts(firstInQueue.shipType);

                MovieClip headClip = mainClip.queueForShipMovieClip.getChildByName<MovieClip>("iconSetHead");
                headClip.getChildByName<MovieClip>("timeClip").getChildByName<TextField>("time").text = Converter.timeFormatShortWithSeconds((int)timeRemaining);
                // The progress frame runs from 0 to 9 and is the elapsed fraction of FleetInfo's
                // build time times 9, rounded. With Time 60 and 40 seconds remaining, 20/60×9
                // gives frame 3.
                int a = Mathf.RoundToInt((shipNodeUnit.Time - timeRemaining) / shipNodeUnit.Time * 9f);
                headClip.getChildByName<MovieClip>("prog_bar").gotoAndStop(string.Empty + a);
                UpdateAllQueueIconAndAmount();
            }
            else//end queue
            {
                // When the queue is empty but AdaptersManager is still processing the first ship,
                // the panel stays open and the refresh keeps repeating. Otherwise the panel
                // closes, the fleet counts are redrawn, the "+" label is cleared and the
                // repetition stops.
                if(!AdaptersManager.Instance().processingFirstInQueue)
                {                                        
                    mainClip.queueForShipMovieClip.gotoAndStop("idle");
                    mainClip.queueForShipMovieClip = null;
                    mainClip.openedQueueSY = false;

                    Debug.LogError("stop queue repeat 1");
                    InitCurrentFleetAmount();
                    if (mainClip.shipYardSpecial.getChildByName<MovieClip>("fleetCap") != null)
                    {
                        mainClip.shipYardSpecial.getChildByName<MovieClip>("fleetCap").getChildByName<TextField>("plus").text = string.Empty;
                    }
                    CancelInvoke("UpdateShipYardQueueInfo");
                }
            }
        }
        else
        {
            Debug.LogError("stop queue repeat 2");
            InitCurrentFleetAmount();
            CancelInvoke("UpdateShipYardQueueInfo");
        }
    }

    /// <summary>
    /// Обновление всех иконок кораблей в очереди
    /// </summary>
    public void UpdateAllQueueIconAndAmount()
    {
        // Requires the shipyard clip on stage and the queue panel open. The head slot shows the
        // ship in progress, merged as in UpdateShipYardQueueInfo and wired to cancel it, and the
        // numbered slots show the remaining waiting entries.
        if (mainClip.OurStage.contains(mainClip.shipYardSpecial) && mainClip.queueForShipMovieClip != null)
        {
            if (queue.firstShipNode != null)
            {
                int shipCapacity = 0;
                ShipNode firstInQueue;

                int listIndex = queue.FindIndexOfShipType(queue.firstShipNode.shipType);
                if (listIndex == -1)
                {
                    firstInQueue = queue.firstShipNode;
                }
                else
                {
                    firstInQueue = new ShipNode(queue.firstShipNode.shipType, queue.firstShipNode.Time, queue._buildShipQueue[listIndex].amount + 1);
                }

                MovieClip headClip = mainClip.queueForShipMovieClip.getChildByName<MovieClip>("iconSetHead");
                shipCapacity += FleetInfo.GetShipCosts(firstInQueue.shipType).Space * firstInQueue.amount;
                SetIconAndAmount(firstInQueue, headClip.getChildByName<MovieClip>("iconSet"));

                headClip.addEventListener(MouseEvent.CLICK, OnCancelHeadType);
                headClip.gotoAndStop("cancel");
                LevelForShipClip(firstInQueue.shipType, headClip);

                headClip.addEventListener(MouseEvent.MOUSE_DOWN, switchToSelected);
                headClip.addEventListener(MouseEvent.MOUSE_LEAVE, switchToCancel);

                // When the head is merged with a waiting entry, index listIndex is skipped, so the
                // loop visits one extra index to fill the same slots, queue1 to
                // queue(shipTypesCount-2). With 7 type names, i runs 0–4 unmerged, or 0–5 skipping
                // listIndex when merged.
                int beginIndex = listIndex == -1 ? 0 : 1;

                int queueNumber = 1;
                for (int i = 0; i < shipTypesCount - 2 + beginIndex; i++)
                {
                    if (i != listIndex)
                    {
                        MovieClip curClip = mainClip.queueForShipMovieClip.getChildByName<MovieClip>("queue" + queueNumber).getChildByName<MovieClip>("icon");
                        MovieClip curClipButton = mainClip.queueForShipMovieClip.getChildByName<MovieClip>("queue" + queueNumber);
                        // Slots beyond the end of the queue are reset: the idle frame, an empty
                        // amount, and the click and press handlers removed.
                        if (i < queue._buildShipQueue.Count)
                        {
                            firstInQueue = queue._buildShipQueue[i];

                            curClipButton.addEventListener(MouseEvent.CLICK, OnCancelShipByType);
                            curClipButton.gotoAndStop("cancel");
                            LevelForShipClip(firstInQueue.shipType, curClipButton);

                            curClipButton.addEventListener(MouseEvent.MOUSE_DOWN, switchToSelected);
                            curClipButton.addEventListener(MouseEvent.MOUSE_LEAVE, switchToCancel);

                            // The space used by the head and every shown entry is summed and
                            // displayed as "+N" beside the fleet capacity. For example, Light1 x5
                            // with Space 1 plus Heavy1 x2 with Space 4 shows "+13".
                            shipCapacity += FleetInfo.GetShipCosts(firstInQueue.shipType).Space * firstInQueue.amount;
                            SetIconAndAmount(firstInQueue, curClip);
                        }
                        else
                        {
                            curClipButton.gotoAndStop("idle");
                            curClipButton.getChildByName<MovieClip>("unitAmount").gotoAndStop("show");
                            curClipButton.getChildByName<MovieClip>("unitAmount").getChildByName<TextField>("amount").text = string.Empty;
                            curClipButton.removeEventListener(MouseEvent.CLICK, OnCancelShipByType);
                            curClipButton.removeEventListener(MouseEvent.MOUSE_DOWN, switchToSelected);

                            curClipButton.addEventListener(MouseEvent.MOUSE_LEAVE, switchToCancel);

                            curClip.gotoAndStop("idle");
                        }
                        queueNumber++;
                    }
                }

                if (mainClip.shipYardSpecial.getChildByName<MovieClip>("fleetCap") != null)
                {
                    mainClip.shipYardSpecial.getChildByName<MovieClip>("fleetCap").getChildByName<TextField>("plus").text = "+" + shipCapacity;
                }
            }
            else
            {
                // With an empty queue, the "+" label is cleared, the head cancel and highlight
                // handlers are detached, and the panel goes idle.
                if (mainClip.shipYardSpecial.getChildByName<MovieClip>("fleetCap") != null)
                {
                    mainClip.shipYardSpecial.getChildByName<MovieClip>("fleetCap").getChildByName<TextField>("plus").text = string.Empty;
                }
                mainClip.queueForShipMovieClip.getChildByName<MovieClip>("iconSetHead").removeEventListener(MouseEvent.CLICK, OnCancelHeadType);
                mainClip.queueForShipMovieClip.getChildByName<MovieClip>("iconSetHead").removeEventListener(MouseEvent.MOUSE_DOWN, switchToSelected);
                mainClip.queueForShipMovieClip.getChildByName<MovieClip>("iconSetHead").removeEventListener(MouseEvent.MOUSE_LEAVE, switchToCancel);
                mainClip.queueForShipMovieClip.gotoAndStop("idle");
            }
        }
    }

    /// <summary>
    /// Установка клипа и количества иконок кораблей
    /// </summary>
    /// <param name="shipNode"></param>
    /// <param name="clip"></param>
    private void SetIconAndAmount(ShipNode shipNode, MovieClip clip)
    {
        // The icon frame is named after the ship type, and the amount goes into the unitAmount
        // sibling on the icon's parent. The clip passed in must therefore sit inside a clip that
        // has a unitAmount child.
        clip.gotoAndStop(shipNode.shipType.ToString());
        ((MovieClip)clip.parent).getChildByName<MovieClip>("unitAmount").gotoAndStop("show");
        ((MovieClip)clip.parent).getChildByName<MovieClip>("unitAmount").getChildByName<TextField>("amount").text = shipNode.amount.ToString();
    }

    /// <summary>
    /// Отмена самого верхнего корабля в очереди
    /// </summary>
    /// <param name="e"></param>
    private void OnCancelHeadType(CEvent e)
    {
        // The cancel sound plays on every click, but changes happen only with a non-empty queue
        // and CanAddOrCancelShips set. The server is told first, then the resources and queued
        // space are returned, and then the order time is reduced by the head node's Time.
        AudioListButton.container.Play(AudioListButton.container.cancel);
        if (queue.firstShipNode != null && CanAddOrCancelShips)
        {
            if (ws != null)
                if (ws.connected)
                    ws.Send("RemoveShip@" + queue.firstShipNode.shipType.ToString() + "@" + UniverseSystemInfo.UID);

            UnitCosts shipCosts = FleetInfo.GetShipCosts(queue.firstShipNode.shipType);
            ReturnResourse(shipCosts);

            // With no waiting entry of the head type, RemoveFirstInBuildShipQueue is used; with
            // one, RemoveInBuildShipQueue is used instead. This matches how the head count merges
            // the ship in progress with waiting ships of the same type.
            int listIndex = queue.FindIndexOfShipType(queue.firstShipNode.shipType);
            if (listIndex == -1)
            {
                EntityManager.GetInstance().TaskQueue.allShipOrderTime -= (int)queue.firstShipNode.Time;
                EntityManager.GetInstance().TaskQueue.RemoveFirstInBuildShipQueue(queue.firstShipNode.shipType);
            }
            else
            {
                EntityManager.GetInstance().TaskQueue.allShipOrderTime -= (int)queue.firstShipNode.Time;
                EntityManager.GetInstance().TaskQueue.RemoveInBuildShipQueue(queue.firstShipNode.shipType);
            }
            UpdateAllQueueIconAndAmount();
        }
        // If the queue is now empty, the panel goes idle and queueForShipMovieClip is released, so
        // the refresh methods stop drawing into it.
        if (queue.firstShipNode == null)
        {
            mainClip.queueForShipMovieClip.gotoAndStop("idle");
            mainClip.queueForShipMovieClip = null;
        }
    }

    /// <summary>
    /// Отмена выбранного корабля из очереди
    /// </summary>
    /// <param name="e"></param>
    private void OnCancelShipByType(CEvent e)
    {
        // The ship type is read from the current frame label of the slot's "icon" child, which
        // SetIconAndAmount set to the type name. A null or "idle" label marks an empty slot and
        // does nothing; any other label must parse as a ShipType.
        AudioListButton.container.Play(AudioListButton.container.cancel);
        MovieClip curIcon = ((MovieClip)((MovieClip)e.currentTarget).getChildByName<MovieClip>("icon"));
        string iconShipType = curIcon.currentLabel;
        if (CanAddOrCancelShips)
        {
            if (iconShipType != null && !iconShipType.Equals("idle"))
            {
                ShipType shipType = (ShipType)Enum.Parse(typeof(ShipType), iconShipType);
                UnitCosts shipCosts = FleetInfo.GetShipCosts(shipType);
                ReturnResourse(shipCosts);
                if (ws != null)
                    if (ws.connected)
                        ws.Send("RemoveShip@" + iconShipType + "@" + UniverseSystemInfo.UID);
                // Here resources are returned before the server is told, and the order time is
                // reduced by FleetInfo's build time for the type.
                EntityManager.GetInstance().TaskQueue.allShipOrderTime -= shipCosts.Time;
                EntityManager.GetInstance().TaskQueue.RemoveInBuildShipQueue(shipType);
                UpdateAllQueueIconAndAmount();
            }
        }
    }

    /// <summary>
    /// Нажатие на кнопку закончить сразу всю очередь кораблей
    /// </summary>
    /// <param name="e"></param>
    private void OnClickFinishAllFleet(CEvent e)
    {
        // Acts only when the button is in "selected", meaning it was pressed and not left. If the
        // player has enough res3 for the last computed cost, the click animation plays and
        // AfterClickFinish runs at "endClick"; otherwise the type and cost are passed to
        // ConditionsChecker.ProcessRequest.
        MovieClip clip = (MovieClip)e.currentTarget;
        if (clip.currentLabel.Equals("selected"))
        {
            AudioListButton.container.Play(AudioListButton.container.finish);
            UpgradeAnswerAdapter res = ConditionsChecker.CheckAvailableResources(ResourseType.res3, cost);

            if (res.mAnswer)
            {
                ((MovieClip)e.currentTarget).gotoAndPlay("click");
                ((MovieClip)e.currentTarget).addFrameScript("endClick", AfterClickFinish);
            }
            else
            {
                ConditionsChecker.ProcessRequest(ResourseType.res3, cost);
            }
        }
    }

    /// <summary>
    /// Uses cost as it stands when the animation ends, which the half-second refresh may have
    /// changed since the click. Nothing is done if adding and cancelling are disabled.
    /// </summary>
    private void AfterClickFinish(CEvent e)
    {
        if (CanAddOrCancelShips)
        {
            AdaptersManager.Instance().FinishShipQueue(cost);
        }
    }


    /// <summary>
    /// Нажатие на кнопку добавить в очередь одан корабль
    /// </summary>
    /// <param name="e"></param>
    private void FirstTouchShipBtnHandler(CEvent e)
    {
        // Ordering is blocked in visit mode. The coroutine is started by name so that switchToShow
        // can stop it by the same name.
        if (!UniverseSystemInfo.visit)
        {
            StartCoroutine("OrderShipOnHold", (MovieClip)e.currentTarget);
        }
    }

    /// <summary>
    /// Orders one ship at once, then repeats while the button stays "selected" and the tutorial has
    /// ended. The delay drops by 0.1 seconds per order, clamped to 0.1–0.5: 0.5, 0.4, 0.3, 0.2,
    /// 0.1, 0.1 and so on. During the tutorial each press orders exactly one ship.
    /// </summary>
    private IEnumerator OrderShipOnHold(MovieClip curClip)
    {
        curClip.gotoAndStop("selected");
        int count = 0;
        float speed = 0.5f;
        do
        {
            addShip1ToQueue(curClip);
            speed = 0.5f - 0.1f * count;
            speed = Mathf.Clamp(speed, 0.1f, 0.5f);
            count++;

            yield return new WaitForSeconds(speed);

        } while (curClip.currentLabel.Equals("selected") && TutorialBuildingManager.tutorEnded);
    }

    /// <summary>
    /// Добавление корабля в очередь
    /// </summary>
    /// <param name="clip"></param>
    private void addShip1ToQueue(MovieClip clip)
    {
        // The type comes from the name of the button's parent clip, which is named after the
        // ShipType. The sound plays on every call, but the ship is added only with enough res2, no
        // first ship being processed by AdaptersManager, and CanAddOrCancelShips set.
        AudioListButton.container.Play(AudioListButton.container.standard);
        ShipType type = (ShipType)Enum.Parse(typeof(ShipType), ((MovieClip)clip.parent).name);

        UpgradeAnswerAdapter res = ConditionsChecker.CheckAvailableResources(ResourseType.res2, FleetInfo.GetShipCosts(type).Cost);
        if (res.mAnswer)
        {

            if (!AdaptersManager.Instance().processingFirstInQueue)
            {
                if (CanAddOrCancelShips)
                {
                    // Before adding, any open ship info is closed and its selection cleared, the
                    // info panel idles, and the hologram is hidden.
                    if (mainClip.selectedInfoInShipYard != null)
                    {
                        mainClip.selectedInfoInShipYard.gotoAndStop("idle");
                        mainClip.selectedInfoInShipYard = null;
                        mainClip.openedInfoSY = false;
                    }


                    mainClip.shipYardSpecial.getChildByName<MovieClip>("infoBuilding").gotoAndPlay("idle");
                    ShipGologramContainer cont = BuildManager.buildingObjectControllList.Find(
                        elemList => elemList.GetType().Equals(typeof(ShipYardController))).GetComponentInChildren<ShipGologramContainer>();
                    cont.HidePrevGolo();
                    AddToQueue(type);
                    // During tutorial phase FirstFleet at step 3, the tutorial moves to step 4
                    // once the queued space reaches firstFleetCount.
                    if (TutorialBuildingManager.phase == TutorPhase.FirstFleet && TutorialBuildingManager.curStepNumber == 3 &&
                        UniverseSystemInfo.shipYardQueueAmount >= TutorialBuildingManager.firstFleetCount)
                    {
                        TutorialBuildingManager.manager.ScriptBuildFleetTutorial(4);
                    }
                }
            }

        }
        else
        {
            // When res2 is short, the same type and cost are passed to
            // ConditionsChecker.ProcessRequest and nothing is queued.
            ConditionsChecker.ProcessRequest(ResourseType.res2, FleetInfo.GetShipCosts(type).Cost);

        }
    }

    /// <summary>
    /// Removes the tutorial shield clip, moves the queue panel to the top child index so it draws
    /// above its siblings, and highlights its finish button every frame.
    /// </summary>
    public void SelectFinishBtn()
    {
        MovieClip parent = mainClip.shipYardSpecial;
        parent.removeChild(TutorFlashMenu.shieldClip);
        parent.setChildIndex(parent.getChildByName<MovieClip>("current1"), parent.numChildren - 1);
        mainClip.SelectBtnEachFrame(mainClip.shipYardSpecial.getChildByName<MovieClip>("current1").getChildByName<MovieClip>("finish"));
    }



    /// <summary>
    /// Добавление корабля в очередь
    /// </summary>
    /// <param name="shipType"></param>
    private void AddToQueue(ShipType shipType)
    {
        // Steps run in this order: hide the info panel and hologram, notify the server, open the
        // queue panel, subtract resources (which refreshes the build buttons), then queue the
        // ship. An empty queue takes the ship as firstShipNode and adds its time to
        // allShipOrderTime; otherwise AddToBuildShipQueue is called and allShipOrderTime is left
        // unchanged here.
        mainClip.shipYardSpecial.getChildByName<MovieClip>("infoBuilding").gotoAndStop("idle");
        ShipGologramContainer cont = BuildManager.buildingObjectControllList.Find(
          elemList => elemList.GetType().Equals(typeof(ShipYardController))).GetComponentInChildren<ShipGologramContainer>();
        cont.HidePrevGolo();

        UnitCosts shipCosts = FleetInfo.GetShipCosts(shipType);
        if (ws != null)
            if (ws.connected)
            {
                Debug.Log("Send ship request");
                ws.Send("AddShip@" + shipType.ToString() + "@" + UniverseSystemInfo.UID);
            }
        PlayAndShowQueueMovieClip();

        SubtractingResourse(shipCosts);

        if (EntityManager.GetInstance().TaskQueue.firstShipNode == null)
        {
            EntityManager.GetInstance().TaskQueue.AddFirstToShipQueue(shipType, shipCosts);
            EntityManager.GetInstance().TaskQueue.allShipOrderTime += shipCosts.Time;
        }
        else
        {
            EntityManager.GetInstance().TaskQueue.AddToBuildShipQueue(shipType, shipCosts);
        }
        UpdateAllQueueIconAndAmount();
    }

    /// <summary>
    /// Показ информации о выбранном корабле в верфи
    /// </summary>
    /// <param name="e"></param>
    private void showShip1Info(CEvent e)
    {
        // Only one info button at a time holds "selectedFix"; the previously selected one goes
        // back to idle. The ship type comes from the name of the button's parent clip.
        AudioListButton.container.Play(AudioListButton.container.standard);
        if (mainClip.selectedInfoInShipYard != null)
        {
            mainClip.selectedInfoInShipYard.gotoAndStop("idle");
        }

        ((MovieClip)e.currentTarget).gotoAndStop("selectedFix");
        mainClip.selectedInfoInShipYard = (MovieClip)e.currentTarget;

        ShipType type = (ShipType)Enum.Parse(typeof(ShipType), ((MovieClip)((MovieClip)e.currentTarget).parent).name);

        ShowAllShipInfo(type);
    }

    /// <summary>
    /// Состояние кнопки информации при наведении и возвращении курсора
    /// </summary>
    /// <param name="e"></param>
    private void switchInfoToSelected(CEvent e)
    {
        // The hover and leave states skip a button fixed in "selectedFix", so moving the pointer
        // does not clear the chosen ship.
        MovieClip current = ((MovieClip)e.currentTarget);
        if (current.currentLabel != "selectedFix")
        {
            current.gotoAndStop("selected");
        }
    }
    private void switchInfoToIdle(CEvent e)
    {
        MovieClip current = ((MovieClip)e.currentTarget);
        if (current.currentLabel != "selectedFix")
        {
            current.gotoAndStop("idle");
        }
    }

    /// <summary>
    /// Вычитание ресурса из хранилищ
    /// </summary>
    /// <param name="shipCosts"></param>
    private void SubtractingResourse(UnitCosts shipCosts)
    {
        // Adds the ship's Space to the queued space and deducts its Cost from TotalR2InStorages.
        // Every build button is then re-evaluated, because availability can change with either
        // value.
        UniverseSystemInfo.shipYardQueueAmount += shipCosts.Space;
        EntityManager.GetInstance().TotalR2InStorages = EntityManager.GetInstance().TotalR2InStorages - shipCosts.Cost;
        for (int i = 0; i < Enum.GetNames(typeof(ShipType)).Length; i++)
        {
            InitBuildButtonsForShipYard((ShipType)i);
        }
    }

    /// <summary>
    /// Возврат ресурса в хранилище
    /// </summary>
    /// <param name="shipCosts"></param>
    private void ReturnResourse(UnitCosts shipCosts)
    {
        // The exact reverse of SubtractingResourse, followed by the same refresh of every build
        // button.
        UniverseSystemInfo.shipYardQueueAmount -= shipCosts.Space;
        EntityManager.GetInstance().TotalR2InStorages = EntityManager.GetInstance().TotalR2InStorages + shipCosts.Cost;

        for (int i = 0; i < Enum.GetNames(typeof(ShipType)).Length; i++)
        {
            InitBuildButtonsForShipYard((ShipType)i);
        }
    }

    /// <summary>
    /// Opens the panel only when it is not already open, so later orders do not replay its show
    /// animation. Reaching its "end" label then starts the repeating refresh through
    /// startInvokeForQueue.
    /// </summary>
    public void PlayAndShowQueueMovieClip()
    {
        if (mainClip.queueForShipMovieClip == null)
        {
            mainClip.shipYardSpecial.getChildByName<MovieClip>("current1").gotoAndPlay("show");
            AudioListMenu.container.Play(AudioListMenu.container.open);

            mainClip.queueForShipMovieClip = mainClip.shipYardSpecial.getChildByName<MovieClip>("current1");
            mainClip.openedQueueSY = true;
        }
    }

    /// <summary>
    /// показ информации о выбранном корабле
    /// </summary>
    /// <param name="shipType"></param>
    private void ShowAllShipInfo(ShipType shipType)
    {
        // Shows the ship hologram and its stats. The HP and DPS bars are drawn against Heavy3's
        // values at the same research levels, which are passed in as the bar maximum.
        ShipGologramContainer cont = BuildManager.buildingObjectControllList.Find(
          elemList => elemList.GetType().Equals(typeof(ShipYardController))).GetComponentInChildren<ShipGologramContainer>();
        cont.ShowShip(shipType);
        UnitCosts unitCosts = FleetInfo.GetShipCosts(shipType);
        UnitParam param = FleetInfo.GetShipParam(shipType, UniverseSystemInfo.researchsLevels);
        UnitParam maxParamInShip = FleetInfo.GetShipParam(ShipType.Heavy3, UniverseSystemInfo.researchsLevels);

        mainClip.shipYardSpecial.getChildByName<MovieClip>("infoBuilding").gotoAndPlay("show");
        AudioListMenu.container.Play(AudioListMenu.container.open);
        mainClip.openedInfoSY = true;
        MovieClip topInfoClip = mainClip.shipYardSpecial.getChildByName<MovieClip>("infoBuilding");

        topInfoClip.getChildByName<MovieClip>("defenceType").gotoAndStop(param.armorType.ToString());
        topInfoClip.getChildByName<MovieClip>("armTxt").getChildByName<TextField>("txt").text = I2.Loc.ScriptLocalization.Interface.armor_type_parameter;
        topInfoClip.getChildByName<MovieClip>("target1").gotoAndStop(param.attackType.ToString());
        topInfoClip.getChildByName<MovieClip>("targTxt").getChildByName<TextField>("txt").text = I2.Loc.ScriptLocalization.Interface.attack_type_parameter;
        topInfoClip.getChildByName<MovieClip>("spaceTxt").getChildByName<TextField>("space").text = unitCosts.Space.ToString();
        topInfoClip.getChildByName<MovieClip>("spaceTxt").getChildByName<TextField>("SPACEtXT").text = I2.Loc.ScriptLocalization.Interface.space_parameter + ":";
        topInfoClip.getChildByName<MovieClip>("buildTime").getChildByName<TextField>("timeCost").text = Converter.timeFormatShortWithSeconds(unitCosts.Time);
    
        string hp = I2.Loc.ScriptLocalization.Interface.hp_parameter + ": " + param.HP;
        string dps = I2.Loc.ScriptLocalization.Interface.dps_parameter + ": " + param.DPS;
        MainMovieClipBehaviour.initializeIndicator(topInfoClip.getChildByName<MovieClip>("bar1"), hp, "hp", param.HP, maxParamInShip.HP);
        MainMovieClipBehaviour.initializeIndicator(topInfoClip.getChildByName<MovieClip>("bar2"), dps, "dps", param.DPS, maxParamInShip.DPS);
    }

    /// <summary>
    /// список открытия кораблей на новом уровне и их иконки
    /// </summary>
    /// <param name="curControll"></param>
    /// <param name="unlocks"></param>
    public static void initUnlock(AbstractEconomicsObjectController curControll, MovieClip unlocks)
    {
        // Collects up to two ship types whose required level equals the controller's next level,
        // in enum order. Unfilled entries keep the default value 0, and an entry of 0 counts as
        // empty, so the type with value 0 is never shown. The unlock3 slot always idles.
        ShipType[] list = new ShipType[2];
        int listCount = 0;
        for (int i = 0; i < Enum.GetNames(typeof(ShipType)).Length; i++)
        {
            if (curControll.Model.Level + 1 == FleetInfo.GetShipRequeredLevel((ShipType)i) && listCount < 2)
            {
                list[listCount] = (ShipType)i;
                listCount++;
            }
        }

        if (list[0] == 0 && list[1] == 0)
        {
            unlocks.gotoAndStop("idle");
        }
        else
        {
            unlocks.gotoAndStop("visible");
            unlocks.getChildByName<MovieClip>("unlock3").gotoAndStop("idle");
            unlocks.getChildByName<TextField>("unlocks").text = I2.Loc.ScriptLocalization.Interface.unlocks;

            for (int i = 0; i < 2; i++)
            {
                if (list[i] != 0)
                {
                    unlocks.getChildByName<MovieClip>("unlock" + (i + 1)).gotoAndStop(list[i].ToString());
                }
                else
                {
                    unlocks.getChildByName<MovieClip>("unlock" + (i + 1)).gotoAndStop("idle");
                }
            }
        }
    }

    /// <summary>
    /// Выбранное состояние кнопки добавления корабля
    /// </summary>
    /// <param name="e"></param>
    private void switchToSelected(CEvent e)
    {
        // Press state for the queue slot buttons; it is ignored in visit mode.
        if (!UniverseSystemInfo.visit)
        {
            ((MovieClip)e.currentTarget).gotoAndStop("selected");
        }
    }

    /// <summary>
    /// Состояние кнопки отмены постройки корабля при наведении
    /// </summary>
    /// <param name="e"></param>
    private void switchToCancel(CEvent e)
    {        
        // On leave, only a "selected" slot goes back to "cancel"; idle slots stay as they are.
        if (!UniverseSystemInfo.visit)
        {
            MovieClip current = (MovieClip)e.currentTarget;
            if (current.currentLabel == "selected")
                current.gotoAndStop("cancel");
        }
    }

    private void switchToShow(CEvent e)
    {
        // A click or leave on a build button stops the hold-to-order coroutine and then restores
        // the button's "show" frame.
        StopCoroutine("OrderShipOnHold");
        ((MovieClip)e.currentTarget).gotoAndStop("show");
    }

    /// <summary>
    /// Состояния кнопки закончить сразу при наведении
    /// </summary>
    /// <param name="e"></param>
    private void switchToSelectedFinish(CEvent e)
    {
        // A press moves the finish button from idle to selected, and switchToIdle undoes that on
        // leave. A click after leaving therefore fails the "selected" check in
        // OnClickFinishAllFleet.
        MovieClip current = (MovieClip)e.currentTarget;
        if (current.currentLabel.Equals("idle"))
        {
            ((MovieClip)e.currentTarget).gotoAndStop("selected");
        }
    }
    private void switchToIdle(CEvent e)
    {
        MovieClip current = (MovieClip)e.currentTarget;
        if (current.currentLabel.Equals("selected"))
        {
            ((MovieClip)e.currentTarget).gotoAndStop("idle");
        }
    }

    //WEB-Socket//

    IEnumerator StartWebSocket()
    {
        // Creates a socket, runs its dispatcher as a coroutine, connects and waits. On success it
        // clears the error flag, subscribes the handlers, sends an immediate Tick, and resets the
        // touch time and tick counter. The reconnect button is allowed 5 seconds after the attempt
        // ends, whatever its outcome.
        ws = new WebSocket();
        connecting = true;
        canTryConnecAgain = false;
        StartCoroutine(ws.Dispatcher());
        ws.Connect(url);

        yield return ws.Wait();

        if (ws.exception != null)
        {
            Debug.Log("An exception occured when connecting: " + ws.exception);
        }

        Debug.Log("Connected? : " + ws.connected);

        if (ws.connected)
        {
            UniverseSystemInfo.wasSocketError = false;
            ws.OnTextMessageRecv += OnStringReceived;
            ws.OnDisconnect += OnDisconnect;
            ws.Send("Tick@" + timer + "@" + UniverseSystemInfo.UID);
            UniverseSystemInfo.LastTouchTime = DateTime.UtcNow;
            tickCounter = 0;
        }

        connecting = false;
        yield return new WaitForSeconds(5);
        canTryConnecAgain = true;
    }

    IEnumerator ConnectRepeate()
    {
        // Started when the app resumes. It differs from StartWebSocket in three ways: it sets the
        // error flag on exception, leaves the flag as it is on success, and resets neither
        // tickCounter nor canTryConnecAgain.
        ws = new WebSocket();
        StartCoroutine(ws.Dispatcher());

        connecting = true;
        ws.Connect(url);
        yield return ws.Wait();
        if (ws.exception != null)
        {
            Debug.LogError("An exception occured when connecting: " + ws.exception);
            UniverseSystemInfo.wasSocketError = true;
        }

        Debug.Log("Connected? : " + ws.connected);

        if (ws.connected)
        {
            ws.OnTextMessageRecv += OnStringReceived;
            ws.OnDisconnect += OnDisconnect;
            ws.Send("Tick@" + timer + "@" + UniverseSystemInfo.UID);
            UniverseSystemInfo.LastTouchTime = DateTime.UtcNow;
        }
        connecting = false;
    }

    private void OnStringReceived(string msg)
    {
        // Messages are split on '@'. A first field of "false" raises the socket error flag, and
        // "online" resets the tick counter, which keeps the no-reply check from firing. Any other
        // message is ignored.
        string[] param = msg.Split(new char[] { '@' });
        if (param[0].Equals("false"))
        {
            Debug.Log("From server -> " + msg);
            UniverseSystemInfo.wasSocketError = true;
        }
        if (param[0].Equals("online"))
        {
            tickCounter = 0;
        }
    }

    private void OnDisconnect()
    {
        // Raises the error flag only if it is not already set, so OnGUI can show the reconnect
        // button.
        if (!UniverseSystemInfo.wasSocketError)
        {
            UniverseSystemInfo.wasSocketError = true;
            Debug.LogError("Server propal");
        }
    }

    public void OnApplicationPause(bool p)
    {
        // On pause, the connect coroutines stop and the socket closes with a reason that carries
        // the UID; the handlers are then unsubscribed and the reference dropped. On resume, any
        // running ConnectRepeate stops and a fresh one starts.
        if (p)
        {
            if (ws != null)
            {
                Debug.Log("Close old socket");
                StopCoroutine("StartWebSocket");
                StopCoroutine("ConnectRepeate");
                ws.Close(WebSocket.CloseEventCode.CloseEventCodeNormalClosure, "CloseOnPause@0@" + UniverseSystemInfo.UID);
                ws.OnTextMessageRecv -= OnStringReceived;
                ws.OnDisconnect -= OnDisconnect;
                ws = null;
            }
        }
        else
        {
            Debug.Log("stop other try socket");
            StopCoroutine("ConnectRepeate");
            Debug.Log("Try new socket");
            StartCoroutine("ConnectRepeate");
        }
    }

    void Update()
    {
        // Any left click counts as activity for the four-minute check below.
        if (Input.GetMouseButtonDown(0))
        {
            UniverseSystemInfo.LastTouchTime = DateTime.UtcNow;
        }
        timer += Time.deltaTime;
        // Once more than 5 seconds have accumulated, the tick counter increments. A Tick is sent
        // only if the socket is connected and the last touch was under 4 minutes ago, but the
        // counter still grows when nothing is sent.
        if (timer > 5.0f)
        {
            tickCounter++;
            var delta = DateTime.UtcNow - UniverseSystemInfo.LastTouchTime;
            bool active = delta.TotalMinutes < 4;
            if (ws != null && ws.connected && active)
            {
                ws.Send("Tick@" + timer + "@" + UniverseSystemInfo.UID);
            }
            timer = 0.0f;
        }
        // With more than 10 ticks and no "online" reply, the error flag is set, but only after
        // canTryConnecAgain allows the reconnect button.
        if (tickCounter > 10 && canTryConnecAgain && !UniverseSystemInfo.wasSocketError)
        {
            UniverseSystemInfo.wasSocketError = true;
        }
    }

    /// <summary>
    /// Базовый график исследований шипов
    /// </summary>
    public static void LevelForShipClip(ShipType type, MovieClip curClip)
    {
        // The research level is looked up by the ship's research id, and the resLevel clip stops
        // at the frame found for its "idle" label, offset by that level.
        int level = UniverseSystemInfo.researchsLevels[FleetInfo.shipResearchIdentificator[type]];
        MovieClip curClip2 = curClip.getChildByName<MovieClip>("resLevel");
        curClip2.gotoAndStop(curClip2.getFrameLabel("idle") + level);
    }

    /// <summary>
    /// График исследований в бой шипов
    /// </summary>
    public static void LevelForShipClipInBattle(ShipType type, MovieClip curClip)
    {
        // Battle variant of LevelForShipClip: it reads the attacker's research levels and leaves
        // the clip unchanged when the levels are absent or lack the ship's id.
        if (UniverseSystemInfo.attackerResearchLevels != null && UniverseSystemInfo.attackerResearchLevels.ContainsKey(FleetInfo.shipResearchIdentificator[type]))
        {
            int level = UniverseSystemInfo.attackerResearchLevels[FleetInfo.shipResearchIdentificator[type]];
            MovieClip curClip2 = curClip.getChildByName<MovieClip>("resLevel");
            curClip2.gotoAndStop(curClip2.getFrameLabel("idle") + level);
        }
    }

    /// <summary>
    /// График исследований в бой адмиралов
    /// </summary>
    public static void LevelForCapClipInBattle(CapitanType type, MovieClip curClip)
    {
        // The same lookup for captain types, using CapitanInfo's research ids and the attacker's
        // levels.
        if (UniverseSystemInfo.attackerResearchLevels != null && UniverseSystemInfo.attackerResearchLevels.ContainsKey(CapitanInfo.shipResearchIdentificator[type]))
        {
            int level = UniverseSystemInfo.attackerResearchLevels[CapitanInfo.shipResearchIdentificator[type]];
            MovieClip curClip2 = curClip.getChildByName<MovieClip>("resLevel");
            curClip2.gotoAndStop(curClip2.getFrameLabel("idle") + level);
        }
    }

    void OnGUI()
    {
        // The reconnect button is drawn when the error flag is set, or when a socket exists but is
        // disconnected or faulted. It is not drawn while a connect is in progress or before
        // canTryConnecAgain, and it appears as a 520×250 rectangle centered on screen.
        if (UniverseSystemInfo.wasSocketError || (ws != null && (!ws.connected || ws.exception != null)))
        {
            if (!connecting)
            {
                if (canTryConnecAgain && GUI.Button(new Rect(Screen.width / 2 - 260, Screen.height / 2 - 125, 520, 250),
                    string.Empty, customButton))
                {
                    AudioListButton.container.Play(AudioListButton.container.standard);
                    AdaptersManager.Instance().loadUpdateOnResume();//запрос при рестарте
                    // After requesting fresh data, the old socket's handlers are removed before it
                    // is closed and dropped. Both connect coroutines are then stopped before
                    // StartWebSocket starts again.
                    if (ws != null)
                    {
                        ws.OnTextMessageRecv -= OnStringReceived;
                        ws.OnDisconnect -= OnDisconnect;
                        ws.Close(WebSocket.CloseEventCode.CloseEventCodeNotSpecified, "Before restart.");
                        ws = null;
                    }
                    StopCoroutine("ConnectRepeate");
                    StopCoroutine("StartWebSocket");
                    StartCoroutine("StartWebSocket");
                }
            }
        }
    }
}
