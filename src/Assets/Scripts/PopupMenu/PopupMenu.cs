/*
 * Shows one modal popup, built from a single SWF movie clip, for a shortage of engineers,
 * resources or credits, for cancelling an upgrade, for a wormhole retreat, for a shield change and
 * for a failed battle. An Open overload records the PopupState and any resource amount, action or
 * controller, then plays the clip from "start". When the timeline reaches "switch",
 * SwitchPopupState jumps to that state's end label, and the label's frame script fills in the
 * texts and wires one button. Button handlers remove their own listeners, then act through the
 * controller, shop, battle or planet objects. Several of them call ClosePopup, which restores the
 * hidden menus and takes the clip off the stage.
 */
using Assets.Scripts.PublicEnum;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using System;
using UnityEngine;

namespace Assets.Scripts.PopupMenu
{
	public class PopupMenu : MonoBehaviour
	{
		/// <summary>
		/// Created once in Start and reused for every opening; it is added to and removed from the
		/// stage, never recreated.
		/// </summary>
		public MovieClip popupClip;
		public bool testTutor = false;
		/// <summary>
		/// Static, so other code can test it; true from OpenCurrent until ClosePopup.
		/// </summary>
		public static bool menuOpen = false;
		/// <summary>
		/// Read by SwitchPopupState when the timeline reaches "switch", so it must be set before
		/// playback reaches that label.
		/// </summary>
		public PopupState popupState;

		/// <summary>
		/// Decides what the Res1 and Res2 buttons do; an overload that does not set it leaves the
		/// value from an earlier opening.
		/// </summary>
		ResourceAction curResourceAction;
		public bool grade;
		
		/// <summary>
		/// Target of finish, cancel and quick-upgrade calls; EngineerState overwrites it with the
		/// task that ends soonest.
		/// </summary>
		AbstractEconomicsObjectController controll;
		/// <summary>
		/// Resource amount to buy or convert, or, in the shield popup, the value passed on to
		/// PasteShield.
		/// </summary>
		int resource;

		/// <summary>
		/// Taken from QuickMenuHandlerScript on the same GameObject, so Start must run before any
		/// Open.
		/// </summary>
		Stage ourStage;
		
		void Start() {
			// A static field outlives this component, so each new instance resets it.
			menuOpen = false;
			ourStage = GetComponent<QuickMenuHandlerScript>().stage;
			popupClip = new MovieClip(UISizeFixer.swfPath+"MainPopup");
			popupClip.x = (float)(Screen.width/2);
			popupClip.y = (float)(Screen.height/2);
			
			// Scales to a 1536-pixel design height, e.g. a 768-high screen gives 0.5; X copies Y
			// so the aspect ratio is kept.
			popupClip.scaleY = (float)Screen.height/(float)1536;
			popupClip.scaleX = popupClip.scaleY;
			
			// Parked on frame 1 until opened; with looping off, playback stops at the end instead
			// of wrapping.
			popupClip.gotoAndStop(1);
			popupClip.looping = false;
			// "switch" dispatches by state, and each end label or named label fills in one layout
			// when the timeline reaches it.
			popupClip.addFrameScript("switch",SwitchPopupState);
			popupClip.addFrameScript("end1",EngineerState);
			popupClip.addFrameScript("end2",Res1State);
			popupClip.addFrameScript("end3",Res2State);
			popupClip.addFrameScript("end4",CreditsState);
			popupClip.addFrameScript("end5",CancelState);
			popupClip.addFrameScript("end6",EngineerDebrisState);
			popupClip.addFrameScript("leaveHole",LeaveHoleState);
			popupClip.addFrameScript("shield",ChangeShieldState);
		}
		
