/*
 * Shows a two-tab panel, global leaderboard and league board, as a SWF MovieClip on the quick
 * menu's stage, and keeps one static instance for other scripts. ShowBoardsMenu plays the "anim"
 * label, and its "switch" frame script opens the leaderboard tab. Each tab either reuses its
 * cached server data or POSTs a form and parses the JSON reply. It then jumps the clip to "end" or
 * "end2", whose frame scripts InitLeaders and InitLeagues fill the text fields. The isMenuOpen
 * flag keeps a late server reply from reopening a closed panel, and Update closes the panel on a
 * click outside its rect.
 */
using UnityEngine;
using System.Collections;
using pumpkin.display;
using pumpkin.text;
using System;
using I2.Loc;
using pumpkin.events;

public class LeaderBoardsManger : MonoBehaviour
{
	/// <summary>
	/// Which tab is active; InitLeaderBoardsLabels reads it to decide which tab label is selected
	/// and which one is clickable.
	/// </summary>
	public enum LeaderBoardsTabEnum
	{
		leaderboard,
		league
	}

    public QuickMenuHandlerScript quickMenu;
    private Stage stage;
    private MovieClip boardsMovieClip;

    /// <summary>
    /// Set in Awake, so GetInstance returns null until some instance has woken, and the last one to
    /// wake afterwards.
    /// </summary>
    private static LeaderBoardsManger _leaderBoardsManager;

    //--------------------------------
    public LeaderBoardsScore leaderBoardsData;
    public LeagueBoardsScore leagueBoardsData;
    /// <summary>
    /// Load time of leaderBoardsData in whole seconds, from DateTime.Now.Ticks (100 ns units,
    /// divided by 10000 then 1000). The cache age is measured against it.
    /// </summary>
    public long loadLeaderTime;
    /// <summary>
    /// Same seconds scale as loadLeaderTime, but for leagueBoardsData.
    /// </summary>
    public long loadLeagueTime;

    /// <summary>
    /// True from opening until HideLeaderBoards. Show methods check it, so a reply that arrives
    /// after closing is stored but not displayed.
    /// </summary>
    private bool isMenuOpen;
    private CameraFly camFly;
    private MovieClip currentTab;
    private LeaderBoardsTabEnum curLeadTab = LeaderBoardsTabEnum.leaderboard;
    /// <summary>
    /// Zero-based page of the leaderboard; minusPage/plusPage may push it out of range, and
    /// InitLeaders wraps it back before use.
    /// </summary>
    private int currentPage = 0;
    private int NUMBER_OF_SLOTS = 10;//количество позиций на странице
    private static int MAX_LEAGUE = 5; //максимальная лига
    //-------------------------
    public static LeaderBoardsManger GetInstance()
    {
        return _leaderBoardsManager;
    }

    void Awake()
    {
        _leaderBoardsManager = this;
    }

    void Start()
    {
		// Needs quickMenu assigned and its parent carrying a CameraFly; ShowBoardsMenu and Update
		// use camFly without a null check.
		stage = quickMenu.stage;
        camFly = quickMenu.transform.parent.GetComponent<CameraFly>();

        boardsMovieClip = new MovieClip(UISizeFixer.swfPath + "leaderboard");
        // Centres the clip and scales it uniformly to screen height against a 1536-pixel design
        // height; for example a 768-pixel-tall screen gives scale 0.5.
        boardsMovieClip.x = Screen.width / 2 ;
        boardsMovieClip.y = Screen.height / 2 ;
        boardsMovieClip.scaleX = Screen.height / 1536f;
        boardsMovieClip.scaleY = Screen.height / 1536f;
        boardsMovieClip.looping = false;
        boardsMovieClip.gotoAndStop("idle");
        // Frame scripts drive the flow: reaching "switch" during the open animation loads the
        // leaderboard, and stopping on "end"/"end2" fills the leaderboard or league layout.
        boardsMovieClip.addFrameScript("switch", Switch_menu);
        boardsMovieClip.addFrameScript("end", InitLeaders);
        boardsMovieClip.addFrameScript("end2", InitLeagues);
		
		// Runs with curLeadTab at its default leaderboard value, so the league tab label starts
		// out as the clickable one.
		InitLeaderBoardsLabels();
    }