		/// <summary>
		/// Shared setup for every Open overload. The state is stored before gotoAndPlay so that the
		/// "switch" frame reads the new value. Each button is reset to frame 1 so nothing from the
		/// previous opening stays visible.
		/// </summary>
		void OpenCurrent(PopupState state) {
			menuOpen = true;
			AudioListMenu.container.Play(AudioListMenu.container.open);
			GetComponent<MainShopMenu>().HideAllMenuForFullScreen_FromResourcePanel();
			popupState = state;
			ourStage.addChild(popupClip);
			popupClip.gotoAndPlay("start");
			// The backdrop listener is added on every opening; Close ignores clicks until the
			// timeline passes "switch".
			popupClip.getChildByName<MovieClip>("bgBlack").addEventListener(MouseEvent.CLICK,Close);
			popupClip.getChildByName<MovieClip>("finUpgrade").gotoAndStop(1);
			popupClip.getChildByName<MovieClip>("showBtn").gotoAndStop(1);
			popupClip.getChildByName<MovieClip>("moreTiBtn").gotoAndStop(1);
			popupClip.getChildByName<MovieClip>("moreCarb").gotoAndStop(1);
			popupClip.getChildByName<MovieClip>("moreCred").gotoAndStop(1);
			popupClip.getChildByName<MovieClip>("cancelBtn").gotoAndStop(1);
			popupClip.getChildByName<MovieClip>("retreatBtn").gotoAndStop(1);

			switch (state)
			{
				case PopupState.Resource1:
				Statistic.LogEvent(Statistic.EventNames.popUP_buyResource1_open);
				break;

				case PopupState.Resource2:
				Statistic.LogEvent(Statistic.EventNames.popUP_buyResource2_open);
				break;

				case PopupState.Credits:
				Statistic.LogEvent(Statistic.EventNames.popUP_buyCredit_open);
				break;

				case PopupState.Engineer:
				// Busy workers equal the debris queue length, so every busy worker is gathering
				// debris: e.g. 5 workers, 2 free, 3 debris tasks gives 3 == 3. SwitchPopupState
				// applies the same test to choose "end6" over "end1".
				if (AdaptersManager.Instance().InitialInfo.userResources.workers - EntityManager.GetInstance().GetFreeWorkersAmount() == EntityManager.GetInstance().TaskQueue._debrisQueue.Count)
					Statistic.LogEvent(Statistic.EventNames.popUP_OverDebrisPrew_open);
				else 
					Statistic.LogEvent(Statistic.EventNames.popUP_finishPrew_open);
				break;

				case PopupState.Cancel:
				Statistic.LogEvent(Statistic.EventNames.popUP_cancel);
				break;

				case PopupState.LeaveHole:
				break;
				case PopupState.ChangeShield:
				break;
			}
		}

		/// <summary>
		/// Leaves resource, curResourceAction and controll as they were.
		/// </summary>
		public void Open(PopupState state)
		{
			OpenCurrent(state);
		}

		/// <summary>
		/// Plain purchase: the Res buttons buy the amount through the shop.
		/// </summary>
		public void Open(PopupState state, int curResource)
		{
			// The fields are set after playback starts; the frame scripts that read them run
			// later, when the timeline reaches their labels.
			OpenCurrent(state);
			resource = curResource;
			curResourceAction = ResourceAction.Resource;
		}

		/// <summary>
		/// Used when the buy button should do something other than buy, for example open a system.
		/// </summary>
		public void Open(PopupState state, int curResource, ResourceAction action)
		{
			OpenCurrent(state);
			resource = curResource;
			curResourceAction = action;
		}

		/// <summary>
		/// Upgrade shortage: the Res buttons call QuickUpgrade on this controller.
		/// </summary>
		public void Open(PopupState state, int curResource, AbstractEconomicsObjectController curControll)
		{
			OpenCurrent(state);
			this.controll = curControll;
			this.resource = curResource;
			this.curResourceAction = ResourceAction.Grade;
		}
		
		/// <summary>
		/// Only the controller is replaced; resource and action keep earlier values.
		/// </summary>
		public void Open(PopupState state, AbstractEconomicsObjectController curControll) {
			OpenCurrent(state);
			this.controll = curControll;
		}
		
		/// <summary>
		/// Rewinds the clip to frame 1 so the next Open starts clean, and restores the menus hidden
		/// by OpenCurrent.
		/// </summary>
		public void ClosePopup() {
			menuOpen = false;
			GetComponent<MainShopMenu>().ShowBackAllMenuFromFullScreen();
			popupClip.gotoAndStop(1);
			ourStage.removeChild(popupClip);
		}
		
		/// <summary>
		/// The clicked clip's parent is the popup, whose frame is compared with the "switch" label.
		/// For example, with "switch" at frame 10, a click at frame 6 does nothing, so the popup
		/// cannot be closed during its opening animation.
		/// </summary>
		void Close(CEvent e) {
			int switchFrame = ((MovieClip)((MovieClip)e.currentTarget).parent).getFrameLabel("switch");
			var currentFrame = ((MovieClip)((MovieClip)e.currentTarget).parent).currentFrame;
			if (currentFrame>switchFrame) {
				ClosePopup();
				// Leaving the wormhole popup mid-battle (wave not 0) resumes battle time.
				if (popupState==PopupState.LeaveHole && BattleController.GetInstance().currentWaveNumber != 0) {
					BattleController.GetInstance().ActivateTime();
				}
			}
		}

		/// <summary>
		/// Finishes the task chosen in EngineerState, plays the button's "click" animation, and
		/// closes when that reaches "endClick".
		/// </summary>
		void FinishControll(CEvent e)
		{
			AudioListButton.container.Play(AudioListButton.container.finish);
			RemoveHandlers((MovieClip)e.currentTarget);
			((MovieClip)e.currentTarget).gotoAndPlay("click");
			((MovieClip)e.currentTarget).addFrameScript("endClick",Close);
			controll.FinishUpgrade();
			Statistic.LogEvent(Statistic.EventNames.popUP_finishPrew);
		}

		/// <summary>
		/// Only closes the popup; its message already covers debris gathering.
		/// </summary>
		void ShowOnMap(CEvent e)
		{
			AudioListButton.container.Play(AudioListButton.container.standard);
			RemoveHandlers((MovieClip)e.currentTarget);
			((MovieClip)e.currentTarget).gotoAndStop("show");
			ClosePopup();
		}

		/// <summary>
		/// Cancels the upgrade and logs it, but does not close the popup itself.
		/// </summary>
		void CancelControll(CEvent e)
		{
			AudioListButton.container.Play(AudioListButton.container.cancel);
			RemoveHandlers((MovieClip)e.currentTarget);
			((MovieClip)e.currentTarget).gotoAndStop("show");
			Statistic.LogEvent(Statistic.EventNames.popUP_cancel);
			controll.CancelUpgrade();
		}

		/// <summary>
		/// Scout runs leave at once; an attack at wave 0 also returns to the map, while later waves
		/// set the retreat flag and resume time so the battle code ends the fight.
		/// </summary>
		void CancelBattle(CEvent e) {
			AudioListButton.container.Play(AudioListButton.container.cancel);
			RemoveHandlers((MovieClip)e.currentTarget);
			((MovieClip)e.currentTarget).gotoAndStop("show");
			ClosePopup();
			if(BattleController.battleType == BattleController.BattleType.WormHoleScout) {
				BattleController.GetInstance().menu.GoBackToMap();
			}
			if (BattleController.battleType == BattleController.BattleType.WormHoleAttack) {
				//если ретрит в начале боя (артефакт на 0 волне)
				if (BattleController.GetInstance().currentWaveNumber == 0) {
					BattleController.GetInstance().menu.GoBackToMap();
				} else {
					//если ретрит в середине боя
					BattleController.GetInstance().retreat = true;
					BattleController.GetInstance().ActivateTime();
				}
			}
		}