	/// <summary>
	/// Ignored while the camera is flying. Otherwise it blocks camera presses, puts the clip on the
	/// stage and plays the opening animation, which later reaches the "switch" frame.
	/// </summary>
	public void ShowBoardsMenu()
	{
        if (!camFly.flying)
        {
            camFly.isCanPress = false;
			stage.addChild(boardsMovieClip);
			boardsMovieClip.gotoAndPlay("anim");			
            AudioListButton.container.Play(AudioListButton.container.standard);
			AudioListMenu.container.Play(AudioListMenu.container.open);	
        }
	}
    //------------------------------
    public void Switch_menu(CEvent e)
    {
        isMenuOpen = true;
        boardsMovieClip.gotoAndStop("loading");        
        InitLeaderBoards(new MouseEvent(MouseEvent.CLICK));        
    }


    /// <summary>
    /// Click handler of the leaderboard tab label and first tab on open. It shows "loading", then
    /// displays cached data or fetches fresh data.
    /// </summary>
    public void InitLeaderBoards(CEvent e)
    {
        long now = (long)(DateTime.Now.Ticks / 10000L / 1000.0);// время в секундах        
        isMenuOpen = true;
        AudioListButton.container.Play(AudioListButton.container.standard);

        boardsMovieClip.gotoAndStop("loading");

        curLeadTab = LeaderBoardsTabEnum.leaderboard;
        InitLeaderBoardsLabels();

        // Refetch when nothing is cached or the cache is at least timeToUpdate seconds old; e.g.
        // loaded at 1000, timeToUpdate 300, now 1300 gives age 300, so it reloads.
        if (leaderBoardsData == null || now - loadLeaderTime >= leaderBoardsData.timeToUpdate)
        {
            LoadLeaderBoardsFromServer(ShowLeaderBoards);
        }
        else
        {
            ShowLeaderBoards();
        }
    }

	/// <summary>
	/// Click handler of the league tab label; it works like InitLeaderBoards but uses the league
	/// cache and the "end2" layout.
	/// </summary>
	public void InitLeagueBoards(CEvent e)
	{
		long now = (long)(DateTime.Now.Ticks / 10000L / 1000.0);// время в секундах        
		isMenuOpen = true;
		AudioListButton.container.Play(AudioListButton.container.standard);
		
		stage.addChild(boardsMovieClip);
        boardsMovieClip.gotoAndStop("loading");
		
        curLeadTab = LeaderBoardsTabEnum.league;
        InitLeaderBoardsLabels();

		// The league cache also expires when its age reaches timeToRefresh, so a league countdown
		// reaching zero forces a reload even if timeToUpdate has not passed.
		if (leagueBoardsData == null || now - loadLeagueTime >= leagueBoardsData.timeToUpdate ||
            now - loadLeagueTime >= leagueBoardsData.timeToRefresh)
		{
            LoadLeagueBoardsFromServer(ShowLeagueBoards);
		}
		else
		{
			ShowLeagueBoards();
		}
	}

    /// <summary>
    /// Starts the request coroutine on this MonoBehaviour; the callback runs only after a
    /// successful reply.
    /// </summary>
    private void LoadLeaderBoardsFromServer(Action ShowLeaderBoards)
	{
		StartCoroutine(LoadLeaderBoardsFromServer_C(ShowLeaderBoards));
	}
	
	IEnumerator LoadLeaderBoardsFromServer_C(Action ShowLeaderBoards)
    {
        // The request URL is the balanser base address with the endpoint name appended, posted
        // with the user id and client version.
        string url = UniverseSystemInfo.balanser + "getLeaderBoard";
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
		form.AddField("version", UniverseSystemInfo.version);
        WWW www = new WWW(url, form);
        // Suspends the coroutine until the WWW request finishes.
        yield return www;
        Debug.Log(www.text);
        // Only a reply without error replaces the cache, resets the load time and shows the board;
        // on error nothing changes and the clip stays on "loading".
        if (www.error == null)
        {
            leaderBoardsData =  LitJson.JsonMapper.ToObject<LeaderBoardsScore >(www.text);
            loadLeaderTime = (long)(DateTime.Now.Ticks / 10000L / 1000.0);
            ShowLeaderBoards();
        }
    }

	private void LoadLeagueBoardsFromServer(Action ShowLeagueBoards)
	{
		StartCoroutine(LoadLeagueBoardsFromServer_C(ShowLeagueBoards));
	}
	