		/// <summary>
		/// Any other action value does nothing beyond the sound, the log entry and the frame
		/// change.
		/// </summary>
		void GetMoreRes1(CEvent e) {
			AudioListButton.container.Play(AudioListButton.container.standard);
			RemoveHandlers((MovieClip)e.currentTarget);
			((MovieClip)e.currentTarget).gotoAndStop("show");
			Statistic.LogEvent(Statistic.EventNames.popUP_buyResource1);
			switch (curResourceAction) {
			case ResourceAction.Grade:
				controll.QuickUpgrade();
				break;
			case ResourceAction.OpenSystem:
				// The resource amount is converted to a credit price and checked against res3. If
				// enough, the system opens; otherwise ProcessRequest handles the shortfall.
				if (ConditionsChecker.CheckAvailableResources(ResourseType.res3, Converter.ResourceToCredit(resource)).mAnswer)
					FindObjectOfType<PlanetMenu3D>().OpenSystem();
				else
					ConditionsChecker.ProcessRequest(ResourseType.res3,Converter.ResourceToCredit(resource));
				break;
			case ResourceAction.Resource:
				ClosePopup();
				// Closes first, then buys; GetMoreRes2 does these in the opposite order.
				ShopManager.staticManager.BuyResource(resource,ResourseType.res1);
				break;
			}
		}
		
		void GetMoreRes2(CEvent e) {
			AudioListButton.container.Play(AudioListButton.container.standard);
			RemoveHandlers((MovieClip)e.currentTarget);
			((MovieClip)e.currentTarget).gotoAndStop("show");
			Statistic.LogEvent(Statistic.EventNames.popUP_buyResource2);
			switch (curResourceAction) {
			case ResourceAction.Grade:
				controll.QuickUpgrade();
				break;
			case ResourceAction.OpenSystem:
				if (ConditionsChecker.CheckAvailableResources(ResourseType.res3, Converter.ResourceToCredit(resource)).mAnswer)
					FindObjectOfType<PlanetMenu3D>().OpenSystem();
				else
					ConditionsChecker.ProcessRequest(ResourseType.res3, Converter.ResourceToCredit(resource));
				break;
			case ResourceAction.Resource:
				ShopManager.staticManager.BuyResource(resource,ResourseType.res2);
				ClosePopup();
				break;
			}
		}

		/// <summary>
		/// Closes, leaves the battle if the previous menu was a battle, and opens the shop on its
		/// credit items.
		/// </summary>
		void GetMoreRes3(CEvent e)
		{
			AudioListButton.container.Play(AudioListButton.container.standard);
			RemoveHandlers((MovieClip)e.currentTarget);
			((MovieClip)e.currentTarget).gotoAndStop("show");
			ClosePopup();
			if (MainShopMenu.previousMenuState == MainShopMenu.PreviousMenuState.Battle) {
				BattleController.GetInstance().menu.GoBackToMap();
			}
			Statistic.LogEvent(Statistic.EventNames.popUP_buyCredit);
			GetComponent<MainShopMenu>().Open(ShopItemType.Credit);
		}

		void ChangeShield(CEvent e)
		{
			AudioListButton.container.Play(AudioListButton.container.standard);
			RemoveHandlers((MovieClip)e.currentTarget);
			((MovieClip)e.currentTarget).gotoAndStop("show");
			
			// The stored resource is handed to the defence platform menu as the shield to place.
			QuickMenuHandlerScript.quickMenu.mainMenu.GetComponent<DefencePlatformSpecialMenu>().PasteShield(resource, null);
			ClosePopup();
		}

		void GoToMap(CEvent e) {
			AudioListButton.container.Play(AudioListButton.container.standard);
			RemoveHandlers((MovieClip)e.currentTarget);
			((MovieClip)e.currentTarget).gotoAndStop("show");
			BattleController.GetInstance().menu.GoBackToMap();
			ClosePopup();
		}
		