	IEnumerator LoadLeagueBoardsFromServer_C(Action ShowLeagueBoards)
    {
        // Same request pattern as the leaderboard, plus the user's current league, which selects
        // which league board the server returns.
        string url = UniverseSystemInfo.balanser + "getLeagueBoard";
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("league", UniverseSystemInfo.userLeague);
		form.AddField("version", UniverseSystemInfo.version);
		Debug.Log("LEAGUE - " + UniverseSystemInfo.userLeague);
        WWW www = new WWW(url, form);
        yield return www;
        Debug.Log(www.text);
        // A reply whose body is exactly "maintenance" is treated like an error: the cache is not
        // replaced and nothing is shown.
        if (www.error == null && !www.text.Equals("maintenance"))
        {
            leagueBoardsData =  LitJson.JsonMapper.ToObject<LeagueBoardsScore >(www.text); 
            loadLeagueTime = (long)(DateTime.Now.Ticks / 10000L / 1000.0);
            ShowLeagueBoards();
        }
    }

	/// <summary>
	/// Jumping to "end" fires the InitLeaders frame script, which does the actual filling; it is
	/// skipped once the menu has been closed.
	/// </summary>
	private void ShowLeaderBoards()
	{
        if (isMenuOpen)
        {
            Debug.Log("Show LEADERBOARDS");
            boardsMovieClip.gotoAndStop("end");
        }
	}

    private void ShowLeagueBoards()
    {
        if (isMenuOpen)
        {
            Debug.Log("Show LEAGUEBOARDS");
            // Re-adds the clip to the stage before jumping to "end2", whose frame script
            // InitLeagues fills the league layout.
            stage.addChild(boardsMovieClip);
			boardsMovieClip.gotoAndStop("end2");
        }
    }

    //---------------------------

    private void InitLeaders(CEvent e)
    {
        // Does nothing unless the clip is on the stage and data exists. It is reached from the
        // "end" frame script and directly from the page buttons.
        if (stage.contains(boardsMovieClip) && leaderBoardsData != null)
        {
            boardsMovieClip.getChildByName<MovieClip>("playersTxt").getChildByName<TextField>("players").text = ScriptLocalization.Map_Combat.map_players;
            boardsMovieClip.getChildByName<TextField>("refreshTxt").text = ScriptLocalization.League.leagueboards_refresh;

            long now = (long)(DateTime.Now.Ticks / 10000L / 1000.0);

            // Countdown to cache expiry: timeToUpdate minus seconds since loading; e.g. 600 − (now
            // − load = 120) shows 480 seconds.
            boardsMovieClip.getChildByName<TextField>("refteshTime").text = Converter.timeFormatExtraShort((int)(leaderBoardsData.timeToUpdate - (now - loadLeaderTime)));

            MovieClip back = boardsMovieClip.getChildByName<MovieClip>("back");
            back.gotoAndStop("idle");
            // Removing before adding keeps each page button at one click listener, since this
            // method reruns on every page turn.
            back.removeEventListener(MouseEvent.CLICK, minusPage);
            back.addEventListener(MouseEvent.CLICK, minusPage);
            MainMovieClipBehaviour.AddSelectionOnButton(back);

            MovieClip forward = boardsMovieClip.getChildByName<MovieClip>("forward");
            forward.gotoAndStop("idle");
            forward.removeEventListener(MouseEvent.CLICK, plusPage);
            forward.addEventListener(MouseEvent.CLICK, plusPage);
            MainMovieClipBehaviour.AddSelectionOnButton(forward);

            // Index of the last page, zero-based; 25 entries give (24)/10 = 2, i.e. three pages.
            // An empty list gives (−1)/10 = 0 in C#, so "1/1".
            int lastPage = (leaderBoardsData.top.Count - 1) / NUMBER_OF_SLOTS;
            // Wraps the page: −1 (minusPage from page 0) becomes the last page, and a page past
            // the end wraps by modulo to the start; e.g. with lastPage 2, page 3 becomes 0.
            currentPage = currentPage >= 0 ? currentPage % (lastPage + 1) : lastPage;
            boardsMovieClip.getChildByName<MovieClip>("pageNumber").getChildByName<TextField>("pageNum").text = (currentPage + 1) + "/" + (lastPage + 1);

            // NUMBER_OF_SLOTS rows match the position1..position10 clips.
            for (int i = 0; i < NUMBER_OF_SLOTS; i++)
            {
                MovieClip position = boardsMovieClip.getChildByName<MovieClip>("position" + (i + 1));
                // Absolute index into top is i + 10·page; e.g. page 1, row 3 shows entry 13 with
                // place text "14."; rows past the list end are made invisible.
                if (i + NUMBER_OF_SLOTS * currentPage < leaderBoardsData.top.Count)
                {
                    position.alpha = 1;
                    // myPosition is compared as a zero-based index; the player's own row gets the
                    // "you" frame and no view button.
                    if (leaderBoardsData.myPosition == i + NUMBER_OF_SLOTS * currentPage)
                    {
                        position.gotoAndStop("you");
                    }
                    else
                    {
                        position.gotoAndStop("idle");
                        //view
                        AddSelectionOnButton_idle(position.getChildByName<MovieClip>("view"));
                        // The view button stores the absolute top index, which
                        // visitFromLeaderBoard reads back to pick the player.
                        position.getChildByName<MovieClip>("view").userData = i + NUMBER_OF_SLOTS * currentPage;
                        position.getChildByName<MovieClip>("view").addEventListener(MouseEvent.CLICK, visitFromLeaderBoard);
                    }
                    position.getChildByName<TextField>("placeText").text = (i + 1 + NUMBER_OF_SLOTS * currentPage) + ".";
                    position.getChildByName<TextField>("playerName").text = leaderBoardsData.top[i + NUMBER_OF_SLOTS * currentPage].name.ToUpper();
                    position.getChildByName<TextField>("ratingText").text = leaderBoardsData.top[i + NUMBER_OF_SLOTS * currentPage].rat.ToString();
                    position.getChildByName<MovieClip>("leaguePic").gotoAndStop("league" + leaderBoardsData.top[i + NUMBER_OF_SLOTS * currentPage].league.ToString());
                }
                else
                {
                    position.alpha = 0;
                }
            }
            // Neighbours are the entries around the player; the nested clip has a position child
            // for each neighbour, and places come from each entry's zero-based pos.
            if (leaderBoardsData.neighbors != null && leaderBoardsData.neighbors.Count > 0)
            {
                MovieClip neighbors = boardsMovieClip.getChildByName<MovieClip>("neighbors");
                neighbors.gotoAndStop("idle");
                for (int j = 0; j < leaderBoardsData.neighbors.Count; j++)
                {
                    MovieClip position = neighbors.getChildByName<MovieClip>("position" + (j + 1));
                    if (leaderBoardsData.myPosition == leaderBoardsData.neighbors[j].pos)
                    {
                        position.gotoAndStop("you");
                    }
                    else
                    {
                        position.gotoAndStop("idle");
                        //view
                        AddSelectionOnButton_idle(position.getChildByName<MovieClip>("view"));
                        // Here userData is the index within the neighbours list, not the rank;
                        // visitFromLeaderBoard_Neighbors resolves it.
                        position.getChildByName<MovieClip>("view").userData = j;
                        position.getChildByName<MovieClip>("view").addEventListener(MouseEvent.CLICK, visitFromLeaderBoard_Neighbors);
                    }
                    position.getChildByName<TextField>("placeText").text = (leaderBoardsData.neighbors[j].pos + 1) + ".";
                    position.getChildByName<TextField>("playerName").text = leaderBoardsData.neighbors[j].name.ToUpper();
                    position.getChildByName<TextField>("ratingText").text = leaderBoardsData.neighbors[j].rat.ToString();
                    position.getChildByName<MovieClip>("leaguePic").gotoAndStop("league" + leaderBoardsData.neighbors[j].league.ToString());
                }
            }
            else
            {
                // With no neighbour data, the neighbours block is left on its "loading" frame.
                boardsMovieClip.getChildByName<MovieClip>("neighbors").gotoAndStop("loading");
            }
        }
    }