		/// <summary>
		/// BattleFail reuses the "shield" frame, so ChangeShieldState checks popupState to choose
		/// its texts and button. States without a case leave the timeline running past "switch".
		/// </summary>
		void SwitchPopupState(CEvent e)
		{
			switch (popupState) {
				case PopupState.Engineer:
				if (AdaptersManager.Instance().InitialInfo.userResources.workers - EntityManager.GetInstance().GetFreeWorkersAmount() == EntityManager.GetInstance().TaskQueue._debrisQueue.Count)
					popupClip.gotoAndStop("end6");
				else
						popupClip.gotoAndStop("end1");
				break;
				
				case PopupState.Resource1:
				popupClip.gotoAndStop("end2");
				break;
				
				case PopupState.Resource2:
				popupClip.gotoAndStop("end3");
				break;
				
				case PopupState.Credits:
				popupClip.gotoAndStop("end4");
				break;				
				
				case PopupState.Cancel:
				popupClip.gotoAndStop("end5");
				break;				

				case PopupState.LeaveHole:
				popupClip.gotoAndStop("leaveHole");
				break;				

				case PopupState.ChangeShield:
				popupClip.gotoAndStop("shield");
				break;	
				
				case PopupState.BattleFail:
				popupClip.gotoAndStop("shield");
				break;				
			}
		}
		
		/// <summary>
		/// Fills the engineer shortage layout and offers to finish the task that ends soonest,
		/// priced in credits.
		/// </summary>
		void EngineerState(CEvent e)
		{
			popupClip.getChildByName<TextField>("busy").text = I2.Loc.ScriptLocalization.Interface.not_enough_cores;
			popupClip.getChildByName<TextField>("finish").text = I2.Loc.ScriptLocalization.Interface.not_enough_cores_info;
			var finUpgrade = popupClip.getChildByName<MovieClip>("finUpgrade");
			// Moves the backdrop one index above the finish button in child order.
			if(testTutor){
				var finUpgradeIndex = popupClip.getChildIndex(finUpgrade);
				var blackIndex = popupClip.getChildIndex(popupClip.getChildByName<MovieClip>("bgBlack"));
				popupClip.setChildIndex(popupClip.getChildByName<MovieClip>("bgBlack"),finUpgradeIndex+1);
			}
			EntityManager entityManager = EntityManager.GetInstance();

			float min = 0;
			// Cleared so the first queued node always wins; if both queues are empty, controll
			// stays null and the price is TimeToCredit(0).
			controll = null;
			for (int i=0; i<entityManager.TaskQueue._buildQueue.Count; i++) {
				QueueNode node = entityManager.TaskQueue._buildQueue[i];
				// Remaining seconds equal the node time minus time elapsed since the iteration
				// started, truncated: e.g. Time 120 with 30.5 s elapsed gives 89.
				int timeLeft = (int)(node.Time-(Time.time-EntityManager.GetInstance().TaskQueue._buildIterationStartTime));
				if (controll==null || timeLeft<min) {
					min = timeLeft;
					controll = node.NodeObject.controll;
				}
			}
			for (int i=0; i<entityManager.TaskQueue._researchQueue.Count; i++) {
				ResearchNode node = entityManager.TaskQueue._researchQueue[i];
				int timeLeft = (int)(node.Time-(Time.time-EntityManager.GetInstance().TaskQueue._researchIterationStartTime));
				if (controll==null || timeLeft<min) {
					min = timeLeft;
					// Research nodes map to their controller through the research manager, keyed
					// by research type.
					controll = entityManager._researchManager.controlls[node.researchType];
				}
			}
			
			int creditCost = Converter.TimeToCredit((int)min);
			
			finUpgrade.gotoAndStop("show");
			finUpgrade.getChildByName<TextField>("txt").text = I2.Loc.ScriptLocalization.Interface.finish_now_button;
			finUpgrade.getChildByName<TextField>("cost").text = creditCost.ToString();
			finUpgrade.addEventListener(MouseEvent.CLICK,FinishControll);
			AddSelectHandlers(finUpgrade);
		}
		
		/// <summary>
		/// The debris variant offers no purchase; its button just closes.
		/// </summary>
		void EngineerDebrisState(CEvent e)
		{
			popupClip.getChildByName<TextField>("busy").text = I2.Loc.ScriptLocalization.Interface.not_enough_cores_debris;
			popupClip.getChildByName<TextField>("gatherEnd").text = I2.Loc.ScriptLocalization.Interface.debris_gathering_ends;
			MovieClip showBtn = popupClip.getChildByName<MovieClip>("showBtn");
			showBtn.gotoAndStop("show");
			showBtn.getChildByName<TextField>("btnText").text = I2.Loc.ScriptLocalization.Map_Combat.battle_continue;
			showBtn.addEventListener(MouseEvent.CLICK,ShowOnMap);
			AddSelectHandlers(showBtn);
		}		
		
		/// <summary>
		/// Shows the missing amount and its credit price; both come from resource as set by Open.
		/// </summary>
		void Res1State(CEvent e)
		{
			popupClip.getChildByName<TextField>("ti").text = I2.Loc.ScriptLocalization.Interface.not_enough_r1;
			popupClip.getChildByName<TextField>("moreTi").text = I2.Loc.ScriptLocalization.Interface.not_enough_r1_info;
			var finMoreResBtn1 = popupClip.getChildByName<MovieClip>("moreTiBtn");
			finMoreResBtn1.gotoAndStop("show");
			finMoreResBtn1.getChildByName<TextField>("btnText").text = I2.Loc.ScriptLocalization.Interface.get_button;
			finMoreResBtn1.getChildByName<TextField>("amount").text = Converter.resourseFormat(resource);
			finMoreResBtn1.getChildByName<TextField>("cost").text = Converter.ResourceToCredit(resource).ToString();
			finMoreResBtn1.addEventListener(MouseEvent.CLICK,GetMoreRes1);
			AddSelectHandlers(finMoreResBtn1);
		}
		
		void Res2State(CEvent e)
		{
			popupClip.getChildByName<TextField>("cryst").text = I2.Loc.ScriptLocalization.Interface.not_enough_r2;
			popupClip.getChildByName<TextField>("moreCryst").text = I2.Loc.ScriptLocalization.Interface.not_enough_r2_info;
			var finMoreResBtn2 = popupClip.getChildByName<MovieClip>("moreCarb");
			finMoreResBtn2.gotoAndStop("show");
			finMoreResBtn2.getChildByName<TextField>("btnText").text = I2.Loc.ScriptLocalization.Interface.get_button;
			finMoreResBtn2.getChildByName<TextField>("amount").text = Converter.resourseFormat(resource);
			finMoreResBtn2.getChildByName<TextField>("cost").text = Converter.ResourceToCredit(resource).ToString();
			finMoreResBtn2.addEventListener(MouseEvent.CLICK,GetMoreRes2);
			AddSelectHandlers(finMoreResBtn2);
		}
		
		/// <summary>
		/// Reuses the "cryst" and "moreCryst" text fields of the resource-2 layout.
		/// </summary>
		void CreditsState(CEvent e)
		{
			popupClip.getChildByName<TextField>("cryst").text = I2.Loc.ScriptLocalization.Interface.not_enough_premium;
			popupClip.getChildByName<TextField>("moreCryst").text = I2.Loc.ScriptLocalization.Interface.not_enough_premium_info;
			var finMoreResBtn3 = popupClip.getChildByName<MovieClip>("moreCred");
			finMoreResBtn3.gotoAndStop("show");
			finMoreResBtn3.getChildByName<TextField>("btnText").text = I2.Loc.ScriptLocalization.Interface.get_more_button;
			finMoreResBtn3.addEventListener(MouseEvent.CLICK,GetMoreRes3);
			AddSelectHandlers(finMoreResBtn3);
		}
		
		void CancelState(CEvent e)
		{
			popupClip.getChildByName<TextField>("cancel").text = I2.Loc.ScriptLocalization.Interface.cancel_popup;
			popupClip.getChildByName<TextField>("refund").text = I2.Loc.ScriptLocalization.Interface.cancel_popup_info;
			var finCancelBtn = popupClip.getChildByName<MovieClip>("cancelBtn");
			finCancelBtn.gotoAndStop("show");
			finCancelBtn.getChildByName<TextField>("txt").text = I2.Loc.ScriptLocalization.Interface.confirm_cancel;
			finCancelBtn.addEventListener(MouseEvent.CLICK,CancelControll);
			AddSelectHandlers(finCancelBtn);
		}