    /// <summary>
    /// Fills the league layout from leagueBoardsData: badges, countdowns, a 250-step progress bar
    /// with promotion/relegation markers, a result state, the top five and up to five neighbours.
    /// </summary>
    private void InitLeagues(CEvent e)
    {
        if (stage.contains(boardsMovieClip) && leagueBoardsData != null)
        {
            // Re-stopping on "end2" re-fires this frame script, so it is only done when the clip
            // is not already on "end2".
            if (boardsMovieClip.currentLabel == null || !boardsMovieClip.currentLabel.Equals("end2"))
                boardsMovieClip.gotoAndStop("end2");
            boardsMovieClip.getChildByName<TextField>("refreshTxt").text = ScriptLocalization.League.leagueboards_refresh;
            boardsMovieClip.getChildByName<TextField>("earnedTxt").text = ScriptLocalization.League.leagueboards_explain;
            boardsMovieClip.getChildByName<TextField>("rewardText").text = ScriptLocalization.Interface.reward + ":";
            boardsMovieClip.getChildByName<TextField>("points").text = leagueBoardsData.tokens.ToString();

            long now = (long)(DateTime.Now.Ticks / 10000L / 1000.0);

            boardsMovieClip.getChildByName<TextField>("refteshTime").text = Converter.timeFormatExtraShort((int)(leagueBoardsData.timeToUpdate - (now - loadLeagueTime)));

            int leag = leagueBoardsData.league;
            // Stores the league reported by the server in UniverseSystemInfo, so the next league
            // request sends it.
            UniverseSystemInfo.SetLeague(leagueBoardsData.league);

            MovieClip leagueBadge = null;
            // Fills three badges: i=0 puts league+1 into leagueBadge3, i=1 the current league into
            // leagueBadge2, and i=2 league−1 into leagueBadge1; e.g. league 5 turns leagueBadge3
            // "off" because 6 exceeds MAX_LEAGUE.
            for (int i = 0; i < 3; i++)
            {
                int badgeLeag = leag - (i - 1);
                leagueBadge = boardsMovieClip.getChildByName<MovieClip>("leagueBadge" + (3 - i));
                if (badgeLeag > 0 && badgeLeag <=  MAX_LEAGUE)
                {
                    leagueBadge.gotoAndStop("league" + badgeLeag);
                    leagueBadge.getChildByName<TextField>("txt").text = LocalizationManager.GetTermTranslation("League/league_name_" + badgeLeag);
                }
                else
                {
                    leagueBadge.gotoAndStop("off");
                }
            } 

            boardsMovieClip.getChildByName<TextField>("seasonTxt").text = ScriptLocalization.League.league_end_in;
            // Season countdown: timeToRefresh minus seconds since the league data was loaded.
            boardsMovieClip.getChildByName<TextField>("timer").text = Converter.timeFormatShort(leagueBoardsData.timeToRefresh - (int)(now - loadLeagueTime));

            // Reads top[0], so it needs at least one top entry; the added 0.001 keeps the bar's
            // denominator above zero when the top rating equals leastPoints.
            float getRatOnPlace = leagueBoardsData.top[0].rat + 0.001f;//отображаемое на табла поинтов, как 100%
            // Maps a rating onto bar frames: (rating − leastPoints)·250 / (top − leastPoints) + 1.
            // E.g. leastPoints 100, top 600, highBorder 400 gives 300·250/500.001 ≈ 149.99,
            // truncated to 149, so frame 150.
            int highLeaguePlace = (int)((leagueBoardsData.highBorder - leagueBoardsData.leastPoints) * 250f / (getRatOnPlace - leagueBoardsData.leastPoints)) + 1;
            int lowLeaguePlace = (int)((leagueBoardsData.lowBorder - leagueBoardsData.leastPoints) * 250f / (getRatOnPlace - leagueBoardsData.leastPoints)) + 1;
            int userPosPlace = 1;
            // The player's rating is taken from the neighbour whose pos equals myPosition; it
            // stays 0 when there are no neighbours or none matches.
            int userPosServer = 0;
            if (leagueBoardsData.neighbors != null && leagueBoardsData.neighbors.Count > 0)
            {
                int index = leagueBoardsData.neighbors.FindIndex(item => item.pos == leagueBoardsData.myPosition);
                if (index != -1)
                {
                    userPosServer = leagueBoardsData.neighbors[index].rat;
                }
            }
            if (leagueBoardsData.neighbors != null && leagueBoardsData.neighbors.Count > 0)
            {
                // Recomputed whenever neighbours exist, even if no neighbour matched; a rating of
                // 0 can then give a place of 1 or less.
                userPosPlace = (int)((userPosServer - leagueBoardsData.leastPoints) * 250f / (getRatOnPlace - leagueBoardsData.leastPoints)) + 1;
            }

            MovieClip leaders = boardsMovieClip.getChildByName<MovieClip>("leaders");
            // The promotion marker is placed only when a higher league exists; in the top league
            // it is parked on frame 1. The relegation marker below does the same for league 1.
            if (leag + 1 <= MAX_LEAGUE)
            {
                leaders.gotoAndStop(highLeaguePlace);
            }
            else
            {
                leaders.gotoAndStop(1);
            }

            MovieClip outsiders = boardsMovieClip.getChildByName<MovieClip>("outsiders");
            if (leag - 1 > 0)
            {
                outsiders.gotoAndStop(lowLeaguePlace);
            }
            else
            {
                outsiders.gotoAndStop(1);
            }


            MovieClip positionIndicator = boardsMovieClip.getChildByName<MovieClip>("positionIndicator");
            // Places of 1 or less are drawn on frame 2, keeping the indicator off frame 1.
            if (userPosPlace > 1)
            {
                positionIndicator.gotoAndStop(userPosPlace);
            }
            else
            {
                positionIndicator.gotoAndStop(2);
            }

            positionIndicator.getChildByName<MovieClip>("textClip").getChildByName<TextField>("txt").text = ScriptLocalization.League.league_position;

            boardsMovieClip.getChildByName<TextField>("resultText").text = ScriptLocalization.League.league_current_resalt;

            // 3 = reaching highBorder with a positive rating and a higher league to move to; 1 =
            // below lowBorder or zero rating, with a lower league to drop to; 2 otherwise. E.g. in
            // league 5 a rating above highBorder cannot be 3 and ends up 2 unless it is below
            // lowBorder.
            int state = 0;
            if (userPosServer >= leagueBoardsData.highBorder && leag + 1 <= MAX_LEAGUE && userPosServer > 0)
            {
                state = 3;
            }
            else if ((userPosServer < leagueBoardsData.lowBorder || userPosServer == 0) && leag - 1 > 0)
            {
                state = 1;
            }
            else
            {
                state = 2;
            }

            // The state number picks both the resultClip frame and the suffix of the localisation
            // term.
            boardsMovieClip.getChildByName<MovieClip>("resultClip").gotoAndStop(state);
            boardsMovieClip.getChildByName<MovieClip>("resultClip").getChildByName<TextField>("txt").text = LocalizationManager.GetTermTranslation("League/league_current_resalt_state_" + state);


	// Fills five top rows from index 0; rows with no entry go to "hide", and there is no paging on
	// this tab.
	for (int i = 0; i < 5; i++)
	{
                MovieClip position = boardsMovieClip.getChildByName<MovieClip>("position" + (i + 1));
				if (i < leagueBoardsData.top.Count)
				{
                    if (leagueBoardsData.myPosition == i)
                    {
					    position.gotoAndStop("you");
                    }
                    else
                    {
                        position.gotoAndStop("idle");
                        //view
                        AddSelectionOnButton_idle(position.getChildByName<MovieClip>("view"));
                        // Stores the top index for visitFromLeagueBoard; the league rows carry no
                        // league picture.
                        position.getChildByName<MovieClip>("view").userData = i;
                        position.getChildByName<MovieClip>("view").addEventListener(MouseEvent.CLICK, visitFromLeagueBoard);
                    }
					position.getChildByName<TextField>("placeText").text = (i + 1) + ".";
					position.getChildByName<TextField>("playerName").text = leagueBoardsData.top[i].name.ToUpper();
					position.getChildByName<TextField>("ratingText").text = leagueBoardsData.top[i].rat.ToString();
			    }
			    else
			    {
				    position.gotoAndStop("hide");
			    }
            }
            if (leagueBoardsData.neighbors != null && leagueBoardsData.neighbors.Count > 0)
            {
                MovieClip neighbors = boardsMovieClip.getChildByName<MovieClip>("neighbors");
                neighbors.gotoAndStop("idle");
                // Five neighbour slots; any slot past the end of the neighbours list is hidden.
                for (int i = 0; i < 5; i++)
                {
                    MovieClip position = neighbors.getChildByName<MovieClip>("position" + (i + 1));
                    if (i < leagueBoardsData.neighbors.Count)
                    {
                        if (leagueBoardsData.myPosition == leagueBoardsData.neighbors[i].pos)
                        {
                            position.gotoAndStop("you");
                        }
                        else
                        {
                            position.gotoAndStop("idle");
                            //view
                            AddSelectionOnButton_idle(position.getChildByName<MovieClip>("view"));
                            position.getChildByName<MovieClip>("view").userData = i;
                            position.getChildByName<MovieClip>("view").addEventListener(MouseEvent.CLICK, visitFromLeagueBoard_Neighbors);
                        }
                        position.getChildByName<TextField>("placeText").text = (leagueBoardsData.neighbors[i].pos + 1) + ".";
                        position.getChildByName<TextField>("playerName").text = leagueBoardsData.neighbors[i].name.ToUpper();
                        position.getChildByName<TextField>("ratingText").text = leagueBoardsData.neighbors[i].rat.ToString();
                    }
                    else
                    {
                        position.gotoAndStop("hide");
                    }
                }
            }
            else
            {
                boardsMovieClip.getChildByName<MovieClip>("neighbors").gotoAndStop("loading");
            }
        }
    }