		void LeaveHoleState(CEvent e)
		{
			popupClip.getChildByName<TextField>("retreat").text = I2.Loc.ScriptLocalization.Map_Combat.battle_retreat;
			popupClip.getChildByName<TextField>("txt").text = I2.Loc.ScriptLocalization.Wormholes.hole_retreat_popup_info;

			var finRetBtn = popupClip.getChildByName<MovieClip>("retreatBtn");
			finRetBtn.gotoAndStop("show");
			finRetBtn.getChildByName<TextField>("txt").text = I2.Loc.ScriptLocalization.Wormholes.hole_retreat_button;
			finRetBtn.addEventListener(MouseEvent.CLICK,CancelBattle);
			AddSelectHandlers(finRetBtn);
		}

		/// <summary>
		/// Runs for both ChangeShield and BattleFail, since both reach the "shield" label; any
		/// other state leaves the frame untouched.
		/// </summary>
		void ChangeShieldState(CEvent e)
		{
			if (popupState == PopupState.ChangeShield) {
				popupClip.getChildByName<TextField>("retreat").text = I2.Loc.ScriptLocalization.Interface.change_shield_popup;
				popupClip.getChildByName<TextField>("txt").text = I2.Loc.ScriptLocalization.Interface.change_shield_popup_info;

				var finRetBtn = popupClip.getChildByName<MovieClip>("showBtn");
				finRetBtn.gotoAndStop("show");
				finRetBtn.getChildByName<TextField>("btnText").text = I2.Loc.ScriptLocalization.Interface.confirm;
				finRetBtn.addEventListener(MouseEvent.CLICK,ChangeShield);
				AddSelectHandlers(finRetBtn);
			}
			if (popupState == PopupState.BattleFail)
			{
				popupClip.getChildByName<TextField>("retreat").text = I2.Loc.ScriptLocalization.Interface.bad_result_header;
				popupClip.getChildByName<TextField>("txt").text = I2.Loc.ScriptLocalization.Interface.bad_result_txt;

				var finRetBtn = popupClip.getChildByName<MovieClip>("showBtn");
				finRetBtn.gotoAndStop("show");
				finRetBtn.getChildByName<TextField>("btnText").text = I2.Loc.ScriptLocalization.Interface.confirm;
				finRetBtn.addEventListener(MouseEvent.CLICK,GoToMap);
				AddSelectHandlers(finRetBtn);
			}
		}
		
		/// <summary>
		/// Pressing shows "selected" and leaving reverts; the click listener is added separately by
		/// each state method.
		/// </summary>
		void AddSelectHandlers(MovieClip curBtn)
		{
			curBtn.addEventListener(MouseEvent.MOUSE_DOWN,SelectBtn);
			curBtn.addEventListener(MouseEvent.MOUSE_LEAVE,RemoveBtnSelect);
		}
		
		/// <summary>
		/// Removes every click listener, so a second click during the button's animation cannot run
		/// the action twice.
		/// </summary>
		void RemoveHandlers(MovieClip curBtn) {
			curBtn.removeAllEventListeners (MouseEvent.CLICK);
			curBtn.removeEventListener(MouseEvent.MOUSE_DOWN,SelectBtn);
			curBtn.removeEventListener(MouseEvent.MOUSE_LEAVE,RemoveBtnSelect);
		}
		
		/// <summary>
		/// Only a button on "show" is highlighted, so buttons already past their click are not
		/// disturbed.
		/// </summary>
		void SelectBtn(CEvent e)
		{
			MovieClip temp = ((MovieClip)e.currentTarget);
			if (temp != null && temp.currentLabel.Equals("show")) {
				temp.gotoAndStop("selected");
			}
		}
		
		/// <summary>
		/// Reverts only a highlighted button, leaving any other frame as it is.
		/// </summary>
		void RemoveBtnSelect(CEvent e) {
			MovieClip temp = ((MovieClip)e.currentTarget);
			if (temp != null && temp.currentLabel.Equals("selected")) {
				temp.gotoAndStop("show");
			}
		}

		void Update() {
		}
	}
}