	/// <summary>
	/// Syncs the two tab labels with curLeadTab. The selected tab shows "selected" and has its
	/// click listener removed, so clicking it again does nothing. The other tab shows "idle" and
	/// gets the handler that switches to it.
	/// </summary>
	private void InitLeaderBoardsLabels()
	{
		MovieClip leaderboardLabelTxt = boardsMovieClip.getChildByName<MovieClip>("leagueLabel");
		MovieClip leaderboardLabel = boardsMovieClip.getChildByName<MovieClip>("leaderboardLabel");
		switch (curLeadTab)
		{
		case LeaderBoardsTabEnum.leaderboard:
			leaderboardLabel.removeEventListener(MouseEvent.CLICK, InitLeaderBoards);
			leaderboardLabelTxt.addEventListener(MouseEvent.CLICK, InitLeagueBoards);
			leaderboardLabel.gotoAndStop("selected");
			leaderboardLabelTxt.gotoAndStop("idle");
			break;
		case LeaderBoardsTabEnum.league:
			leaderboardLabel.addEventListener(MouseEvent.CLICK, InitLeaderBoards);
			leaderboardLabelTxt.removeEventListener(MouseEvent.CLICK, InitLeagueBoards);
			leaderboardLabel.gotoAndStop("idle");
			leaderboardLabelTxt.gotoAndStop("selected");
			break;			
		}
		leaderboardLabelTxt.getChildByName<MovieClip>("labelTxt").getChildByName<TextField>("txt").text = ScriptLocalization.League.leagueboards_name;
		leaderboardLabel.getChildByName<MovieClip>("labelTxt").getChildByName<TextField>("txt").text = ScriptLocalization.League.leaderboards_name;
	}

    /// <summary>
    /// Resets the clip to "idle", takes it off the stage, allows camera presses again and clears
    /// isMenuOpen so pending replies are not shown.
    /// </summary>
    void HideLeaderBoards()
    {
        Debug.Log("Hide LeaderBoards");
        boardsMovieClip.gotoAndStop("idle");
        stage.removeChild(boardsMovieClip);

        camFly.isCanPress = true;

        isMenuOpen = false;
    }

    /// <summary>
    /// Decrements without bounds; InitLeaders wraps −1 to the last page.
    /// </summary>
    void minusPage(CEvent e)
    {        
        AudioListButton.container.Play(AudioListButton.container.standard);
        currentPage--;
        InitLeaders(new MouseEvent(MouseEvent.CLICK));
    }

    /// <summary>
    /// Increments without bounds; InitLeaders wraps past the last page back to page 0 by modulo.
    /// </summary>
    void plusPage(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        currentPage++;
        InitLeaders(new MouseEvent(MouseEvent.CLICK));
    }

    /// <summary>
    /// Opens a player's profile from a top row: userData is the absolute top index, and the
    /// player's server comes from servers indexed by the entry's serv. HideLeaderBoards and
    /// ShowLeaderBoards are handed to the loader as its two callbacks.
    /// </summary>
    void visitFromLeaderBoard(CEvent e)
    {
        MovieClip btn = (MovieClip)e.currentTarget;
        AudioListButton.container.Play(AudioListButton.container.standard);
        btn.gotoAndStop("idle");
        int pos = (int)btn.userData;
        if (leaderBoardsData != null && leaderBoardsData.top.Count > pos)
        {
            boardsMovieClip.gotoAndStop("loading");
            AdaptersManager.Instance().LoadPlayerInfo_Raitings(pos, leaderBoardsData.top[pos].name, leaderBoardsData.servers[leaderBoardsData.top[pos].serv], HideLeaderBoards, ShowLeaderBoards);
        }
    }

	/// <summary>
	/// League counterpart of visitFromLeaderBoard; unlike it, this does not switch the clip to
	/// "loading" before the request.
	/// </summary>
	void visitFromLeagueBoard(CEvent e)
	{
		MovieClip btn = (MovieClip)e.currentTarget;            
		AudioListButton.container.Play(AudioListButton.container.standard);
        btn.gotoAndStop("idle");
		int pos = (int)btn.userData;
		if (leagueBoardsData != null && leagueBoardsData.top.Count > pos)
		{
			AdaptersManager.Instance().LoadPlayerInfo_Leagues(pos, leagueBoardsData.top[pos].name, leagueBoardsData.servers[leagueBoardsData.top[pos].serv], HideLeaderBoards, ShowLeagueBoards);
		}
	}

    /// <summary>
    /// userData here is the index in the neighbours list; the rank sent to the loader is that
    /// neighbour's pos.
    /// </summary>
    void visitFromLeaderBoard_Neighbors(CEvent e)
    {
        MovieClip btn = (MovieClip)e.currentTarget;
        AudioListButton.container.Play(AudioListButton.container.standard);
        btn.gotoAndStop("idle");
        int pos = (int)btn.userData;
        if (leaderBoardsData != null && leaderBoardsData.neighbors.Count > pos)
        {
            boardsMovieClip.gotoAndStop("loading");
            AdaptersManager.Instance().LoadPlayerInfo_Raitings(leaderBoardsData.neighbors[pos].pos, leaderBoardsData.neighbors[pos].name, leaderBoardsData.servers[leaderBoardsData.neighbors[pos].serv], HideLeaderBoards, ShowLeaderBoards);
        }
    }
     
    
    /// <summary>
    /// League neighbour version: resolves the neighbour by list index and passes ShowLeagueBoards
    /// as the return callback.
    /// </summary>
    void visitFromLeagueBoard_Neighbors(CEvent e)
    {
        MovieClip btn = (MovieClip)e.currentTarget;
        AudioListButton.container.Play(AudioListButton.container.standard); 
        btn.gotoAndStop("idle");
        int pos = (int)btn.userData;
        if (leagueBoardsData != null && leagueBoardsData.neighbors.Count > pos)
        {
            AdaptersManager.Instance().LoadPlayerInfo_Leagues(leagueBoardsData.neighbors[pos].pos, leagueBoardsData.neighbors[pos].name, leagueBoardsData.servers[leagueBoardsData.neighbors[pos].serv], HideLeaderBoards, ShowLeagueBoards);
        }
    }
	
	/// <summary>
	/// While open, camera presses are blocked every frame; a left-button release outside
	/// leaderboardMenuRect closes the panel.
	/// </summary>
	void Update () 
	{
        if (isMenuOpen)
        {
            camFly.isCanPress = false;
            if (Input.GetMouseButtonUp(0))
            {
                // Input.mousePosition has its origin at the bottom-left, so y is flipped to
                // top-left before the test; e.g. y 100 on a 1080-pixel screen becomes 980.
                if (!UISizeFixer.leaderboardMenuRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                {
                    HideLeaderBoards();
                }
            }
        }
	}

    /// <summary>
    /// Gives a view button press feedback: pressing switches it to "selected", releasing or leaving
    /// switches it back.
    /// </summary>
    private void AddSelectionOnButton_idle(pumpkin.display.MovieClip button)
    {
        button.addEventListener(MouseEvent.MOUSE_DOWN, buttonDownSelect_idle);
        button.addEventListener(MouseEvent.MOUSE_UP, buttonUnselect_idle);
        button.addEventListener(MouseEvent.MOUSE_LEAVE, buttonUnselect_idle);
    }

    /// <summary>
    /// Only a button on "idle" switches to "selected", so clips on other labels are left as they
    /// are.
    /// </summary>
    private void buttonDownSelect_idle(CEvent e)
    {
        if (((MovieClip)e.currentTarget).currentLabel != null && ((MovieClip)e.currentTarget).currentLabel.Equals("idle"))
        {
            ((MovieClip)e.currentTarget).gotoAndStop("selected");
        }
    }

    /// <summary>
    /// Only reverts from "selected", so a release or leave after no press changes nothing.
    /// </summary>
    private void buttonUnselect_idle(CEvent e)
    {
        if (((MovieClip)e.currentTarget).currentLabel != null && ((MovieClip)e.currentTarget).currentLabel.Equals("selected"))
        {
            ((MovieClip)e.currentTarget).gotoAndStop("idle");
        }
    }
}
