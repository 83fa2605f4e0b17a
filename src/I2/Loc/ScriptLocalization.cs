/*
 * Turns fixed localization term keys into named, read-only static properties, so game code can
 * write ScriptLocalization.Interface.back_button instead of a raw "Interface/back_button" string.
 * Each getter in the nested classes passes one literal "Category/name" key to Get. Get forwards it
 * to LocalizationManager.GetTermTranslation with FixForRTL left false and returns that call's
 * result unchanged. Nothing is stored here, so every read is a new lookup and the code needs no
 * call order. Each nested class name matches the text before the slash in all of its keys.
 */
using System;
using UnityEngine;

namespace I2.Loc
{
/// <summary>
/// Static holder with no fields and no instances, so every string it hands out comes from
/// LocalizationManager at the moment of the call. To add a term, add a getter to the nested class
/// whose name equals the key's prefix. The literal must match the term key exactly. The compiler
/// checks the property name but never the string, so a misspelt literal still builds.
/// </summary>
public static class ScriptLocalization
{
	/// <summary>
	/// The one path every property below goes through. It passes Term and FixForRTL straight on and
	/// adds no checks of its own, so a null, empty or unknown Term gets whatever GetTermTranslation
	/// does with it. FixForRTL is optional and defaults to false, and no property in this class
	/// passes it. Code that needs the right-to-left adjustment must call Get itself, for example
	/// Get("Interface/back_button", true), not Interface.back_button.
	/// </summary>
	public static string Get( string Term, bool FixForRTL=false ) { return LocalizationManager.GetTermTranslation (Term, FixForRTL); }

	/// <summary>
	/// Holds the terms whose keys start with "Interface/". Trace for one read:
	/// Interface.back_button runs Get("Interface/back_button"), which becomes
	/// GetTermTranslation("Interface/back_button", false). The getter runs again on every read, so
	/// a label filled once keeps the text from that moment. To show a newer result, read the
	/// property again.
	/// </summary>
	public static class Interface
	{
		/// <summary>
		/// Every member in this file has this shape: a get-only static property with no setter and
		/// no backing field, whose body is one Get call on a constant key. Assigning to it does not
		/// compile, and reading it always reaches LocalizationManager.
		/// </summary>
		public static string activate{ get {return ScriptLocalization.Get ("Interface/activate"); } }
		/// <summary>
		/// Terms often come in pairs that share a stem and end in _info and _name, as
		/// add_worker_info and add_worker_name do here. Each half is its own key and its own
		/// lookup, so a panel that shows both makes two GetTermTranslation calls.
		/// </summary>
		public static string add_worker_info{ get {return ScriptLocalization.Get ("Interface/add_worker_info"); } }
		public static string add_worker_name{ get {return ScriptLocalization.Get ("Interface/add_worker_name"); } }
		/// <summary>
		/// Keys ending in _parameter, such as armor_type_parameter, dmg_parameter and hp_parameter,
		/// return only the term's text. The getter takes no number and fills nothing in, so any
		/// value shown next to the label has to be joined to it by the caller.
		/// </summary>
		public static string armor_type_parameter{ get {return ScriptLocalization.Get ("Interface/armor_type_parameter"); } }
		public static string attack_type_parameter{ get {return ScriptLocalization.Get ("Interface/attack_type_parameter"); } }
		/// <summary>
		/// Keys ending in _button (back_button, build_button, cancel_button and others) are
		/// ordinary string properties like the rest. This code gives them no special handling and
		/// ties them to no control.
		/// </summary>
		public static string back_button{ get {return ScriptLocalization.Get ("Interface/back_button"); } }
		/// <summary>
		/// bad_result_header and bad_result_txt are two independent keys. Editing one term's text
		/// has no effect on the other, even though they share a stem.
		/// </summary>
		public static string bad_result_header{ get {return ScriptLocalization.Get ("Interface/bad_result_header"); } }
		public static string bad_result_txt{ get {return ScriptLocalization.Get ("Interface/bad_result_txt"); } }
		/// <summary>
		/// Mixed-case keys such as boost_Attack1_info are passed with their case intact. The
		/// property name and the literal use the same spelling, but nothing links the two. Changing
		/// the case of only one changes only that one, and a literal that no longer matches its
		/// term still compiles.
		/// </summary>
		public static string boost_Attack1_info{ get {return ScriptLocalization.Get ("Interface/boost_Attack1_info"); } }
		public static string boost_Attack1_name{ get {return ScriptLocalization.Get ("Interface/boost_Attack1_name"); } }
		public static string boost_Attack2_info{ get {return ScriptLocalization.Get ("Interface/boost_Attack2_info"); } }
		public static string boost_Attack2_name{ get {return ScriptLocalization.Get ("Interface/boost_Attack2_name"); } }
		public static string boost_Defence1_info{ get {return ScriptLocalization.Get ("Interface/boost_Defence1_info"); } }
		public static string boost_Defence1_name{ get {return ScriptLocalization.Get ("Interface/boost_Defence1_name"); } }
		public static string boost_Defence2_info{ get {return ScriptLocalization.Get ("Interface/boost_Defence2_info"); } }
		public static string boost_Defence2_name{ get {return ScriptLocalization.Get ("Interface/boost_Defence2_name"); } }
		/// <summary>
		/// The boost_res pair follows the same _info/_name pattern as the attack and defence boosts
		/// above it. It is looked up under its own key, "Interface/boost_res_info" or
		/// "Interface/boost_res_name".
		/// </summary>
		public static string boost_res_info{ get {return ScriptLocalization.Get ("Interface/boost_res_info"); } }
		public static string boost_res_name{ get {return ScriptLocalization.Get ("Interface/boost_res_name"); } }
		public static string boosts_menu{ get {return ScriptLocalization.Get ("Interface/boosts_menu"); } }
		public static string build_button{ get {return ScriptLocalization.Get ("Interface/build_button"); } }
		public static string building_in_process{ get {return ScriptLocalization.Get ("Interface/building_in_process"); } }
		/// <summary>
		/// cancel_button, cancel_popup, cancel_popup_info and, further down, confirm_cancel are
		/// four separate keys. Reading cancel_popup does not also fetch cancel_popup_info; a dialog
		/// that shows a heading and body text reads both.
		/// </summary>
		public static string cancel_button{ get {return ScriptLocalization.Get ("Interface/cancel_button"); } }
		public static string cancel_popup{ get {return ScriptLocalization.Get ("Interface/cancel_popup"); } }
		public static string cancel_popup_info{ get {return ScriptLocalization.Get ("Interface/cancel_popup_info"); } }
		public static string capacity_parameter{ get {return ScriptLocalization.Get ("Interface/capacity_parameter"); } }
		/// <summary>
		/// change_cannon_button and choose_cannon_button differ by one word and are separate keys.
		/// Swapping the two literals would still compile and would silently show the other term.
		/// </summary>
		public static string change_cannon_button{ get {return ScriptLocalization.Get ("Interface/change_cannon_button"); } }
		public static string change_shield_popup{ get {return ScriptLocalization.Get ("Interface/change_shield_popup"); } }
		public static string change_shield_popup_info{ get {return ScriptLocalization.Get ("Interface/change_shield_popup_info"); } }
		public static string choose_cannon_button{ get {return ScriptLocalization.Get ("Interface/choose_cannon_button"); } }
		public static string collect_button{ get {return ScriptLocalization.Get ("Interface/collect_button"); } }
		public static string collect_reward{ get {return ScriptLocalization.Get ("Interface/collect_reward"); } }
		/// <summary>
		/// Capitalised keys such as Common_researches_name sit among lowercase ones because members
		/// are listed in key order that ignores case: collect_reward, Common_researches_name,
		/// confirm. This order has no effect at run time; it only makes entries easy to find.
		/// </summary>
		public static string Common_researches_name{ get {return ScriptLocalization.Get ("Interface/Common_researches_name"); } }
		public static string confirm{ get {return ScriptLocalization.Get ("Interface/confirm"); } }
		public static string confirm_cancel{ get {return ScriptLocalization.Get ("Interface/confirm_cancel"); } }
		/// <summary>
		/// Connection_error_text, Connection_lost and ConnectionError are three distinct keys that
		/// differ only in underscores and case. C# identifiers are case-sensitive, and each
		/// property repeats its key's exact spelling, so each one reads its own term.
		/// </summary>
		public static string Connection_error_text{ get {return ScriptLocalization.Get ("Interface/Connection_error_text"); } }
		public static string Connection_lost{ get {return ScriptLocalization.Get ("Interface/Connection_lost"); } }
		public static string ConnectionError{ get {return ScriptLocalization.Get ("Interface/ConnectionError"); } }
		public static string credits_menu{ get {return ScriptLocalization.Get ("Interface/credits_menu"); } }
		/// <summary>
		/// The six credits_pack terms are separate properties, not an indexed lookup. Code that
		/// picks one by number has to build the key itself: Get("Interface/credits_pack" + 3)
		/// produces the same call as credits_pack3. Any number outside 1 to 6 has no property here.
		/// </summary>
		public static string credits_pack1{ get {return ScriptLocalization.Get ("Interface/credits_pack1"); } }
		public static string credits_pack2{ get {return ScriptLocalization.Get ("Interface/credits_pack2"); } }
		public static string credits_pack3{ get {return ScriptLocalization.Get ("Interface/credits_pack3"); } }
		public static string credits_pack4{ get {return ScriptLocalization.Get ("Interface/credits_pack4"); } }
		public static string credits_pack5{ get {return ScriptLocalization.Get ("Interface/credits_pack5"); } }
		public static string credits_pack6{ get {return ScriptLocalization.Get ("Interface/credits_pack6"); } }
		/// <summary>
		/// day_full and days are separate keys, and hours, minutes and seconds appear further down
		/// in key order. Code that builds a duration string reads each unit on its own, with one
		/// lookup per unit.
		/// </summary>
		public static string day_full{ get {return ScriptLocalization.Get ("Interface/day_full"); } }
		public static string days{ get {return ScriptLocalization.Get ("Interface/days"); } }
		/// <summary>
		/// The debris_* keys (gather button, gathering end, gathering text) sit together only
		/// because they share a prefix. Each is looked up on its own, and the getters attach no
		/// timing or state to them.
		/// </summary>
		public static string debris_gather_button{ get {return ScriptLocalization.Get ("Interface/debris_gather_button"); } }
		public static string debris_gathering_ends{ get {return ScriptLocalization.Get ("Interface/debris_gathering_ends"); } }
		public static string debris_gathering_text{ get {return ScriptLocalization.Get ("Interface/debris_gathering_text"); } }
		/// <summary>
		/// debris_name_1 to debris_name_3 form a numbered series of plain properties. Selecting by
		/// number means building "Interface/debris_name_" + n and calling Get; n = 2 gives the same
		/// lookup as debris_name_2.
		/// </summary>
		public static string debris_name_1{ get {return ScriptLocalization.Get ("Interface/debris_name_1"); } }
		public static string debris_name_2{ get {return ScriptLocalization.Get ("Interface/debris_name_2"); } }
		public static string debris_name_3{ get {return ScriptLocalization.Get ("Interface/debris_name_3"); } }
		public static string defence_researches_name{ get {return ScriptLocalization.Get ("Interface/defence_researches_name"); } }
		/// <summary>
		/// device_check_info and device_check_main are paired by stem but fetched separately.
		/// Neither getter checks anything about the device; each only returns its term.
		/// </summary>
		public static string device_check_info{ get {return ScriptLocalization.Get ("Interface/device_check_info"); } }
		public static string device_check_main{ get {return ScriptLocalization.Get ("Interface/device_check_main"); } }
		public static string dmg_parameter{ get {return ScriptLocalization.Get ("Interface/dmg_parameter"); } }
		public static string dps_parameter{ get {return ScriptLocalization.Get ("Interface/dps_parameter"); } }
		public static string duration_parameter{ get {return ScriptLocalization.Get ("Interface/duration_parameter"); } }
		/// <summary>
		/// Short keys such as exp, max, level and show are whole term names, not prefixes.
		/// "Interface/exp" is looked up as written, and nothing else is added to it.
		/// </summary>
		public static string exp{ get {return ScriptLocalization.Get ("Interface/exp"); } }
		public static string factory_parameter{ get {return ScriptLocalization.Get ("Interface/factory_parameter"); } }
		/// <summary>
		/// Key order ignores case, so Fill_R1_storage appears between factory_parameter and
		/// finish_now_button ("fill" sorts after "fact" and before "fini"). Fill_R2_storage follows
		/// it because '1' sorts before '2'.
		/// </summary>
		public static string Fill_R1_storage{ get {return ScriptLocalization.Get ("Interface/Fill_R1_storage"); } }
		public static string Fill_R2_storage{ get {return ScriptLocalization.Get ("Interface/Fill_R2_storage"); } }
		/// <summary>
		/// finish_now_button is a label lookup only. The getter triggers no action, and reading it
		/// has no side effect beyond the GetTermTranslation call.
		/// </summary>
		public static string finish_now_button{ get {return ScriptLocalization.Get ("Interface/finish_now_button"); } }
		public static string fleet_capacity_full{ get {return ScriptLocalization.Get ("Interface/fleet_capacity_full"); } }
		public static string fleet_in_hangar_button{ get {return ScriptLocalization.Get ("Interface/fleet_in_hangar_button"); } }
		public static string fleet_menu_button{ get {return ScriptLocalization.Get ("Interface/fleet_menu_button"); } }
		public static string full_storage{ get {return ScriptLocalization.Get ("Interface/full_storage"); } }
		public static string galaxy_map_button{ get {return ScriptLocalization.Get ("Interface/galaxy_map_button"); } }
		/// <summary>
		/// Game_name is a term like any other. Reading it goes through the same Get path, with no
		/// caching, so each access repeats the lookup.
		/// </summary>
		public static string Game_name{ get {return ScriptLocalization.Get ("Interface/Game_name"); } }
		public static string gathering_cost{ get {return ScriptLocalization.Get ("Interface/gathering_cost"); } }
		/// <summary>
		/// get_button and get_more_button share the get_ prefix. get_more_button is its own key,
		/// not get_button with text added.
		/// </summary>
		public static string get_button{ get {return ScriptLocalization.Get ("Interface/get_button"); } }
		public static string get_more_button{ get {return ScriptLocalization.Get ("Interface/get_more_button"); } }
		public static string hangar{ get {return ScriptLocalization.Get ("Interface/hangar"); } }
		public static string home_button{ get {return ScriptLocalization.Get ("Interface/home_button"); } }
		public static string hours{ get {return ScriptLocalization.Get ("Interface/hours"); } }
		public static string hp_parameter{ get {return ScriptLocalization.Get ("Interface/hp_parameter"); } }
		public static string info_button{ get {return ScriptLocalization.Get ("Interface/info_button"); } }
		public static string journal_button{ get {return ScriptLocalization.Get ("Interface/journal_button"); } }
		public static string leaderboards_button{ get {return ScriptLocalization.Get ("Interface/leaderboards_button"); } }
		/// <summary>
		/// level, level_cap_parameter, level_cap_reached and Level_up are four keys. Level_up
		/// differs in case and stem from the lowercase ones, and it is listed after
		/// level_cap_reached because 'u' sorts after 'c' when case is ignored.
		/// </summary>
		public static string level{ get {return ScriptLocalization.Get ("Interface/level"); } }
		public static string level_cap_parameter{ get {return ScriptLocalization.Get ("Interface/level_cap_parameter"); } }
		public static string level_cap_reached{ get {return ScriptLocalization.Get ("Interface/level_cap_reached"); } }
		public static string Level_up{ get {return ScriptLocalization.Get ("Interface/Level_up"); } }
		/// <summary>
		/// Loading is a single capitalised key under Interface and is distinct from any key in the
		/// LoadingScreen class. Interface.Loading reads "Interface/Loading", while LoadingScreen
		/// members read keys that begin "LoadingScreen/".
		/// </summary>
		public static string Loading{ get {return ScriptLocalization.Get ("Interface/Loading"); } }
		public static string loyalty_reward{ get {return ScriptLocalization.Get ("Interface/loyalty_reward"); } }
		public static string mana_parameter{ get {return ScriptLocalization.Get ("Interface/mana_parameter"); } }
		public static string market_button{ get {return ScriptLocalization.Get ("Interface/market_button"); } }
		public static string max{ get {return ScriptLocalization.Get ("Interface/max"); } }
		public static string minutes{ get {return ScriptLocalization.Get ("Interface/minutes"); } }
		public static string missions_button{ get {return ScriptLocalization.Get ("Interface/missions_button"); } }
		/// <summary>
		/// nick_enter_name and nick_fail are independent lookups. The getters do not validate a
		/// name or report failure; they only supply text.
		/// </summary>
		public static string nick_enter_name{ get {return ScriptLocalization.Get ("Interface/nick_enter_name"); } }
		public static string nick_fail{ get {return ScriptLocalization.Get ("Interface/nick_fail"); } }
		/// <summary>
		/// The not_enough_* keys come as a short heading and an _info companion: cores, premium, r1
		/// and r2. not_enough_cores also has a third variant, not_enough_cores_debris. Each of
		/// these is a separate property and lookup.
		/// </summary>
		public static string not_enough_cores{ get {return ScriptLocalization.Get ("Interface/not_enough_cores"); } }
		public static string not_enough_cores_debris{ get {return ScriptLocalization.Get ("Interface/not_enough_cores_debris"); } }
		public static string not_enough_cores_info{ get {return ScriptLocalization.Get ("Interface/not_enough_cores_info"); } }
		public static string not_enough_premium{ get {return ScriptLocalization.Get ("Interface/not_enough_premium"); } }
		public static string not_enough_premium_info{ get {return ScriptLocalization.Get ("Interface/not_enough_premium_info"); } }
		/// <summary>
		/// not_enough_r1 and not_enough_r2 (with their _info keys) differ only in the digit. A
		/// caller choosing between them by resource must pick the matching property or build
		/// "Interface/not_enough_r" + n.
		/// </summary>
		public static string not_enough_r1{ get {return ScriptLocalization.Get ("Interface/not_enough_r1"); } }
		public static string not_enough_r1_info{ get {return ScriptLocalization.Get ("Interface/not_enough_r1_info"); } }
		public static string not_enough_r2{ get {return ScriptLocalization.Get ("Interface/not_enough_r2"); } }
		public static string not_enough_r2_info{ get {return ScriptLocalization.Get ("Interface/not_enough_r2_info"); } }
		public static string offense_researches_name{ get {return ScriptLocalization.Get ("Interface/offense_researches_name"); } }
		public static string portal_capacity_parameter{ get {return ScriptLocalization.Get ("Interface/portal_capacity_parameter"); } }
		public static string production_parameter{ get {return ScriptLocalization.Get ("Interface/production_parameter"); } }
		/// <summary>
		/// Reconnect and Requires start with capitals and are still sorted among lowercase keys by
		/// case-blind order: production_parameter, Reconnect, Requires, research_button.
		/// </summary>
		public static string Reconnect{ get {return ScriptLocalization.Get ("Interface/Reconnect"); } }
		public static string Requires{ get {return ScriptLocalization.Get ("Interface/Requires"); } }
		public static string research_button{ get {return ScriptLocalization.Get ("Interface/research_button"); } }
		public static string research_cap_parameter{ get {return ScriptLocalization.Get ("Interface/research_cap_parameter"); } }
		public static string research_menu_button{ get {return ScriptLocalization.Get ("Interface/research_menu_button"); } }
		public static string resources_menu{ get {return ScriptLocalization.Get ("Interface/resources_menu"); } }
		public static string reward{ get {return ScriptLocalization.Get ("Interface/reward"); } }
		/// <summary>
		/// scan_max_sys_parameter is looked up exactly as spelled. Words inside a key are not split
		/// or changed anywhere on this path.
		/// </summary>
		public static string scan_max_sys_parameter{ get {return ScriptLocalization.Get ("Interface/scan_max_sys_parameter"); } }
		public static string seconds{ get {return ScriptLocalization.Get ("Interface/seconds"); } }
		/// <summary>
		/// ServerMaintenance and ServerMaintenance_text form a heading and body pair with different
		/// keys. They appear after seconds because, ignoring case, "ser" sorts after "sec".
		/// </summary>
		public static string ServerMaintenance{ get {return ScriptLocalization.Get ("Interface/ServerMaintenance"); } }
		public static string ServerMaintenance_text{ get {return ScriptLocalization.Get ("Interface/ServerMaintenance_text"); } }
		/// <summary>
		/// The settings_* keys (forum, music, name, sound_fx) are labels only. These getters read
		/// and store no setting value.
		/// </summary>
		public static string settings_forum{ get {return ScriptLocalization.Get ("Interface/settings_forum"); } }
		public static string settings_music{ get {return ScriptLocalization.Get ("Interface/settings_music"); } }
		public static string settings_name{ get {return ScriptLocalization.Get ("Interface/settings_name"); } }
		public static string settings_sound_fx{ get {return ScriptLocalization.Get ("Interface/settings_sound_fx"); } }
		public static string shop_serverdown{ get {return ScriptLocalization.Get ("Interface/shop_serverdown"); } }
		/// <summary>
		/// show and slot are generic single-word keys under the Interface prefix. Slot-related
		/// terms in Names_Infos, such as Cannon_slot_name, use a different prefix and are unrelated
		/// lookups.
		/// </summary>
		public static string show{ get {return ScriptLocalization.Get ("Interface/show"); } }
		public static string slot{ get {return ScriptLocalization.Get ("Interface/slot"); } }
		public static string space_parameter{ get {return ScriptLocalization.Get ("Interface/space_parameter"); } }
		public static string Spell_researches_name{ get {return ScriptLocalization.Get ("Interface/Spell_researches_name"); } }
		public static string storage_parameter{ get {return ScriptLocalization.Get ("Interface/storage_parameter"); } }
		public static string structures_menu{ get {return ScriptLocalization.Get ("Interface/structures_menu"); } }
		public static string unlocks{ get {return ScriptLocalization.Get ("Interface/unlocks"); } }
		public static string upgrade_button{ get {return ScriptLocalization.Get ("Interface/upgrade_button"); } }
		/// <summary>
		/// upgrade_needLevel mixes an underscore with camel case inside the key. The literal and
		/// the property name use the same spelling, and that spelling is what GetTermTranslation
		/// receives.
		/// </summary>
		public static string upgrade_needLevel{ get {return ScriptLocalization.Get ("Interface/upgrade_needLevel"); } }
		public static string upgrade_to_in_process{ get {return ScriptLocalization.Get ("Interface/upgrade_to_in_process"); } }
		public static string upgrade_to_level{ get {return ScriptLocalization.Get ("Interface/upgrade_to_level"); } }
		public static string upgrading_text{ get {return ScriptLocalization.Get ("Interface/upgrading_text"); } }
		public static string vault_parameter{ get {return ScriptLocalization.Get ("Interface/vault_parameter"); } }
		/// <summary>
		/// Last Interface member. Placing a new getter anywhere in this class gives the same
		/// run-time result; only the key literal matters. Keeping key order makes related terms
		/// easy to compare.
		/// </summary>
		public static string visit_panel{ get {return ScriptLocalization.Get ("Interface/visit_panel"); } }
	}
	/// <summary>
	/// Holds the terms whose keys start with "League/". Example: League.league_end_in reads
	/// Get("League/league_end_in"), which becomes GetTermTranslation("League/league_end_in",
	/// false).
	/// </summary>
	public static class League
	{
		/// <summary>
		/// leaderboards_name here and leagueboards_name further down are different keys that read
		/// different terms. Each must match its own entry, and changing one does not update the
		/// other.
		/// </summary>
		public static string leaderboards_name{ get {return ScriptLocalization.Get ("League/leaderboards_name"); } }
		/// <summary>
		/// league_current_resalt and its _state_1 to _state_3 variants are four keys spelled as
		/// they stand. A state number outside 1 to 3 has no property, so a built key such as
		/// Get("League/league_current_resalt_state_4") is passed on unchanged to
		/// GetTermTranslation.
		/// </summary>
		public static string league_current_resalt{ get {return ScriptLocalization.Get ("League/league_current_resalt"); } }
		public static string league_current_resalt_state_1{ get {return ScriptLocalization.Get ("League/league_current_resalt_state_1"); } }
		public static string league_current_resalt_state_2{ get {return ScriptLocalization.Get ("League/league_current_resalt_state_2"); } }
		public static string league_current_resalt_state_3{ get {return ScriptLocalization.Get ("League/league_current_resalt_state_3"); } }
		/// <summary>
		/// league_end_in comes back as plain text. The getter takes no time value, so any countdown
		/// shown with it is joined by the caller.
		/// </summary>
		public static string league_end_in{ get {return ScriptLocalization.Get ("League/league_end_in"); } }
		/// <summary>
		/// league_name_1 to league_name_5 are five fixed properties. To select one by rank n, build
		/// "League/league_name_" + n and call Get; n = 3 gives the same call as league_name_3.
		/// </summary>
		public static string league_name_1{ get {return ScriptLocalization.Get ("League/league_name_1"); } }
		public static string league_name_2{ get {return ScriptLocalization.Get ("League/league_name_2"); } }
		public static string league_name_3{ get {return ScriptLocalization.Get ("League/league_name_3"); } }
		public static string league_name_4{ get {return ScriptLocalization.Get ("League/league_name_4"); } }
		public static string league_name_5{ get {return ScriptLocalization.Get ("League/league_name_5"); } }
		public static string league_position{ get {return ScriptLocalization.Get ("League/league_position"); } }
		/// <summary>
		/// The three leagueboards_* keys (explain, name, refresh) sort after league_position
		/// because "leagueb" follows "league_" when '_' sorts before letters. This is display order
		/// only.
		/// </summary>
		public static string leagueboards_explain{ get {return ScriptLocalization.Get ("League/leagueboards_explain"); } }
		public static string leagueboards_name{ get {return ScriptLocalization.Get ("League/leagueboards_name"); } }
		public static string leagueboards_refresh{ get {return ScriptLocalization.Get ("League/leagueboards_refresh"); } }
	}
	/// <summary>
	/// Holds the terms whose keys start with "LoadingScreen/". The six getters are independent and
	/// can be read in any order. Nothing here records which loading step is current.
	/// </summary>
	public static class LoadingScreen
	{
		/// <summary>
		/// CheckServer and CheckVersion are separate keys. Reading one neither checks anything nor
		/// moves on to the next label.
		/// </summary>
		public static string CheckServer{ get {return ScriptLocalization.Get ("LoadingScreen/CheckServer"); } }
		public static string CheckVersion{ get {return ScriptLocalization.Get ("LoadingScreen/CheckVersion"); } }
		public static string CollectDebris{ get {return ScriptLocalization.Get ("LoadingScreen/CollectDebris"); } }
		public static string LoadEconomics{ get {return ScriptLocalization.Get ("LoadingScreen/LoadEconomics"); } }
		public static string LoadScene{ get {return ScriptLocalization.Get ("LoadingScreen/LoadScene"); } }
		public static string LoadUserAdapter{ get {return ScriptLocalization.Get ("LoadingScreen/LoadUserAdapter"); } }
	}
	/// <summary>
	/// Holds the terms whose keys start with "Map_Combat/". The class name keeps its underscore,
	/// and the prefix in every key is written the same way, so Map_Combat.map_attack reads
	/// "Map_Combat/map_attack".
	/// </summary>
	public static class Map_Combat
	{
		/// <summary>
		/// The battle_* keys cover fleet selection, deployment, reinforcements, results and
		/// retreat. Each is a stand-alone lookup, and the getters know nothing about battle state.
		/// </summary>
		public static string battle_available_fleet{ get {return ScriptLocalization.Get ("Map_Combat/battle_available_fleet"); } }
		public static string battle_choose_fleet{ get {return ScriptLocalization.Get ("Map_Combat/battle_choose_fleet"); } }
		public static string battle_continue{ get {return ScriptLocalization.Get ("Map_Combat/battle_continue"); } }
		public static string battle_defeat{ get {return ScriptLocalization.Get ("Map_Combat/battle_defeat"); } }
		public static string battle_deploy_fleet{ get {return ScriptLocalization.Get ("Map_Combat/battle_deploy_fleet"); } }
		public static string battle_deploy_reinforcements{ get {return ScriptLocalization.Get ("Map_Combat/battle_deploy_reinforcements"); } }
		public static string battle_lost_fleet{ get {return ScriptLocalization.Get ("Map_Combat/battle_lost_fleet"); } }
		/// <summary>
		/// battle_reinforcements_cd and battle_reinforcements_ready are two keys for two texts.
		/// Which one a screen shows is decided by the caller, not here.
		/// </summary>
		public static string battle_reinforcements_cd{ get {return ScriptLocalization.Get ("Map_Combat/battle_reinforcements_cd"); } }
		public static string battle_reinforcements_ready{ get {return ScriptLocalization.Get ("Map_Combat/battle_reinforcements_ready"); } }
		public static string battle_results{ get {return ScriptLocalization.Get ("Map_Combat/battle_results"); } }
		public static string battle_retreat{ get {return ScriptLocalization.Get ("Map_Combat/battle_retreat"); } }
		/// <summary>
		/// battle_timer returns the term text only. No time is passed in or formatted by this
		/// getter.
		/// </summary>
		public static string battle_timer{ get {return ScriptLocalization.Get ("Map_Combat/battle_timer"); } }
		public static string battle_trophies{ get {return ScriptLocalization.Get ("Map_Combat/battle_trophies"); } }
		public static string battle_victory{ get {return ScriptLocalization.Get ("Map_Combat/battle_victory"); } }
		/// <summary>
		/// home_planet is a Map_Combat key and is unrelated to PlanetNames.Main_colony, which reads
		/// "PlanetNames/Main colony".
		/// </summary>
		public static string home_planet{ get {return ScriptLocalization.Get ("Map_Combat/home_planet"); } }
		/// <summary>
		/// journal_ago and journal_event are journal labels. The getters take no argument, so any
		/// elapsed time or event detail shown with them is added by the caller.
		/// </summary>
		public static string journal_ago{ get {return ScriptLocalization.Get ("Map_Combat/journal_ago"); } }
		public static string journal_event{ get {return ScriptLocalization.Get ("Map_Combat/journal_event"); } }
		public static string journal_lost_planet_to_npc{ get {return ScriptLocalization.Get ("Map_Combat/journal_lost_planet_to_npc"); } }
		/// <summary>
		/// The journal_pop_* keys (captured by pirates or a player, defended, raided, replay) are
		/// five separate terms. Picking one for an event is done outside this class.
		/// </summary>
		public static string journal_pop_captured_pirates{ get {return ScriptLocalization.Get ("Map_Combat/journal_pop_captured_pirates"); } }
		public static string journal_pop_captured_player{ get {return ScriptLocalization.Get ("Map_Combat/journal_pop_captured_player"); } }
		public static string journal_pop_defended{ get {return ScriptLocalization.Get ("Map_Combat/journal_pop_defended"); } }
		public static string journal_pop_raided{ get {return ScriptLocalization.Get ("Map_Combat/journal_pop_raided"); } }
		public static string journal_pop_replay{ get {return ScriptLocalization.Get ("Map_Combat/journal_pop_replay"); } }
		public static string journal_raided_by_player{ get {return ScriptLocalization.Get ("Map_Combat/journal_raided_by_player"); } }
		/// <summary>
		/// The map_* keys run from map_attack to map_total. Like all members, each getter evaluates
		/// Get every time, so reading one in a per-frame loop repeats the lookup each frame unless
		/// the caller keeps the string.
		/// </summary>
		public static string map_attack{ get {return ScriptLocalization.Get ("Map_Combat/map_attack"); } }
		public static string map_captured_planet_name{ get {return ScriptLocalization.Get ("Map_Combat/map_captured_planet_name"); } }
		public static string map_change_opponent{ get {return ScriptLocalization.Get ("Map_Combat/map_change_opponent"); } }
		public static string map_no_fleet{ get {return ScriptLocalization.Get ("Map_Combat/map_no_fleet"); } }
		public static string map_no_res{ get {return ScriptLocalization.Get ("Map_Combat/map_no_res"); } }
		public static string map_pirates{ get {return ScriptLocalization.Get ("Map_Combat/map_pirates"); } }
		public static string map_pirates_journal{ get {return ScriptLocalization.Get ("Map_Combat/map_pirates_journal"); } }
		public static string map_planet_menu_colonies{ get {return ScriptLocalization.Get ("Map_Combat/map_planet_menu_colonies"); } }
		public static string map_planet_menu_main{ get {return ScriptLocalization.Get ("Map_Combat/map_planet_menu_main"); } }
		/// <summary>
		/// map_player, map_player_online and map_players are three keys. The plural form is its own
		/// term and is not built from map_player.
		/// </summary>
		public static string map_player{ get {return ScriptLocalization.Get ("Map_Combat/map_player"); } }
		public static string map_player_online{ get {return ScriptLocalization.Get ("Map_Combat/map_player_online"); } }
		public static string map_players{ get {return ScriptLocalization.Get ("Map_Combat/map_players"); } }
		public static string map_players_journal{ get {return ScriptLocalization.Get ("Map_Combat/map_players_journal"); } }
		/// <summary>
		/// map_r1_income and map_r2_income differ only in the digit. The getters return the label,
		/// and the income figure is never part of it.
		/// </summary>
		public static string map_r1_income{ get {return ScriptLocalization.Get ("Map_Combat/map_r1_income"); } }
		public static string map_r2_income{ get {return ScriptLocalization.Get ("Map_Combat/map_r2_income"); } }
		public static string map_scout{ get {return ScriptLocalization.Get ("Map_Combat/map_scout"); } }
		public static string map_total{ get {return ScriptLocalization.Get ("Map_Combat/map_total"); } }
		/// <summary>
		/// revenge, scan_button and scan_requirements are listed after the map_* keys by key order.
		/// scan_button under Map_Combat and Interface.scan_max_sys_parameter read from different
		/// prefixes.
		/// </summary>
		public static string revenge{ get {return ScriptLocalization.Get ("Map_Combat/revenge"); } }
		public static string scan_button{ get {return ScriptLocalization.Get ("Map_Combat/scan_button"); } }
		public static string scan_requirements{ get {return ScriptLocalization.Get ("Map_Combat/scan_requirements"); } }
	}
	/// <summary>
	/// Holds the terms whose keys start with "Mission/". Every key here ends in _ach_description or
	/// _ach_name, and each stem appears exactly twice, description first. Example:
	/// Mission.Lab1_ach_name reads Get("Mission/Lab1_ach_name").
	/// </summary>
	public static class Mission
	{
		public static string Ark3_ach_description{ get {return ScriptLocalization.Get ("Mission/Ark3_ach_description"); } }
		public static string Ark3_ach_name{ get {return ScriptLocalization.Get ("Mission/Ark3_ach_name"); } }
		public static string Ark4_ach_description{ get {return ScriptLocalization.Get ("Mission/Ark4_ach_description"); } }
		public static string Ark4_ach_name{ get {return ScriptLocalization.Get ("Mission/Ark4_ach_name"); } }
		/// <summary>
		/// Numbers inside keys are compared as characters, not values. Build10000000Ships comes
		/// before Build1000000Ships, which comes before Build100000Ships. After the shared "100000"
		/// the next characters compare '0' against 'S', and '0' sorts first.
		/// </summary>
		public static string Build10000000Ships_ach_description{ get {return ScriptLocalization.Get ("Mission/Build10000000Ships_ach_description"); } }
		public static string Build10000000Ships_ach_name{ get {return ScriptLocalization.Get ("Mission/Build10000000Ships_ach_name"); } }
		public static string Build1000000Ships_ach_description{ get {return ScriptLocalization.Get ("Mission/Build1000000Ships_ach_description"); } }
		public static string Build1000000Ships_ach_name{ get {return ScriptLocalization.Get ("Mission/Build1000000Ships_ach_name"); } }
		public static string Build100000Ships_ach_description{ get {return ScriptLocalization.Get ("Mission/Build100000Ships_ach_description"); } }
		public static string Build100000Ships_ach_name{ get {return ScriptLocalization.Get ("Mission/Build100000Ships_ach_name"); } }
		/// <summary>
		/// Build20Mosquitos and Build5Paladins follow the Build100000Ships pair because '2' and '5'
		/// sort after '1' in the first digit position. The counts in the names are key text only;
		/// no getter reads or checks a count.
		/// </summary>
		public static string Build20Mosquitos_ach_description{ get {return ScriptLocalization.Get ("Mission/Build20Mosquitos_ach_description"); } }
		public static string Build20Mosquitos_ach_name{ get {return ScriptLocalization.Get ("Mission/Build20Mosquitos_ach_name"); } }
		public static string Build5Paladins_ach_description{ get {return ScriptLocalization.Get ("Mission/Build5Paladins_ach_description"); } }
		public static string Build5Paladins_ach_name{ get {return ScriptLocalization.Get ("Mission/Build5Paladins_ach_name"); } }
		/// <summary>
		/// Collect3DebrisField and CrystallStorage1 are looked up exactly as spelled, including the
		/// digits in the middle and at the end of the names.
		/// </summary>
		public static string Collect3DebrisField_ach_description{ get {return ScriptLocalization.Get ("Mission/Collect3DebrisField_ach_description"); } }
		public static string Collect3DebrisField_ach_name{ get {return ScriptLocalization.Get ("Mission/Collect3DebrisField_ach_name"); } }
		public static string CrystallStorage1_ach_description{ get {return ScriptLocalization.Get ("Mission/CrystallStorage1_ach_description"); } }
		public static string CrystallStorage1_ach_name{ get {return ScriptLocalization.Get ("Mission/CrystallStorage1_ach_name"); } }
		/// <summary>
		/// Defeat1000Pirates is listed before Defeat100Opponents because, after the shared
		/// "Defeat100", the next characters compare '0' against 'O'. Defeat10Opponents follows both
		/// because 'O' after "Defeat10" sorts after '0'.
		/// </summary>
		public static string Defeat1000Pirates_ach_description{ get {return ScriptLocalization.Get ("Mission/Defeat1000Pirates_ach_description"); } }
		public static string Defeat1000Pirates_ach_name{ get {return ScriptLocalization.Get ("Mission/Defeat1000Pirates_ach_name"); } }
		public static string Defeat100Opponents_ach_description{ get {return ScriptLocalization.Get ("Mission/Defeat100Opponents_ach_description"); } }
		public static string Defeat100Opponents_ach_name{ get {return ScriptLocalization.Get ("Mission/Defeat100Opponents_ach_name"); } }
		public static string Defeat100Pirates_ach_description{ get {return ScriptLocalization.Get ("Mission/Defeat100Pirates_ach_description"); } }
		public static string Defeat100Pirates_ach_name{ get {return ScriptLocalization.Get ("Mission/Defeat100Pirates_ach_name"); } }
		public static string Defeat10Opponents_ach_description{ get {return ScriptLocalization.Get ("Mission/Defeat10Opponents_ach_description"); } }
		public static string Defeat10Opponents_ach_name{ get {return ScriptLocalization.Get ("Mission/Defeat10Opponents_ach_name"); } }
		public static string Defeat200Pirates_ach_description{ get {return ScriptLocalization.Get ("Mission/Defeat200Pirates_ach_description"); } }
		public static string Defeat200Pirates_ach_name{ get {return ScriptLocalization.Get ("Mission/Defeat200Pirates_ach_name"); } }
		public static string Defeat250Opponents_ach_description{ get {return ScriptLocalization.Get ("Mission/Defeat250Opponents_ach_description"); } }
		public static string Defeat250Opponents_ach_name{ get {return ScriptLocalization.Get ("Mission/Defeat250Opponents_ach_name"); } }
		public static string Defeat25Opponents_ach_description{ get {return ScriptLocalization.Get ("Mission/Defeat25Opponents_ach_description"); } }
		public static string Defeat25Opponents_ach_name{ get {return ScriptLocalization.Get ("Mission/Defeat25Opponents_ach_name"); } }
		public static string Defeat30Pirates_ach_description{ get {return ScriptLocalization.Get ("Mission/Defeat30Pirates_ach_description"); } }
		public static string Defeat30Pirates_ach_name{ get {return ScriptLocalization.Get ("Mission/Defeat30Pirates_ach_name"); } }
		public static string Defeat400Pirates_ach_description{ get {return ScriptLocalization.Get ("Mission/Defeat400Pirates_ach_description"); } }
		public static string Defeat400Pirates_ach_name{ get {return ScriptLocalization.Get ("Mission/Defeat400Pirates_ach_name"); } }
		public static string Defeat50Opponents_ach_description{ get {return ScriptLocalization.Get ("Mission/Defeat50Opponents_ach_description"); } }
		public static string Defeat50Opponents_ach_name{ get {return ScriptLocalization.Get ("Mission/Defeat50Opponents_ach_name"); } }
		public static string Defeat5Pirates_ach_description{ get {return ScriptLocalization.Get ("Mission/Defeat5Pirates_ach_description"); } }
		public static string Defeat5Pirates_ach_name{ get {return ScriptLocalization.Get ("Mission/Defeat5Pirates_ach_name"); } }
		/// <summary>
		/// DefeatOpponent has no count and is listed after Defeat5Pirates because, ignoring case,
		/// 'O' sorts after the digits. It is a separate key from every
		/// Defeat&lt;number&gt;Opponents term.
		/// </summary>
		public static string DefeatOpponent_ach_description{ get {return ScriptLocalization.Get ("Mission/DefeatOpponent_ach_description"); } }
		public static string DefeatOpponent_ach_name{ get {return ScriptLocalization.Get ("Mission/DefeatOpponent_ach_name"); } }
		/// <summary>
		/// DefendBase10000Times, DefendBase1000Times and DefendBase100Times follow the same
		/// character order as the Build keys. The longer run of zeros comes first, and the three
		/// are independent terms.
		/// </summary>
		public static string DefendBase10000Times_ach_description{ get {return ScriptLocalization.Get ("Mission/DefendBase10000Times_ach_description"); } }
		public static string DefendBase10000Times_ach_name{ get {return ScriptLocalization.Get ("Mission/DefendBase10000Times_ach_name"); } }
		public static string DefendBase1000Times_ach_description{ get {return ScriptLocalization.Get ("Mission/DefendBase1000Times_ach_description"); } }
		public static string DefendBase1000Times_ach_name{ get {return ScriptLocalization.Get ("Mission/DefendBase1000Times_ach_name"); } }
		public static string DefendBase100Times_ach_description{ get {return ScriptLocalization.Get ("Mission/DefendBase100Times_ach_description"); } }
		public static string DefendBase100Times_ach_name{ get {return ScriptLocalization.Get ("Mission/DefendBase100Times_ach_name"); } }
		/// <summary>
		/// Deploy keys combine a count, a short code and an opponent kind in one stem, such as
		/// Deploy100L1AndWinOpponent. The getters pass this text through unchanged and attach no
		/// meaning to the parts. What a term describes is set only by its translated text.
		/// </summary>
		public static string Deploy100L1AndWinOpponent_ach_description{ get {return ScriptLocalization.Get ("Mission/Deploy100L1AndWinOpponent_ach_description"); } }
		public static string Deploy100L1AndWinOpponent_ach_name{ get {return ScriptLocalization.Get ("Mission/Deploy100L1AndWinOpponent_ach_name"); } }
		public static string Deploy100L1AndWinPirates_ach_description{ get {return ScriptLocalization.Get ("Mission/Deploy100L1AndWinPirates_ach_description"); } }
		public static string Deploy100L1AndWinPirates_ach_name{ get {return ScriptLocalization.Get ("Mission/Deploy100L1AndWinPirates_ach_name"); } }
		public static string Deploy10H2AndWinOpponent_ach_description{ get {return ScriptLocalization.Get ("Mission/Deploy10H2AndWinOpponent_ach_description"); } }
		public static string Deploy10H2AndWinOpponent_ach_name{ get {return ScriptLocalization.Get ("Mission/Deploy10H2AndWinOpponent_ach_name"); } }
		public static string Deploy10H2AndWinPirates_ach_description{ get {return ScriptLocalization.Get ("Mission/Deploy10H2AndWinPirates_ach_description"); } }
		public static string Deploy10H2AndWinPirates_ach_name{ get {return ScriptLocalization.Get ("Mission/Deploy10H2AndWinPirates_ach_name"); } }
		public static string Deploy18H1AndWinWormhole_ach_description{ get {return ScriptLocalization.Get ("Mission/Deploy18H1AndWinWormhole_ach_description"); } }
		public static string Deploy18H1AndWinWormhole_ach_name{ get {return ScriptLocalization.Get ("Mission/Deploy18H1AndWinWormhole_ach_name"); } }
		public static string Deploy20H1AndWinOpponent_ach_description{ get {return ScriptLocalization.Get ("Mission/Deploy20H1AndWinOpponent_ach_description"); } }
		public static string Deploy20H1AndWinOpponent_ach_name{ get {return ScriptLocalization.Get ("Mission/Deploy20H1AndWinOpponent_ach_name"); } }
		public static string Deploy20H1AndWinPirates_ach_description{ get {return ScriptLocalization.Get ("Mission/Deploy20H1AndWinPirates_ach_description"); } }
		public static string Deploy20H1AndWinPirates_ach_name{ get {return ScriptLocalization.Get ("Mission/Deploy20H1AndWinPirates_ach_name"); } }
		public static string Deploy27L3AndWinWormhole_ach_description{ get {return ScriptLocalization.Get ("Mission/Deploy27L3AndWinWormhole_ach_description"); } }
		public static string Deploy27L3AndWinWormhole_ach_name{ get {return ScriptLocalization.Get ("Mission/Deploy27L3AndWinWormhole_ach_name"); } }
		public static string Deploy30L2AndWinWormhole_ach_description{ get {return ScriptLocalization.Get ("Mission/Deploy30L2AndWinWormhole_ach_description"); } }
		public static string Deploy30L2AndWinWormhole_ach_name{ get {return ScriptLocalization.Get ("Mission/Deploy30L2AndWinWormhole_ach_name"); } }
		public static string Deploy30L3AndWinOpponent_ach_description{ get {return ScriptLocalization.Get ("Mission/Deploy30L3AndWinOpponent_ach_description"); } }
		public static string Deploy30L3AndWinOpponent_ach_name{ get {return ScriptLocalization.Get ("Mission/Deploy30L3AndWinOpponent_ach_name"); } }
		public static string Deploy30L3AndWinPirates_ach_description{ get {return ScriptLocalization.Get ("Mission/Deploy30L3AndWinPirates_ach_description"); } }
		public static string Deploy30L3AndWinPirates_ach_name{ get {return ScriptLocalization.Get ("Mission/Deploy30L3AndWinPirates_ach_name"); } }
		public static string Deploy35L2AndWinOpponent_ach_description{ get {return ScriptLocalization.Get ("Mission/Deploy35L2AndWinOpponent_ach_description"); } }
		public static string Deploy35L2AndWinOpponent_ach_name{ get {return ScriptLocalization.Get ("Mission/Deploy35L2AndWinOpponent_ach_name"); } }
		public static string Deploy35L2AndWinPirates_ach_description{ get {return ScriptLocalization.Get ("Mission/Deploy35L2AndWinPirates_ach_description"); } }
		public static string Deploy35L2AndWinPirates_ach_name{ get {return ScriptLocalization.Get ("Mission/Deploy35L2AndWinPirates_ach_name"); } }
		/// <summary>
		/// Deploy6H3AndWinWormhole comes after Deploy35L2AndWinPirates because the first digits
		/// compare '6' against '3'. A single-digit count therefore sorts after a larger two-digit
		/// count that starts with a smaller digit.
		/// </summary>
		public static string Deploy6H3AndWinWormhole_ach_description{ get {return ScriptLocalization.Get ("Mission/Deploy6H3AndWinWormhole_ach_description"); } }
		public static string Deploy6H3AndWinWormhole_ach_name{ get {return ScriptLocalization.Get ("Mission/Deploy6H3AndWinWormhole_ach_name"); } }
		public static string Deploy7H3AndWinOpponent_ach_description{ get {return ScriptLocalization.Get ("Mission/Deploy7H3AndWinOpponent_ach_description"); } }
		public static string Deploy7H3AndWinOpponent_ach_name{ get {return ScriptLocalization.Get ("Mission/Deploy7H3AndWinOpponent_ach_name"); } }
		public static string Deploy7H3AndWinPirates_ach_description{ get {return ScriptLocalization.Get ("Mission/Deploy7H3AndWinPirates_ach_description"); } }
		public static string Deploy7H3AndWinPirates_ach_name{ get {return ScriptLocalization.Get ("Mission/Deploy7H3AndWinPirates_ach_name"); } }
		/// <summary>
		/// Deploy90L1AndWinWormhole is listed before Deploy9H2AndWinWormhole because after
		/// "Deploy9" the next characters compare '0' against 'H'. The two share no lookup.
		/// </summary>
		public static string Deploy90L1AndWinWormhole_ach_description{ get {return ScriptLocalization.Get ("Mission/Deploy90L1AndWinWormhole_ach_description"); } }
		public static string Deploy90L1AndWinWormhole_ach_name{ get {return ScriptLocalization.Get ("Mission/Deploy90L1AndWinWormhole_ach_name"); } }
		public static string Deploy9H2AndWinWormhole_ach_description{ get {return ScriptLocalization.Get ("Mission/Deploy9H2AndWinWormhole_ach_description"); } }
		public static string Deploy9H2AndWinWormhole_ach_name{ get {return ScriptLocalization.Get ("Mission/Deploy9H2AndWinWormhole_ach_name"); } }
		/// <summary>
		/// The Destroy keys list Destroy200Ships before Destroy20Cannons ('0' sorts before 'C') and
		/// Destroy2IonCannons after both. Each stem still has its own description and name pair.
		/// </summary>
		public static string Destroy200Ships_ach_description{ get {return ScriptLocalization.Get ("Mission/Destroy200Ships_ach_description"); } }
		public static string Destroy200Ships_ach_name{ get {return ScriptLocalization.Get ("Mission/Destroy200Ships_ach_name"); } }
		public static string Destroy20Cannons_ach_description{ get {return ScriptLocalization.Get ("Mission/Destroy20Cannons_ach_description"); } }
		public static string Destroy20Cannons_ach_name{ get {return ScriptLocalization.Get ("Mission/Destroy20Cannons_ach_name"); } }
		public static string Destroy2IonCannons_ach_description{ get {return ScriptLocalization.Get ("Mission/Destroy2IonCannons_ach_description"); } }
		public static string Destroy2IonCannons_ach_name{ get {return ScriptLocalization.Get ("Mission/Destroy2IonCannons_ach_name"); } }
		public static string Destroy2Miniguns_ach_description{ get {return ScriptLocalization.Get ("Mission/Destroy2Miniguns_ach_description"); } }
		public static string Destroy2Miniguns_ach_name{ get {return ScriptLocalization.Get ("Mission/Destroy2Miniguns_ach_name"); } }
		public static string Destroy2PlasmaCannons_ach_description{ get {return ScriptLocalization.Get ("Mission/Destroy2PlasmaCannons_ach_description"); } }
		public static string Destroy2PlasmaCannons_ach_name{ get {return ScriptLocalization.Get ("Mission/Destroy2PlasmaCannons_ach_name"); } }
		public static string Destroy50Cannons_ach_description{ get {return ScriptLocalization.Get ("Mission/Destroy50Cannons_ach_description"); } }
		public static string Destroy50Cannons_ach_name{ get {return ScriptLocalization.Get ("Mission/Destroy50Cannons_ach_name"); } }
		public static string Destroy50Ships_ach_description{ get {return ScriptLocalization.Get ("Mission/Destroy50Ships_ach_description"); } }
		public static string Destroy50Ships_ach_name{ get {return ScriptLocalization.Get ("Mission/Destroy50Ships_ach_name"); } }
		/// <summary>
		/// Enter30Days comes before Enter7Days because '3' sorts before '7'. Both are fixed keys,
		/// and the day counts are part of the text.
		/// </summary>
		public static string Enter30Days_ach_description{ get {return ScriptLocalization.Get ("Mission/Enter30Days_ach_description"); } }
		public static string Enter30Days_ach_name{ get {return ScriptLocalization.Get ("Mission/Enter30Days_ach_name"); } }
		public static string Enter7Days_ach_description{ get {return ScriptLocalization.Get ("Mission/Enter7Days_ach_description"); } }
		public static string Enter7Days_ach_name{ get {return ScriptLocalization.Get ("Mission/Enter7Days_ach_name"); } }
		/// <summary>
		/// The FillHangarWith* stems name five ship kinds. Each kind has its own description and
		/// name pair, and nothing here maps them to the Ship1 to Ship6 terms in Names_Infos.
		/// </summary>
		public static string FillHangarWithFalcons_ach_description{ get {return ScriptLocalization.Get ("Mission/FillHangarWithFalcons_ach_description"); } }
		public static string FillHangarWithFalcons_ach_name{ get {return ScriptLocalization.Get ("Mission/FillHangarWithFalcons_ach_name"); } }
		public static string FillHangarWithGoliaths_ach_description{ get {return ScriptLocalization.Get ("Mission/FillHangarWithGoliaths_ach_description"); } }
		public static string FillHangarWithGoliaths_ach_name{ get {return ScriptLocalization.Get ("Mission/FillHangarWithGoliaths_ach_name"); } }
		public static string FillHangarWithHurricanes_ach_description{ get {return ScriptLocalization.Get ("Mission/FillHangarWithHurricanes_ach_description"); } }
		public static string FillHangarWithHurricanes_ach_name{ get {return ScriptLocalization.Get ("Mission/FillHangarWithHurricanes_ach_name"); } }
		public static string FillHangarWithPaladins_ach_description{ get {return ScriptLocalization.Get ("Mission/FillHangarWithPaladins_ach_description"); } }
		public static string FillHangarWithPaladins_ach_name{ get {return ScriptLocalization.Get ("Mission/FillHangarWithPaladins_ach_name"); } }
		public static string FillHangarWithRhinos_ach_description{ get {return ScriptLocalization.Get ("Mission/FillHangarWithRhinos_ach_description"); } }
		public static string FillHangarWithRhinos_ach_name{ get {return ScriptLocalization.Get ("Mission/FillHangarWithRhinos_ach_name"); } }
		/// <summary>
		/// Hangar1 and Lab1 are short stems with a trailing digit. Their keys are
		/// "Mission/Hangar1_ach_description" and so on, kept apart from the Names_Infos building
		/// terms.
		/// </summary>
		public static string Hangar1_ach_description{ get {return ScriptLocalization.Get ("Mission/Hangar1_ach_description"); } }
		public static string Hangar1_ach_name{ get {return ScriptLocalization.Get ("Mission/Hangar1_ach_name"); } }
		public static string Lab1_ach_description{ get {return ScriptLocalization.Get ("Mission/Lab1_ach_description"); } }
		public static string Lab1_ach_name{ get {return ScriptLocalization.Get ("Mission/Lab1_ach_name"); } }
		/// <summary>
		/// Launch17RocketsInBattle comes before Launch3Rockets ('1' sorts before '3'), and the
		/// Launch5S* stems follow. The letter-digit codes are key text only.
		/// </summary>
		public static string Launch17RocketsInBattle_ach_description{ get {return ScriptLocalization.Get ("Mission/Launch17RocketsInBattle_ach_description"); } }
		public static string Launch17RocketsInBattle_ach_name{ get {return ScriptLocalization.Get ("Mission/Launch17RocketsInBattle_ach_name"); } }
		public static string Launch3Rockets_ach_description{ get {return ScriptLocalization.Get ("Mission/Launch3Rockets_ach_description"); } }
		public static string Launch3Rockets_ach_name{ get {return ScriptLocalization.Get ("Mission/Launch3Rockets_ach_name"); } }
		public static string Launch5S1_ach_description{ get {return ScriptLocalization.Get ("Mission/Launch5S1_ach_description"); } }
		public static string Launch5S1_ach_name{ get {return ScriptLocalization.Get ("Mission/Launch5S1_ach_name"); } }
		public static string Launch5S2_ach_description{ get {return ScriptLocalization.Get ("Mission/Launch5S2_ach_description"); } }
		public static string Launch5S2_ach_name{ get {return ScriptLocalization.Get ("Mission/Launch5S2_ach_name"); } }
		public static string Launch5S4_ach_description{ get {return ScriptLocalization.Get ("Mission/Launch5S4_ach_description"); } }
		public static string Launch5S4_ach_name{ get {return ScriptLocalization.Get ("Mission/Launch5S4_ach_name"); } }
		public static string MetallStorage1_ach_description{ get {return ScriptLocalization.Get ("Mission/MetallStorage1_ach_description"); } }
		public static string MetallStorage1_ach_name{ get {return ScriptLocalization.Get ("Mission/MetallStorage1_ach_name"); } }
		/// <summary>
		/// PlaceC2ToSlot through PlaceC6ToSlot skip no getter pattern: each listed code has its own
		/// pair. A code with no pair here has no property, and building its key by hand passes it
		/// to GetTermTranslation unchanged.
		/// </summary>
		public static string PlaceC2ToSlot_ach_description{ get {return ScriptLocalization.Get ("Mission/PlaceC2ToSlot_ach_description"); } }
		public static string PlaceC2ToSlot_ach_name{ get {return ScriptLocalization.Get ("Mission/PlaceC2ToSlot_ach_name"); } }
		public static string PlaceC4ToSlot_ach_description{ get {return ScriptLocalization.Get ("Mission/PlaceC4ToSlot_ach_description"); } }
		public static string PlaceC4ToSlot_ach_name{ get {return ScriptLocalization.Get ("Mission/PlaceC4ToSlot_ach_name"); } }
		public static string PlaceC5ToSlot_ach_description{ get {return ScriptLocalization.Get ("Mission/PlaceC5ToSlot_ach_description"); } }
		public static string PlaceC5ToSlot_ach_name{ get {return ScriptLocalization.Get ("Mission/PlaceC5ToSlot_ach_name"); } }
		public static string PlaceC6ToSlot_ach_description{ get {return ScriptLocalization.Get ("Mission/PlaceC6ToSlot_ach_description"); } }
		public static string PlaceC6ToSlot_ach_name{ get {return ScriptLocalization.Get ("Mission/PlaceC6ToSlot_ach_name"); } }
		/// <summary>
		/// PlaceCannonToSlot follows PlaceC6ToSlot because after "PlaceC" the next characters
		/// compare '6' against 'a', and digits sort first. It is a separate key, not a general form
		/// of the numbered ones.
		/// </summary>
		public static string PlaceCannonToSlot_ach_description{ get {return ScriptLocalization.Get ("Mission/PlaceCannonToSlot_ach_description"); } }
		public static string PlaceCannonToSlot_ach_name{ get {return ScriptLocalization.Get ("Mission/PlaceCannonToSlot_ach_name"); } }
		/// <summary>
		/// Portal2, Scan3Systems, Scan7Systems, ScoutEnemy and Shipyard2 are distinct stems.
		/// Scan3Systems and Scan7Systems differ only in the digit, so a swap in either literal
		/// would compile.
		/// </summary>
		public static string Portal2_ach_description{ get {return ScriptLocalization.Get ("Mission/Portal2_ach_description"); } }
		public static string Portal2_ach_name{ get {return ScriptLocalization.Get ("Mission/Portal2_ach_name"); } }
		public static string Scan3Systems_ach_description{ get {return ScriptLocalization.Get ("Mission/Scan3Systems_ach_description"); } }
		public static string Scan3Systems_ach_name{ get {return ScriptLocalization.Get ("Mission/Scan3Systems_ach_name"); } }
		public static string Scan7Systems_ach_description{ get {return ScriptLocalization.Get ("Mission/Scan7Systems_ach_description"); } }
		public static string Scan7Systems_ach_name{ get {return ScriptLocalization.Get ("Mission/Scan7Systems_ach_name"); } }
		public static string ScoutEnemy_ach_description{ get {return ScriptLocalization.Get ("Mission/ScoutEnemy_ach_description"); } }
		public static string ScoutEnemy_ach_name{ get {return ScriptLocalization.Get ("Mission/ScoutEnemy_ach_name"); } }
		public static string Shipyard2_ach_description{ get {return ScriptLocalization.Get ("Mission/Shipyard2_ach_description"); } }
		public static string Shipyard2_ach_name{ get {return ScriptLocalization.Get ("Mission/Shipyard2_ach_name"); } }
		/// <summary>
		/// The three Steal*Resources stems run from the longest number to the shortest by character
		/// order. The Crystall and Titanium stems follow because 'C' and 'T' in "Steal200000C…" and
		/// "Steal200000T…" sort after the zeros of "Steal50000…"? No: they sort by the first digit,
		/// '2' before '5', so Steal200000Crystall, then Steal200000Titanium, then
		/// Steal50000Titanium.
		/// </summary>
		public static string Steal1000000000Resources_ach_description{ get {return ScriptLocalization.Get ("Mission/Steal1000000000Resources_ach_description"); } }
		public static string Steal1000000000Resources_ach_name{ get {return ScriptLocalization.Get ("Mission/Steal1000000000Resources_ach_name"); } }
		public static string Steal100000000Resources_ach_description{ get {return ScriptLocalization.Get ("Mission/Steal100000000Resources_ach_description"); } }
		public static string Steal100000000Resources_ach_name{ get {return ScriptLocalization.Get ("Mission/Steal100000000Resources_ach_name"); } }
		public static string Steal10000000Resources_ach_description{ get {return ScriptLocalization.Get ("Mission/Steal10000000Resources_ach_description"); } }
		public static string Steal10000000Resources_ach_name{ get {return ScriptLocalization.Get ("Mission/Steal10000000Resources_ach_name"); } }
		public static string Steal200000Crystall_ach_description{ get {return ScriptLocalization.Get ("Mission/Steal200000Crystall_ach_description"); } }
		public static string Steal200000Crystall_ach_name{ get {return ScriptLocalization.Get ("Mission/Steal200000Crystall_ach_name"); } }
		public static string Steal200000Titanium_ach_description{ get {return ScriptLocalization.Get ("Mission/Steal200000Titanium_ach_description"); } }
		public static string Steal200000Titanium_ach_name{ get {return ScriptLocalization.Get ("Mission/Steal200000Titanium_ach_name"); } }
		public static string Steal50000Titanium_ach_description{ get {return ScriptLocalization.Get ("Mission/Steal50000Titanium_ach_description"); } }
		public static string Steal50000Titanium_ach_name{ get {return ScriptLocalization.Get ("Mission/Steal50000Titanium_ach_name"); } }
		public static string Vault1_ach_description{ get {return ScriptLocalization.Get ("Mission/Vault1_ach_description"); } }
		public static string Vault1_ach_name{ get {return ScriptLocalization.Get ("Mission/Vault1_ach_name"); } }
		/// <summary>
		/// Win1000000Times, Win100000Times and Win10000Times are three keys ordered by character
		/// comparison, longest first. None is derived from another at run time.
		/// </summary>
		public static string Win1000000Times_ach_description{ get {return ScriptLocalization.Get ("Mission/Win1000000Times_ach_description"); } }
		public static string Win1000000Times_ach_name{ get {return ScriptLocalization.Get ("Mission/Win1000000Times_ach_name"); } }
		public static string Win100000Times_ach_description{ get {return ScriptLocalization.Get ("Mission/Win100000Times_ach_description"); } }
		public static string Win100000Times_ach_name{ get {return ScriptLocalization.Get ("Mission/Win100000Times_ach_name"); } }
		public static string Win10000Times_ach_description{ get {return ScriptLocalization.Get ("Mission/Win10000Times_ach_description"); } }
		public static string Win10000Times_ach_name{ get {return ScriptLocalization.Get ("Mission/Win10000Times_ach_name"); } }
		/// <summary>
		/// Win100Wormholes, Win10Wormholes, Win20Wormholes and Win40Wormholes show the same rule.
		/// "Win100" comes before "Win10W" because '0' sorts before 'W'.
		/// </summary>
		public static string Win100Wormholes_ach_description{ get {return ScriptLocalization.Get ("Mission/Win100Wormholes_ach_description"); } }
		public static string Win100Wormholes_ach_name{ get {return ScriptLocalization.Get ("Mission/Win100Wormholes_ach_name"); } }
		public static string Win10Wormholes_ach_description{ get {return ScriptLocalization.Get ("Mission/Win10Wormholes_ach_description"); } }
		public static string Win10Wormholes_ach_name{ get {return ScriptLocalization.Get ("Mission/Win10Wormholes_ach_name"); } }
		public static string Win20Wormholes_ach_description{ get {return ScriptLocalization.Get ("Mission/Win20Wormholes_ach_description"); } }
		public static string Win20Wormholes_ach_name{ get {return ScriptLocalization.Get ("Mission/Win20Wormholes_ach_name"); } }
		public static string Win40Wormholes_ach_description{ get {return ScriptLocalization.Get ("Mission/Win40Wormholes_ach_description"); } }
		public static string Win40Wormholes_ach_name{ get {return ScriptLocalization.Get ("Mission/Win40Wormholes_ach_name"); } }
		/// <summary>
		/// WinOpponentOnlyS1 to S5 are five fixed stems. A caller that selects by number n builds
		/// "Mission/WinOpponentOnlyS" + n + "_ach_name"; n = 4 gives the same call as
		/// WinOpponentOnlyS4_ach_name.
		/// </summary>
		public static string WinOpponentOnlyS1_ach_description{ get {return ScriptLocalization.Get ("Mission/WinOpponentOnlyS1_ach_description"); } }
		public static string WinOpponentOnlyS1_ach_name{ get {return ScriptLocalization.Get ("Mission/WinOpponentOnlyS1_ach_name"); } }
		public static string WinOpponentOnlyS2_ach_description{ get {return ScriptLocalization.Get ("Mission/WinOpponentOnlyS2_ach_description"); } }
		public static string WinOpponentOnlyS2_ach_name{ get {return ScriptLocalization.Get ("Mission/WinOpponentOnlyS2_ach_name"); } }
		public static string WinOpponentOnlyS3_ach_description{ get {return ScriptLocalization.Get ("Mission/WinOpponentOnlyS3_ach_description"); } }
		public static string WinOpponentOnlyS3_ach_name{ get {return ScriptLocalization.Get ("Mission/WinOpponentOnlyS3_ach_name"); } }
		public static string WinOpponentOnlyS4_ach_description{ get {return ScriptLocalization.Get ("Mission/WinOpponentOnlyS4_ach_description"); } }
		public static string WinOpponentOnlyS4_ach_name{ get {return ScriptLocalization.Get ("Mission/WinOpponentOnlyS4_ach_name"); } }
		public static string WinOpponentOnlyS5_ach_description{ get {return ScriptLocalization.Get ("Mission/WinOpponentOnlyS5_ach_description"); } }
		public static string WinOpponentOnlyS5_ach_name{ get {return ScriptLocalization.Get ("Mission/WinOpponentOnlyS5_ach_name"); } }
		public static string WinOpponentUsingOnlyH1_ach_description{ get {return ScriptLocalization.Get ("Mission/WinOpponentUsingOnlyH1_ach_description"); } }
		public static string WinOpponentUsingOnlyH1_ach_name{ get {return ScriptLocalization.Get ("Mission/WinOpponentUsingOnlyH1_ach_name"); } }
		public static string WinOpponentUsingOnlyH2_ach_description{ get {return ScriptLocalization.Get ("Mission/WinOpponentUsingOnlyH2_ach_description"); } }
		public static string WinOpponentUsingOnlyH2_ach_name{ get {return ScriptLocalization.Get ("Mission/WinOpponentUsingOnlyH2_ach_name"); } }
		public static string WinOpponentUsingOnlyH3_ach_description{ get {return ScriptLocalization.Get ("Mission/WinOpponentUsingOnlyH3_ach_description"); } }
		public static string WinOpponentUsingOnlyH3_ach_name{ get {return ScriptLocalization.Get ("Mission/WinOpponentUsingOnlyH3_ach_name"); } }
		/// <summary>
		/// WinOpponentUsingOnlyL1_1 is listed before WinOpponentUsingOnlyL1 because after the
		/// shared "L1_" the next characters compare '1' against 'a'. The _1 variant is its own key
		/// and does not fall back to the plain one.
		/// </summary>
		public static string WinOpponentUsingOnlyL1_1_ach_description{ get {return ScriptLocalization.Get ("Mission/WinOpponentUsingOnlyL1_1_ach_description"); } }
		public static string WinOpponentUsingOnlyL1_1_ach_name{ get {return ScriptLocalization.Get ("Mission/WinOpponentUsingOnlyL1_1_ach_name"); } }
		public static string WinOpponentUsingOnlyL1_ach_description{ get {return ScriptLocalization.Get ("Mission/WinOpponentUsingOnlyL1_ach_description"); } }
		public static string WinOpponentUsingOnlyL1_ach_name{ get {return ScriptLocalization.Get ("Mission/WinOpponentUsingOnlyL1_ach_name"); } }
		public static string WinOpponentUsingOnlyL2_ach_description{ get {return ScriptLocalization.Get ("Mission/WinOpponentUsingOnlyL2_ach_description"); } }
		public static string WinOpponentUsingOnlyL2_ach_name{ get {return ScriptLocalization.Get ("Mission/WinOpponentUsingOnlyL2_ach_name"); } }
		public static string WinOpponentUsingOnlyL3_ach_description{ get {return ScriptLocalization.Get ("Mission/WinOpponentUsingOnlyL3_ach_description"); } }
		public static string WinOpponentUsingOnlyL3_ach_name{ get {return ScriptLocalization.Get ("Mission/WinOpponentUsingOnlyL3_ach_name"); } }
		/// <summary>
		/// WinPirateOnlyS1_1 and WinPirateOnlyS1 follow the same rule, with the suffixed key first.
		/// Changing the suffix on one of them changes the term it reads and leaves the other alone.
		/// </summary>
		public static string WinPirateOnlyS1_1_ach_description{ get {return ScriptLocalization.Get ("Mission/WinPirateOnlyS1_1_ach_description"); } }
		public static string WinPirateOnlyS1_1_ach_name{ get {return ScriptLocalization.Get ("Mission/WinPirateOnlyS1_1_ach_name"); } }
		public static string WinPirateOnlyS1_ach_description{ get {return ScriptLocalization.Get ("Mission/WinPirateOnlyS1_ach_description"); } }
		public static string WinPirateOnlyS1_ach_name{ get {return ScriptLocalization.Get ("Mission/WinPirateOnlyS1_ach_name"); } }
		public static string WinPirateOnlyS2_1_ach_description{ get {return ScriptLocalization.Get ("Mission/WinPirateOnlyS2_1_ach_description"); } }
		public static string WinPirateOnlyS2_1_ach_name{ get {return ScriptLocalization.Get ("Mission/WinPirateOnlyS2_1_ach_name"); } }
		public static string WinPirateOnlyS2_ach_description{ get {return ScriptLocalization.Get ("Mission/WinPirateOnlyS2_ach_description"); } }
		public static string WinPirateOnlyS2_ach_name{ get {return ScriptLocalization.Get ("Mission/WinPirateOnlyS2_ach_name"); } }
		public static string WinPirateOnlyS3_1_ach_description{ get {return ScriptLocalization.Get ("Mission/WinPirateOnlyS3_1_ach_description"); } }
		public static string WinPirateOnlyS3_1_ach_name{ get {return ScriptLocalization.Get ("Mission/WinPirateOnlyS3_1_ach_name"); } }
		public static string WinPirateOnlyS3_ach_description{ get {return ScriptLocalization.Get ("Mission/WinPirateOnlyS3_ach_description"); } }
		public static string WinPirateOnlyS3_ach_name{ get {return ScriptLocalization.Get ("Mission/WinPirateOnlyS3_ach_name"); } }
		public static string WinPirateOnlyS4_1_ach_description{ get {return ScriptLocalization.Get ("Mission/WinPirateOnlyS4_1_ach_description"); } }
		public static string WinPirateOnlyS4_1_ach_name{ get {return ScriptLocalization.Get ("Mission/WinPirateOnlyS4_1_ach_name"); } }
		public static string WinPirateOnlyS4_ach_description{ get {return ScriptLocalization.Get ("Mission/WinPirateOnlyS4_ach_description"); } }
		public static string WinPirateOnlyS4_ach_name{ get {return ScriptLocalization.Get ("Mission/WinPirateOnlyS4_ach_name"); } }
		public static string WinPirateOnlyS5_1_ach_description{ get {return ScriptLocalization.Get ("Mission/WinPirateOnlyS5_1_ach_description"); } }
		public static string WinPirateOnlyS5_1_ach_name{ get {return ScriptLocalization.Get ("Mission/WinPirateOnlyS5_1_ach_name"); } }
		/// <summary>
		/// WinPirateUsingOnlyH1 to H3 and the L variants mirror the Opponent group above, but their
		/// keys begin "Mission/WinPirate…". They share no lookup with the Opponent terms.
		/// </summary>
		public static string WinPirateUsingOnlyH1_ach_description{ get {return ScriptLocalization.Get ("Mission/WinPirateUsingOnlyH1_ach_description"); } }
		public static string WinPirateUsingOnlyH1_ach_name{ get {return ScriptLocalization.Get ("Mission/WinPirateUsingOnlyH1_ach_name"); } }
		public static string WinPirateUsingOnlyH2_ach_description{ get {return ScriptLocalization.Get ("Mission/WinPirateUsingOnlyH2_ach_description"); } }
		public static string WinPirateUsingOnlyH2_ach_name{ get {return ScriptLocalization.Get ("Mission/WinPirateUsingOnlyH2_ach_name"); } }
		public static string WinPirateUsingOnlyH3_ach_description{ get {return ScriptLocalization.Get ("Mission/WinPirateUsingOnlyH3_ach_description"); } }
		public static string WinPirateUsingOnlyH3_ach_name{ get {return ScriptLocalization.Get ("Mission/WinPirateUsingOnlyH3_ach_name"); } }
		public static string WinPirateUsingOnlyL1_1_ach_description{ get {return ScriptLocalization.Get ("Mission/WinPirateUsingOnlyL1_1_ach_description"); } }
		public static string WinPirateUsingOnlyL1_1_ach_name{ get {return ScriptLocalization.Get ("Mission/WinPirateUsingOnlyL1_1_ach_name"); } }
		public static string WinPirateUsingOnlyL1_ach_description{ get {return ScriptLocalization.Get ("Mission/WinPirateUsingOnlyL1_ach_description"); } }
		public static string WinPirateUsingOnlyL1_ach_name{ get {return ScriptLocalization.Get ("Mission/WinPirateUsingOnlyL1_ach_name"); } }
		public static string WinPirateUsingOnlyL2_1_ach_description{ get {return ScriptLocalization.Get ("Mission/WinPirateUsingOnlyL2_1_ach_description"); } }
		public static string WinPirateUsingOnlyL2_1_ach_name{ get {return ScriptLocalization.Get ("Mission/WinPirateUsingOnlyL2_1_ach_name"); } }
		public static string WinPirateUsingOnlyL2_ach_description{ get {return ScriptLocalization.Get ("Mission/WinPirateUsingOnlyL2_ach_description"); } }
		public static string WinPirateUsingOnlyL2_ach_name{ get {return ScriptLocalization.Get ("Mission/WinPirateUsingOnlyL2_ach_name"); } }
		public static string WinPirateUsingOnlyL3_ach_description{ get {return ScriptLocalization.Get ("Mission/WinPirateUsingOnlyL3_ach_description"); } }
		public static string WinPirateUsingOnlyL3_ach_name{ get {return ScriptLocalization.Get ("Mission/WinPirateUsingOnlyL3_ach_name"); } }
		/// <summary>
		/// WinWithoutRockets_1 comes before WinWithoutRockets for the same character-order reason
		/// as the other _1 keys. Each has a separate description and name.
		/// </summary>
		public static string WinWithoutRockets_1_ach_description{ get {return ScriptLocalization.Get ("Mission/WinWithoutRockets_1_ach_description"); } }
		public static string WinWithoutRockets_1_ach_name{ get {return ScriptLocalization.Get ("Mission/WinWithoutRockets_1_ach_name"); } }
		public static string WinWithoutRockets_ach_description{ get {return ScriptLocalization.Get ("Mission/WinWithoutRockets_ach_description"); } }
		public static string WinWithoutRockets_ach_name{ get {return ScriptLocalization.Get ("Mission/WinWithoutRockets_ach_name"); } }
		/// <summary>
		/// WinWormhole comes before WinWormholeOnlyS1 because '_' in "WinWormhole_ach" sorts before
		/// 'o' when case is ignored. The plain stem is a term of its own, not a prefix of the
		/// others.
		/// </summary>
		public static string WinWormhole_ach_description{ get {return ScriptLocalization.Get ("Mission/WinWormhole_ach_description"); } }
		public static string WinWormhole_ach_name{ get {return ScriptLocalization.Get ("Mission/WinWormhole_ach_name"); } }
		public static string WinWormholeOnlyS1_ach_description{ get {return ScriptLocalization.Get ("Mission/WinWormholeOnlyS1_ach_description"); } }
		public static string WinWormholeOnlyS1_ach_name{ get {return ScriptLocalization.Get ("Mission/WinWormholeOnlyS1_ach_name"); } }
		public static string WinWormholeOnlyS2_ach_description{ get {return ScriptLocalization.Get ("Mission/WinWormholeOnlyS2_ach_description"); } }
		public static string WinWormholeOnlyS2_ach_name{ get {return ScriptLocalization.Get ("Mission/WinWormholeOnlyS2_ach_name"); } }
		public static string WinWormholeOnlyS3_ach_description{ get {return ScriptLocalization.Get ("Mission/WinWormholeOnlyS3_ach_description"); } }
		public static string WinWormholeOnlyS3_ach_name{ get {return ScriptLocalization.Get ("Mission/WinWormholeOnlyS3_ach_name"); } }
		public static string WinWormholeOnlyS4_ach_description{ get {return ScriptLocalization.Get ("Mission/WinWormholeOnlyS4_ach_description"); } }
		public static string WinWormholeOnlyS4_ach_name{ get {return ScriptLocalization.Get ("Mission/WinWormholeOnlyS4_ach_name"); } }
		public static string WinWormholeOnlyS5_ach_description{ get {return ScriptLocalization.Get ("Mission/WinWormholeOnlyS5_ach_description"); } }
		public static string WinWormholeOnlyS5_ach_name{ get {return ScriptLocalization.Get ("Mission/WinWormholeOnlyS5_ach_name"); } }
		/// <summary>
		/// WinWormholeUsingOnly* stems end the Mission class. Each has the same description and
		/// name pairing as the Opponent and Pirate groups, under its own keys.
		/// </summary>
		public static string WinWormholeUsingOnlyH1_ach_description{ get {return ScriptLocalization.Get ("Mission/WinWormholeUsingOnlyH1_ach_description"); } }
		public static string WinWormholeUsingOnlyH1_ach_name{ get {return ScriptLocalization.Get ("Mission/WinWormholeUsingOnlyH1_ach_name"); } }
		public static string WinWormholeUsingOnlyH2_ach_description{ get {return ScriptLocalization.Get ("Mission/WinWormholeUsingOnlyH2_ach_description"); } }
		public static string WinWormholeUsingOnlyH2_ach_name{ get {return ScriptLocalization.Get ("Mission/WinWormholeUsingOnlyH2_ach_name"); } }
		public static string WinWormholeUsingOnlyH3_ach_description{ get {return ScriptLocalization.Get ("Mission/WinWormholeUsingOnlyH3_ach_description"); } }
		public static string WinWormholeUsingOnlyH3_ach_name{ get {return ScriptLocalization.Get ("Mission/WinWormholeUsingOnlyH3_ach_name"); } }
		public static string WinWormholeUsingOnlyL1_ach_description{ get {return ScriptLocalization.Get ("Mission/WinWormholeUsingOnlyL1_ach_description"); } }
		public static string WinWormholeUsingOnlyL1_ach_name{ get {return ScriptLocalization.Get ("Mission/WinWormholeUsingOnlyL1_ach_name"); } }
		public static string WinWormholeUsingOnlyL2_ach_description{ get {return ScriptLocalization.Get ("Mission/WinWormholeUsingOnlyL2_ach_description"); } }
		public static string WinWormholeUsingOnlyL2_ach_name{ get {return ScriptLocalization.Get ("Mission/WinWormholeUsingOnlyL2_ach_name"); } }
	}
	/// <summary>
	/// Holds the terms whose keys start with "Names_Infos/". Many stems have three keys: _info,
	/// _name and _small_info (Portal, R1Mine, Shipyard and others). The numbered stems such as
	/// Ship1 to Ship6 have only _info and _name.
	/// </summary>
	public static class Names_Infos
	{
		public static string Additional_for_unit{ get {return ScriptLocalization.Get ("Names_Infos/Additional_for_unit"); } }
		/// <summary>
		/// Cannon_empty_slot and the Cannon_slot_* keys are separate from the numbered Cannon1 to
		/// Cannon6 terms. Cannon_slot_small_info exists only for the slot stem, not for the
		/// numbered cannons.
		/// </summary>
		public static string Cannon_empty_slot{ get {return ScriptLocalization.Get ("Names_Infos/Cannon_empty_slot"); } }
		public static string Cannon_slot_info{ get {return ScriptLocalization.Get ("Names_Infos/Cannon_slot_info"); } }
		public static string Cannon_slot_name{ get {return ScriptLocalization.Get ("Names_Infos/Cannon_slot_name"); } }
		public static string Cannon_slot_small_info{ get {return ScriptLocalization.Get ("Names_Infos/Cannon_slot_small_info"); } }
		/// <summary>
		/// Cannon1 to Cannon6 each have an _info and a _name property. Selecting by number n means
		/// building "Names_Infos/Cannon" + n + "_name"; n = 5 gives the same call as Cannon5_name.
		/// </summary>
		public static string Cannon1_info{ get {return ScriptLocalization.Get ("Names_Infos/Cannon1_info"); } }
		public static string Cannon1_name{ get {return ScriptLocalization.Get ("Names_Infos/Cannon1_name"); } }
		public static string Cannon2_info{ get {return ScriptLocalization.Get ("Names_Infos/Cannon2_info"); } }
		public static string Cannon2_name{ get {return ScriptLocalization.Get ("Names_Infos/Cannon2_name"); } }
		public static string Cannon3_info{ get {return ScriptLocalization.Get ("Names_Infos/Cannon3_info"); } }
		public static string Cannon3_name{ get {return ScriptLocalization.Get ("Names_Infos/Cannon3_name"); } }
		public static string Cannon4_info{ get {return ScriptLocalization.Get ("Names_Infos/Cannon4_info"); } }
		public static string Cannon4_name{ get {return ScriptLocalization.Get ("Names_Infos/Cannon4_name"); } }
		public static string Cannon5_info{ get {return ScriptLocalization.Get ("Names_Infos/Cannon5_info"); } }
		public static string Cannon5_name{ get {return ScriptLocalization.Get ("Names_Infos/Cannon5_name"); } }
		public static string Cannon6_info{ get {return ScriptLocalization.Get ("Names_Infos/Cannon6_info"); } }
		public static string Cannon6_name{ get {return ScriptLocalization.Get ("Names_Infos/Cannon6_name"); } }
		/// <summary>
		/// Captain1 and Captain2 follow the same numbered pair pattern. There is no Captain3
		/// property, so a built key for it goes to GetTermTranslation unchanged.
		/// </summary>
		public static string Captain1_info{ get {return ScriptLocalization.Get ("Names_Infos/Captain1_info"); } }
		public static string Captain1_name{ get {return ScriptLocalization.Get ("Names_Infos/Captain1_name"); } }
		public static string Captain2_info{ get {return ScriptLocalization.Get ("Names_Infos/Captain2_info"); } }
		public static string Captain2_name{ get {return ScriptLocalization.Get ("Names_Infos/Captain2_name"); } }
		/// <summary>
		/// The Common1 to Common8 keys join a running number with another stem, as in
		/// Common1_R1Mine_name. That is a different key from R1Mine_name, so the two terms are
		/// edited and looked up separately.
		/// </summary>
		public static string Common1_R1Mine_info{ get {return ScriptLocalization.Get ("Names_Infos/Common1_R1Mine_info"); } }
		public static string Common1_R1Mine_name{ get {return ScriptLocalization.Get ("Names_Infos/Common1_R1Mine_name"); } }
		public static string Common2_R2Mine_info{ get {return ScriptLocalization.Get ("Names_Infos/Common2_R2Mine_info"); } }
		public static string Common2_R2Mine_name{ get {return ScriptLocalization.Get ("Names_Infos/Common2_R2Mine_name"); } }
		public static string Common3_R1Stor_info{ get {return ScriptLocalization.Get ("Names_Infos/Common3_R1Stor_info"); } }
		public static string Common3_R1Stor_name{ get {return ScriptLocalization.Get ("Names_Infos/Common3_R1Stor_name"); } }
		public static string Common4_R2Stor_info{ get {return ScriptLocalization.Get ("Names_Infos/Common4_R2Stor_info"); } }
		public static string Common4_R2Stor_name{ get {return ScriptLocalization.Get ("Names_Infos/Common4_R2Stor_name"); } }
		public static string Common5_vault_info{ get {return ScriptLocalization.Get ("Names_Infos/Common5_vault_info"); } }
		public static string Common5_vault_name{ get {return ScriptLocalization.Get ("Names_Infos/Common5_vault_name"); } }
		public static string Common6_R1Planets_info{ get {return ScriptLocalization.Get ("Names_Infos/Common6_R1Planets_info"); } }
		public static string Common6_R1Planets_name{ get {return ScriptLocalization.Get ("Names_Infos/Common6_R1Planets_name"); } }
		public static string Common7_R2Planets_info{ get {return ScriptLocalization.Get ("Names_Infos/Common7_R2Planets_info"); } }
		public static string Common7_R2Planets_name{ get {return ScriptLocalization.Get ("Names_Infos/Common7_R2Planets_name"); } }
		public static string Common8_Scan_info{ get {return ScriptLocalization.Get ("Names_Infos/Common8_Scan_info"); } }
		public static string Common8_Scan_name{ get {return ScriptLocalization.Get ("Names_Infos/Common8_Scan_name"); } }
		/// <summary>
		/// Defence_hangar has _info, _name and _small_info keys. _small_info is a third independent
		/// term, not a shortened form of _info built here.
		/// </summary>
		public static string Defence_hangar_info{ get {return ScriptLocalization.Get ("Names_Infos/Defence_hangar_info"); } }
		public static string Defence_hangar_name{ get {return ScriptLocalization.Get ("Names_Infos/Defence_hangar_name"); } }
		public static string Defence_hangar_small_info{ get {return ScriptLocalization.Get ("Names_Infos/Defence_hangar_small_info"); } }
		/// <summary>
		/// Main_ship has only _info and _name, with no _small_info property. Reading a small-info
		/// text for it would need a hand-built key.
		/// </summary>
		public static string Main_ship_info{ get {return ScriptLocalization.Get ("Names_Infos/Main_ship_info"); } }
		public static string Main_ship_name{ get {return ScriptLocalization.Get ("Names_Infos/Main_ship_name"); } }
		public static string Portal_info{ get {return ScriptLocalization.Get ("Names_Infos/Portal_info"); } }
		public static string Portal_name{ get {return ScriptLocalization.Get ("Names_Infos/Portal_name"); } }
		public static string Portal_small_info{ get {return ScriptLocalization.Get ("Names_Infos/Portal_small_info"); } }
		/// <summary>
		/// R1Mine, R1Storage, R2Mine and R2Storage each have all three suffixes. The digit in the
		/// stem is part of the key text and decides which term is read.
		/// </summary>
		public static string R1Mine_info{ get {return ScriptLocalization.Get ("Names_Infos/R1Mine_info"); } }
		public static string R1Mine_name{ get {return ScriptLocalization.Get ("Names_Infos/R1Mine_name"); } }
		public static string R1Mine_small_info{ get {return ScriptLocalization.Get ("Names_Infos/R1Mine_small_info"); } }
		public static string R1Storage_info{ get {return ScriptLocalization.Get ("Names_Infos/R1Storage_info"); } }
		public static string R1Storage_name{ get {return ScriptLocalization.Get ("Names_Infos/R1Storage_name"); } }
		public static string R1Storage_small_info{ get {return ScriptLocalization.Get ("Names_Infos/R1Storage_small_info"); } }
		public static string R2Mine_info{ get {return ScriptLocalization.Get ("Names_Infos/R2Mine_info"); } }
		public static string R2Mine_name{ get {return ScriptLocalization.Get ("Names_Infos/R2Mine_name"); } }
		public static string R2Mine_small_info{ get {return ScriptLocalization.Get ("Names_Infos/R2Mine_small_info"); } }
		public static string R2Storage_info{ get {return ScriptLocalization.Get ("Names_Infos/R2Storage_info"); } }
		public static string R2Storage_name{ get {return ScriptLocalization.Get ("Names_Infos/R2Storage_name"); } }
		public static string R2Storage_small_info{ get {return ScriptLocalization.Get ("Names_Infos/R2Storage_small_info"); } }
		public static string Science_lab_info{ get {return ScriptLocalization.Get ("Names_Infos/Science_lab_info"); } }
		public static string Science_lab_name{ get {return ScriptLocalization.Get ("Names_Infos/Science_lab_name"); } }
		public static string Science_lab_small_info{ get {return ScriptLocalization.Get ("Names_Infos/Science_lab_small_info"); } }
		/// <summary>
		/// shieldSlot starts lowercase and uses camel case. It sorts between Science_lab_small_info
		/// and Ship1_info because, ignoring case, "shie" falls after "scie" and before "ship".
		/// </summary>
		public static string shieldSlot{ get {return ScriptLocalization.Get ("Names_Infos/shieldSlot"); } }
		/// <summary>
		/// Ship1 to Ship6 are fixed pairs. For ship number n, build "Names_Infos/Ship" + n +
		/// "_info" to get the same lookup as the matching property, for example Ship3_info when n =
		/// 3.
		/// </summary>
		public static string Ship1_info{ get {return ScriptLocalization.Get ("Names_Infos/Ship1_info"); } }
		public static string Ship1_name{ get {return ScriptLocalization.Get ("Names_Infos/Ship1_name"); } }
		public static string Ship2_info{ get {return ScriptLocalization.Get ("Names_Infos/Ship2_info"); } }
		public static string Ship2_name{ get {return ScriptLocalization.Get ("Names_Infos/Ship2_name"); } }
		public static string Ship3_info{ get {return ScriptLocalization.Get ("Names_Infos/Ship3_info"); } }
		public static string Ship3_name{ get {return ScriptLocalization.Get ("Names_Infos/Ship3_name"); } }
		public static string Ship4_info{ get {return ScriptLocalization.Get ("Names_Infos/Ship4_info"); } }
		public static string Ship4_name{ get {return ScriptLocalization.Get ("Names_Infos/Ship4_name"); } }
		public static string Ship5_info{ get {return ScriptLocalization.Get ("Names_Infos/Ship5_info"); } }
		public static string Ship5_name{ get {return ScriptLocalization.Get ("Names_Infos/Ship5_name"); } }
		public static string Ship6_info{ get {return ScriptLocalization.Get ("Names_Infos/Ship6_info"); } }
		public static string Ship6_name{ get {return ScriptLocalization.Get ("Names_Infos/Ship6_name"); } }
		/// <summary>
		/// Shipyard and Spell_factory carry the three-suffix pattern, while Spell1 to Spell6 below
		/// carry only _info and _name.
		/// </summary>
		public static string Shipyard_info{ get {return ScriptLocalization.Get ("Names_Infos/Shipyard_info"); } }
		public static string Shipyard_name{ get {return ScriptLocalization.Get ("Names_Infos/Shipyard_name"); } }
		public static string Shipyard_small_info{ get {return ScriptLocalization.Get ("Names_Infos/Shipyard_small_info"); } }
		public static string Spell_factory_info{ get {return ScriptLocalization.Get ("Names_Infos/Spell_factory_info"); } }
		public static string Spell_factory_name{ get {return ScriptLocalization.Get ("Names_Infos/Spell_factory_name"); } }
		public static string Spell_factory_small_info{ get {return ScriptLocalization.Get ("Names_Infos/Spell_factory_small_info"); } }
		/// <summary>
		/// Spell1 to Spell6 are the last Names_Infos members. They are numbered like Cannon and
		/// Ship, and each is an independent lookup.
		/// </summary>
		public static string Spell1_info{ get {return ScriptLocalization.Get ("Names_Infos/Spell1_info"); } }
		public static string Spell1_name{ get {return ScriptLocalization.Get ("Names_Infos/Spell1_name"); } }
		public static string Spell2_info{ get {return ScriptLocalization.Get ("Names_Infos/Spell2_info"); } }
		public static string Spell2_name{ get {return ScriptLocalization.Get ("Names_Infos/Spell2_name"); } }
		public static string Spell3_info{ get {return ScriptLocalization.Get ("Names_Infos/Spell3_info"); } }
		public static string Spell3_name{ get {return ScriptLocalization.Get ("Names_Infos/Spell3_name"); } }
		public static string Spell4_info{ get {return ScriptLocalization.Get ("Names_Infos/Spell4_info"); } }
		public static string Spell4_name{ get {return ScriptLocalization.Get ("Names_Infos/Spell4_name"); } }
		public static string Spell5_info{ get {return ScriptLocalization.Get ("Names_Infos/Spell5_info"); } }
		public static string Spell5_name{ get {return ScriptLocalization.Get ("Names_Infos/Spell5_name"); } }
		public static string Spell6_info{ get {return ScriptLocalization.Get ("Names_Infos/Spell6_info"); } }
		public static string Spell6_name{ get {return ScriptLocalization.Get ("Names_Infos/Spell6_name"); } }
	}
	/// <summary>
	/// Holds the terms whose keys start with "PlanetNames/". These keys contain spaces, which
	/// identifiers cannot hold, so each space becomes an underscore in the property name while the
	/// literal keeps the space. Absolute_Defence reads "PlanetNames/Absolute Defence". To translate
	/// a name held as data, build Get("PlanetNames/" + name).
	/// </summary>
	public static class PlanetNames
	{
		public static string Absolute_Defence{ get {return ScriptLocalization.Get ("PlanetNames/Absolute Defence"); } }
		public static string Annihilation{ get {return ScriptLocalization.Get ("PlanetNames/Annihilation"); } }
		public static string Annihilators{ get {return ScriptLocalization.Get ("PlanetNames/Annihilators"); } }
		public static string Armored_Legion{ get {return ScriptLocalization.Get ("PlanetNames/Armored Legion"); } }
		public static string Assault_Wave{ get {return ScriptLocalization.Get ("PlanetNames/Assault Wave"); } }
		public static string Astrofort{ get {return ScriptLocalization.Get ("PlanetNames/Astrofort"); } }
		public static string Balor{ get {return ScriptLocalization.Get ("PlanetNames/Balor"); } }
		public static string Banished{ get {return ScriptLocalization.Get ("PlanetNames/Banished"); } }
		public static string Barricades{ get {return ScriptLocalization.Get ("PlanetNames/Barricades"); } }
		/// <summary>
		/// The Black_* keys keep each word's own case from the term, so Black_moon reads
		/// "PlanetNames/Black moon" with a lowercase m, while Black_Nebula keeps its capital N.
		/// Changing case in the literal changes which term is asked for.
		/// </summary>
		public static string Black_Guards{ get {return ScriptLocalization.Get ("PlanetNames/Black Guards"); } }
		public static string Black_moon{ get {return ScriptLocalization.Get ("PlanetNames/Black moon"); } }
		public static string Black_Nebula{ get {return ScriptLocalization.Get ("PlanetNames/Black Nebula"); } }
		public static string Black_Nova{ get {return ScriptLocalization.Get ("PlanetNames/Black Nova"); } }
		public static string Black_Rogues{ get {return ScriptLocalization.Get ("PlanetNames/Black Rogues"); } }
		public static string Black_Sun_Empire{ get {return ScriptLocalization.Get ("PlanetNames/Black Sun Empire"); } }
		public static string Black_Titan{ get {return ScriptLocalization.Get ("PlanetNames/Black Titan"); } }
		public static string Black_Void{ get {return ScriptLocalization.Get ("PlanetNames/Black Void"); } }
		public static string Blazing_Force{ get {return ScriptLocalization.Get ("PlanetNames/Blazing Force"); } }
		public static string Blizzard{ get {return ScriptLocalization.Get ("PlanetNames/Blizzard"); } }
		public static string Brutes{ get {return ScriptLocalization.Get ("PlanetNames/Brutes"); } }
		public static string BUG___FIX_ME{ get {return ScriptLocalization.Get ("PlanetNames/BUG - FIX ME"); } }
		public static string Bullet_storm{ get {return ScriptLocalization.Get ("PlanetNames/Bullet storm"); } }
		public static string Burning_Beam{ get {return ScriptLocalization.Get ("PlanetNames/Burning Beam"); } }
		public static string Burning_Rays{ get {return ScriptLocalization.Get ("PlanetNames/Burning Rays"); } }
		public static string Burning_Stars{ get {return ScriptLocalization.Get ("PlanetNames/Burning Stars"); } }
		public static string Burning_Void{ get {return ScriptLocalization.Get ("PlanetNames/Burning Void"); } }
		/// <summary>
		/// Chaos also appears in WormholeNames. The enclosing class fixes the prefix, so
		/// PlanetNames.Chaos reads "PlanetNames/Chaos" and WormholeNames.Chaos reads
		/// "WormholeNames/Chaos". The same holds for Horde, Nova, Reapers, Shredders and Storm.
		/// </summary>
		public static string Chaos{ get {return ScriptLocalization.Get ("PlanetNames/Chaos"); } }
		public static string Chaos_Barrier{ get {return ScriptLocalization.Get ("PlanetNames/Chaos Barrier"); } }
		public static string Chaos_Fort{ get {return ScriptLocalization.Get ("PlanetNames/Chaos Fort"); } }
		public static string Chaos_Hammer{ get {return ScriptLocalization.Get ("PlanetNames/Chaos Hammer"); } }
		public static string Chaotic_Fire{ get {return ScriptLocalization.Get ("PlanetNames/Chaotic Fire"); } }
		public static string Chaotic_Storm{ get {return ScriptLocalization.Get ("PlanetNames/Chaotic Storm"); } }
		public static string Collateral_Damage{ get {return ScriptLocalization.Get ("PlanetNames/Collateral Damage"); } }
		public static string Colossus{ get {return ScriptLocalization.Get ("PlanetNames/Colossus"); } }
		public static string Cosmic_Rays{ get {return ScriptLocalization.Get ("PlanetNames/Cosmic Rays"); } }
		public static string Cosmic_Storm{ get {return ScriptLocalization.Get ("PlanetNames/Cosmic Storm"); } }
		public static string Counterstrike{ get {return ScriptLocalization.Get ("PlanetNames/Counterstrike"); } }
		public static string Covering_Fire{ get {return ScriptLocalization.Get ("PlanetNames/Covering Fire"); } }
		public static string Crossfire{ get {return ScriptLocalization.Get ("PlanetNames/Crossfire"); } }
		public static string Cyclone{ get {return ScriptLocalization.Get ("PlanetNames/Cyclone"); } }
		public static string Danger_Zone{ get {return ScriptLocalization.Get ("PlanetNames/Danger Zone"); } }
		public static string Deadly_Salvo{ get {return ScriptLocalization.Get ("PlanetNames/Deadly Salvo"); } }
		public static string Devastation{ get {return ScriptLocalization.Get ("PlanetNames/Devastation"); } }
		public static string Diamond_cohort{ get {return ScriptLocalization.Get ("PlanetNames/Diamond cohort"); } }
		public static string Diamond_Gang{ get {return ScriptLocalization.Get ("PlanetNames/Diamond Gang"); } }
		public static string Diamond_Horde{ get {return ScriptLocalization.Get ("PlanetNames/Diamond Horde"); } }
		public static string Disintegration{ get {return ScriptLocalization.Get ("PlanetNames/Disintegration"); } }
		public static string Disturbance{ get {return ScriptLocalization.Get ("PlanetNames/Disturbance"); } }
		public static string Divinity{ get {return ScriptLocalization.Get ("PlanetNames/Divinity"); } }
		public static string Dominance{ get {return ScriptLocalization.Get ("PlanetNames/Dominance"); } }
		public static string Doombringers{ get {return ScriptLocalization.Get ("PlanetNames/Doombringers"); } }
		public static string Dread_Outpost{ get {return ScriptLocalization.Get ("PlanetNames/Dread Outpost"); } }
		public static string Eclipse{ get {return ScriptLocalization.Get ("PlanetNames/Eclipse"); } }
		public static string Energy_Lance{ get {return ScriptLocalization.Get ("PlanetNames/Energy Lance"); } }
		/// <summary>
		/// Energy_Lance_II maps the key "Energy Lance II". It is a separate term from Energy_Lance,
		/// and Starfall_II relates to Starfall in the same way.
		/// </summary>
		public static string Energy_Lance_II{ get {return ScriptLocalization.Get ("PlanetNames/Energy Lance II"); } }
		public static string Erasers{ get {return ScriptLocalization.Get ("PlanetNames/Erasers"); } }
		public static string Erasing_chaos{ get {return ScriptLocalization.Get ("PlanetNames/Erasing chaos"); } }
		public static string Erasing_Hammer{ get {return ScriptLocalization.Get ("PlanetNames/Erasing Hammer"); } }
		public static string Erasing_Nova{ get {return ScriptLocalization.Get ("PlanetNames/Erasing Nova"); } }
		public static string Erasing_Storm{ get {return ScriptLocalization.Get ("PlanetNames/Erasing Storm"); } }
		public static string Erasing_Void{ get {return ScriptLocalization.Get ("PlanetNames/Erasing Void"); } }
		public static string Etheral_Nova{ get {return ScriptLocalization.Get ("PlanetNames/Etheral Nova"); } }
		public static string Eye_of_Storm{ get {return ScriptLocalization.Get ("PlanetNames/Eye of Storm"); } }
		public static string Fallen{ get {return ScriptLocalization.Get ("PlanetNames/Fallen"); } }
		public static string Farscape{ get {return ScriptLocalization.Get ("PlanetNames/Farscape"); } }
		public static string Fields_of_Death{ get {return ScriptLocalization.Get ("PlanetNames/Fields of Death"); } }
		public static string Finger_of_Death{ get {return ScriptLocalization.Get ("PlanetNames/Finger of Death"); } }
		public static string Fingers_of_Death{ get {return ScriptLocalization.Get ("PlanetNames/Fingers of Death"); } }
		public static string Fire_Nova{ get {return ScriptLocalization.Get ("PlanetNames/Fire Nova"); } }
		public static string Fire_Rain{ get {return ScriptLocalization.Get ("PlanetNames/Fire Rain"); } }
		public static string Fire_Seeds{ get {return ScriptLocalization.Get ("PlanetNames/Fire Seeds"); } }
		public static string Fortune_Brigands{ get {return ScriptLocalization.Get ("PlanetNames/Fortune Brigands"); } }
		public static string Fury{ get {return ScriptLocalization.Get ("PlanetNames/Fury"); } }
		public static string Galaxy_Hounds{ get {return ScriptLocalization.Get ("PlanetNames/Galaxy Hounds"); } }
		public static string Gods_wrath{ get {return ScriptLocalization.Get ("PlanetNames/Gods wrath"); } }
		public static string Grey_Skulls{ get {return ScriptLocalization.Get ("PlanetNames/Grey Skulls"); } }
		public static string Guardians{ get {return ScriptLocalization.Get ("PlanetNames/Guardians"); } }
		public static string Hailstorm{ get {return ScriptLocalization.Get ("PlanetNames/Hailstorm"); } }
		public static string Hammerfall{ get {return ScriptLocalization.Get ("PlanetNames/Hammerfall"); } }
		public static string Hammerheads{ get {return ScriptLocalization.Get ("PlanetNames/Hammerheads"); } }
		/// <summary>
		/// Headhunters and HeadHunters differ only in case. C# allows both because identifiers are
		/// case-sensitive, and each reads its own key, so removing or merging one changes what its
		/// callers get.
		/// </summary>
		public static string Headhunters{ get {return ScriptLocalization.Get ("PlanetNames/Headhunters"); } }
		public static string HeadHunters{ get {return ScriptLocalization.Get ("PlanetNames/HeadHunters"); } }
		public static string Heavy_Rain{ get {return ScriptLocalization.Get ("PlanetNames/Heavy Rain"); } }
		/// <summary>
		/// Hellstorm and HellStorm are another pair that differs only in case. Each literal matches
		/// its property's spelling, and each is looked up as a distinct term.
		/// </summary>
		public static string Hellfire{ get {return ScriptLocalization.Get ("PlanetNames/Hellfire"); } }
		public static string Hellstorm{ get {return ScriptLocalization.Get ("PlanetNames/Hellstorm"); } }
		public static string HellStorm{ get {return ScriptLocalization.Get ("PlanetNames/HellStorm"); } }
		public static string Hive{ get {return ScriptLocalization.Get ("PlanetNames/Hive"); } }
		public static string Horde{ get {return ScriptLocalization.Get ("PlanetNames/Horde"); } }
		public static string Hurricane{ get {return ScriptLocalization.Get ("PlanetNames/Hurricane"); } }
		public static string Impenetrable{ get {return ScriptLocalization.Get ("PlanetNames/Impenetrable"); } }
		public static string Invincible{ get {return ScriptLocalization.Get ("PlanetNames/Invincible"); } }
		public static string Ion_fort{ get {return ScriptLocalization.Get ("PlanetNames/Ion fort"); } }
		public static string Ion_Fortress{ get {return ScriptLocalization.Get ("PlanetNames/Ion Fortress"); } }
		public static string Ionisation{ get {return ScriptLocalization.Get ("PlanetNames/Ionisation"); } }
		public static string Kings_Cohort{ get {return ScriptLocalization.Get ("PlanetNames/Kings Cohort"); } }
		public static string Lancers{ get {return ScriptLocalization.Get ("PlanetNames/Lancers"); } }
		public static string Legion_of_Death{ get {return ScriptLocalization.Get ("PlanetNames/Legion of Death"); } }
		public static string Legioner{ get {return ScriptLocalization.Get ("PlanetNames/Legioner"); } }
		public static string Luminous_burst{ get {return ScriptLocalization.Get ("PlanetNames/Luminous burst"); } }
		public static string Main_colony{ get {return ScriptLocalization.Get ("PlanetNames/Main colony"); } }
		public static string Maniple{ get {return ScriptLocalization.Get ("PlanetNames/Maniple"); } }
		public static string Meteor_Shower{ get {return ScriptLocalization.Get ("PlanetNames/Meteor Shower"); } }
		public static string Mini_Gun{ get {return ScriptLocalization.Get ("PlanetNames/Mini Gun"); } }
		/// <summary>
		/// Nova, Nova_Fort and Nova_Outpost are three keys. Nova here is "PlanetNames/Nova", not
		/// the WormholeNames member of the same name.
		/// </summary>
		public static string Nova{ get {return ScriptLocalization.Get ("PlanetNames/Nova"); } }
		public static string Nova_Fort{ get {return ScriptLocalization.Get ("PlanetNames/Nova Fort"); } }
		public static string Nova_Outpost{ get {return ScriptLocalization.Get ("PlanetNames/Nova Outpost"); } }
		public static string One_For_All{ get {return ScriptLocalization.Get ("PlanetNames/One For All"); } }
		public static string One_man_Army{ get {return ScriptLocalization.Get ("PlanetNames/One man Army"); } }
		public static string Particle_flow{ get {return ScriptLocalization.Get ("PlanetNames/Particle flow"); } }
		public static string Phantom_Horde{ get {return ScriptLocalization.Get ("PlanetNames/Phantom Horde"); } }
		/// <summary>
		/// Pirate_s_outpost maps the key "Pirate's outpost". The apostrophe, like a space, cannot
		/// appear in an identifier, so the property name uses an underscore while the literal keeps
		/// the apostrophe.
		/// </summary>
		public static string Pirate_s_outpost{ get {return ScriptLocalization.Get ("PlanetNames/Pirate's outpost"); } }
		public static string Planetary_Downfall{ get {return ScriptLocalization.Get ("PlanetNames/Planetary Downfall"); } }
		/// <summary>
		/// Plasmoids and Plazmoids are spelled differently and are separate keys. Each is read
		/// exactly as written.
		/// </summary>
		public static string Plasmoids{ get {return ScriptLocalization.Get ("PlanetNames/Plasmoids"); } }
		public static string Plazmoids{ get {return ScriptLocalization.Get ("PlanetNames/Plazmoids"); } }
		public static string Plunder_Pirates{ get {return ScriptLocalization.Get ("PlanetNames/Plunder Pirates"); } }
		public static string Power_Barrier{ get {return ScriptLocalization.Get ("PlanetNames/Power Barrier"); } }
		public static string Prismatic_Sharks{ get {return ScriptLocalization.Get ("PlanetNames/Prismatic Sharks"); } }
		public static string Pulse_Nova{ get {return ScriptLocalization.Get ("PlanetNames/Pulse Nova"); } }
		public static string Quantum_Chaos{ get {return ScriptLocalization.Get ("PlanetNames/Quantum Chaos"); } }
		public static string Quantum_Nova{ get {return ScriptLocalization.Get ("PlanetNames/Quantum Nova"); } }
		public static string Quantum_Rogues{ get {return ScriptLocalization.Get ("PlanetNames/Quantum Rogues"); } }
		public static string Quantum_Storm{ get {return ScriptLocalization.Get ("PlanetNames/Quantum Storm"); } }
		public static string Quantum_Swarm{ get {return ScriptLocalization.Get ("PlanetNames/Quantum Swarm"); } }
		public static string Raging_Nova{ get {return ScriptLocalization.Get ("PlanetNames/Raging Nova"); } }
		public static string Raging_Rangers{ get {return ScriptLocalization.Get ("PlanetNames/Raging Rangers"); } }
		public static string Rat_Swarm{ get {return ScriptLocalization.Get ("PlanetNames/Rat Swarm"); } }
		public static string Ravagers{ get {return ScriptLocalization.Get ("PlanetNames/Ravagers"); } }
		public static string Ray_Swarm{ get {return ScriptLocalization.Get ("PlanetNames/Ray Swarm"); } }
		public static string Reapers{ get {return ScriptLocalization.Get ("PlanetNames/Reapers"); } }
		public static string Red_Swarm{ get {return ScriptLocalization.Get ("PlanetNames/Red Swarm"); } }
		public static string Repulse{ get {return ScriptLocalization.Get ("PlanetNames/Repulse"); } }
		/// <summary>
		/// Rhino_rush and Rhino_Rush differ only in the case of one letter. They map "Rhino rush"
		/// and "Rhino Rush", two terms with separate lookups.
		/// </summary>
		public static string Rhino_rush{ get {return ScriptLocalization.Get ("PlanetNames/Rhino rush"); } }
		public static string Rhino_Rush{ get {return ScriptLocalization.Get ("PlanetNames/Rhino Rush"); } }
		public static string Rocket_Barrage{ get {return ScriptLocalization.Get ("PlanetNames/Rocket Barrage"); } }
		public static string Rocket_Salvo{ get {return ScriptLocalization.Get ("PlanetNames/Rocket Salvo"); } }
		public static string Rocket_Swarm{ get {return ScriptLocalization.Get ("PlanetNames/Rocket Swarm"); } }
		public static string Salvo{ get {return ScriptLocalization.Get ("PlanetNames/Salvo"); } }
		public static string Salvo_Fort{ get {return ScriptLocalization.Get ("PlanetNames/Salvo Fort"); } }
		public static string Sentinels{ get {return ScriptLocalization.Get ("PlanetNames/Sentinels"); } }
		public static string Shredders{ get {return ScriptLocalization.Get ("PlanetNames/Shredders"); } }
		public static string Skyfall{ get {return ScriptLocalization.Get ("PlanetNames/Skyfall"); } }
		public static string Sledge_Hammer{ get {return ScriptLocalization.Get ("PlanetNames/Sledge Hammer"); } }
		public static string Smugglers{ get {return ScriptLocalization.Get ("PlanetNames/Smugglers"); } }
		public static string Solar_Rage{ get {return ScriptLocalization.Get ("PlanetNames/Solar Rage"); } }
		public static string Solar_Wind{ get {return ScriptLocalization.Get ("PlanetNames/Solar Wind"); } }
		public static string Space_Bulls{ get {return ScriptLocalization.Get ("PlanetNames/Space Bulls"); } }
		public static string Space_Devil{ get {return ScriptLocalization.Get ("PlanetNames/Space Devil"); } }
		public static string Space_Rangers{ get {return ScriptLocalization.Get ("PlanetNames/Space Rangers"); } }
		public static string Spitters{ get {return ScriptLocalization.Get ("PlanetNames/Spitters"); } }
		public static string Star_Outpost{ get {return ScriptLocalization.Get ("PlanetNames/Star Outpost"); } }
		public static string Star_Patrol{ get {return ScriptLocalization.Get ("PlanetNames/Star Patrol"); } }
		public static string Star_Squad{ get {return ScriptLocalization.Get ("PlanetNames/Star Squad"); } }
		public static string Starfall{ get {return ScriptLocalization.Get ("PlanetNames/Starfall"); } }
		public static string Starfall_II{ get {return ScriptLocalization.Get ("PlanetNames/Starfall II"); } }
		public static string Starforce{ get {return ScriptLocalization.Get ("PlanetNames/Starforce"); } }
		/// <summary>
		/// Starlord, Starlords and StarLords are three keys, two of them differing only in case.
		/// Each property passes its own literal unchanged.
		/// </summary>
		public static string Starlord{ get {return ScriptLocalization.Get ("PlanetNames/Starlord"); } }
		public static string Starlords{ get {return ScriptLocalization.Get ("PlanetNames/Starlords"); } }
		public static string StarLords{ get {return ScriptLocalization.Get ("PlanetNames/StarLords"); } }
		public static string Starwrath{ get {return ScriptLocalization.Get ("PlanetNames/Starwrath"); } }
		public static string Steel_patrol{ get {return ScriptLocalization.Get ("PlanetNames/Steel patrol"); } }
		public static string Stellar_Explosion{ get {return ScriptLocalization.Get ("PlanetNames/Stellar Explosion"); } }
		public static string Storm{ get {return ScriptLocalization.Get ("PlanetNames/Storm"); } }
		public static string Storm_Legion{ get {return ScriptLocalization.Get ("PlanetNames/Storm Legion"); } }
		public static string Storm_Nova{ get {return ScriptLocalization.Get ("PlanetNames/Storm Nova"); } }
		public static string Sunbite{ get {return ScriptLocalization.Get ("PlanetNames/Sunbite"); } }
		public static string Supernova{ get {return ScriptLocalization.Get ("PlanetNames/Supernova"); } }
		public static string Suppression{ get {return ScriptLocalization.Get ("PlanetNames/Suppression"); } }
		public static string Swashbucklers{ get {return ScriptLocalization.Get ("PlanetNames/Swashbucklers"); } }
		public static string Tempest{ get {return ScriptLocalization.Get ("PlanetNames/Tempest"); } }
		public static string Templiers{ get {return ScriptLocalization.Get ("PlanetNames/Templiers"); } }
		public static string Timeout{ get {return ScriptLocalization.Get ("PlanetNames/Timeout"); } }
		public static string Titanium_Horde{ get {return ScriptLocalization.Get ("PlanetNames/Titanium Horde"); } }
		public static string Titanium_Lance{ get {return ScriptLocalization.Get ("PlanetNames/Titanium Lance"); } }
		public static string Titanium_Legion{ get {return ScriptLocalization.Get ("PlanetNames/Titanium Legion"); } }
		public static string Titanium_Seeds{ get {return ScriptLocalization.Get ("PlanetNames/Titanium Seeds"); } }
		public static string Titans{ get {return ScriptLocalization.Get ("PlanetNames/Titans"); } }
		public static string Tornado{ get {return ScriptLocalization.Get ("PlanetNames/Tornado"); } }
		public static string Tramplers{ get {return ScriptLocalization.Get ("PlanetNames/Tramplers"); } }
		public static string Tsunami{ get {return ScriptLocalization.Get ("PlanetNames/Tsunami"); } }
		public static string Typhoon{ get {return ScriptLocalization.Get ("PlanetNames/Typhoon"); } }
		public static string Unbreakable{ get {return ScriptLocalization.Get ("PlanetNames/Unbreakable"); } }
		public static string Vaporizers{ get {return ScriptLocalization.Get ("PlanetNames/Vaporizers"); } }
		public static string Void_Storm{ get {return ScriptLocalization.Get ("PlanetNames/Void Storm"); } }
		public static string Void_Wrath{ get {return ScriptLocalization.Get ("PlanetNames/Void Wrath"); } }
		public static string Wardens{ get {return ScriptLocalization.Get ("PlanetNames/Wardens"); } }
		/// <summary>
		/// Wreckmakers and WreckMakers close PlanetNames as one more case-only pair. Both are kept
		/// as independent terms, like the pairs above.
		/// </summary>
		public static string Wreckmakers{ get {return ScriptLocalization.Get ("PlanetNames/Wreckmakers"); } }
		public static string WreckMakers{ get {return ScriptLocalization.Get ("PlanetNames/WreckMakers"); } }
	}
	/// <summary>
	/// Holds the terms whose keys start with "Tips/". The 22 members cover tip_0 to tip_21 with no
	/// gaps. To choose by index i, build Get("Tips/tip_" + i); i = 7 gives the same call as tip_7,
	/// and any i outside 0 to 21 has no property.
	/// </summary>
	public static class Tips
	{
		public static string tip_0{ get {return ScriptLocalization.Get ("Tips/tip_0"); } }
		public static string tip_1{ get {return ScriptLocalization.Get ("Tips/tip_1"); } }
		/// <summary>
		/// tip_10 to tip_19 sit between tip_1 and tip_2 because key order compares characters, not
		/// numeric values. The listing order does not affect which tip a number selects.
		/// </summary>
		public static string tip_10{ get {return ScriptLocalization.Get ("Tips/tip_10"); } }
		public static string tip_11{ get {return ScriptLocalization.Get ("Tips/tip_11"); } }
		public static string tip_12{ get {return ScriptLocalization.Get ("Tips/tip_12"); } }
		public static string tip_13{ get {return ScriptLocalization.Get ("Tips/tip_13"); } }
		public static string tip_14{ get {return ScriptLocalization.Get ("Tips/tip_14"); } }
		public static string tip_15{ get {return ScriptLocalization.Get ("Tips/tip_15"); } }
		public static string tip_16{ get {return ScriptLocalization.Get ("Tips/tip_16"); } }
		public static string tip_17{ get {return ScriptLocalization.Get ("Tips/tip_17"); } }
		public static string tip_18{ get {return ScriptLocalization.Get ("Tips/tip_18"); } }
		public static string tip_19{ get {return ScriptLocalization.Get ("Tips/tip_19"); } }
		public static string tip_2{ get {return ScriptLocalization.Get ("Tips/tip_2"); } }
		public static string tip_20{ get {return ScriptLocalization.Get ("Tips/tip_20"); } }
		public static string tip_21{ get {return ScriptLocalization.Get ("Tips/tip_21"); } }
		public static string tip_3{ get {return ScriptLocalization.Get ("Tips/tip_3"); } }
		public static string tip_4{ get {return ScriptLocalization.Get ("Tips/tip_4"); } }
		public static string tip_5{ get {return ScriptLocalization.Get ("Tips/tip_5"); } }
		public static string tip_6{ get {return ScriptLocalization.Get ("Tips/tip_6"); } }
		public static string tip_7{ get {return ScriptLocalization.Get ("Tips/tip_7"); } }
		public static string tip_8{ get {return ScriptLocalization.Get ("Tips/tip_8"); } }
		public static string tip_9{ get {return ScriptLocalization.Get ("Tips/tip_9"); } }
	}
	/// <summary>
	/// Holds the terms whose keys start with "Tutorial/". They are speech1 to speech19 plus
	/// speech4a, 20 members in all. Example: Tutorial.speech3 reads Get("Tutorial/speech3").
	/// </summary>
	public static class Tutorial
	{
		public static string speech1{ get {return ScriptLocalization.Get ("Tutorial/speech1"); } }
		public static string speech10{ get {return ScriptLocalization.Get ("Tutorial/speech10"); } }
		public static string speech11{ get {return ScriptLocalization.Get ("Tutorial/speech11"); } }
		public static string speech12{ get {return ScriptLocalization.Get ("Tutorial/speech12"); } }
		public static string speech13{ get {return ScriptLocalization.Get ("Tutorial/speech13"); } }
		public static string speech14{ get {return ScriptLocalization.Get ("Tutorial/speech14"); } }
		public static string speech15{ get {return ScriptLocalization.Get ("Tutorial/speech15"); } }
		public static string speech16{ get {return ScriptLocalization.Get ("Tutorial/speech16"); } }
		public static string speech17{ get {return ScriptLocalization.Get ("Tutorial/speech17"); } }
		public static string speech18{ get {return ScriptLocalization.Get ("Tutorial/speech18"); } }
		public static string speech19{ get {return ScriptLocalization.Get ("Tutorial/speech19"); } }
		public static string speech2{ get {return ScriptLocalization.Get ("Tutorial/speech2"); } }
		public static string speech3{ get {return ScriptLocalization.Get ("Tutorial/speech3"); } }
		public static string speech4{ get {return ScriptLocalization.Get ("Tutorial/speech4"); } }
		/// <summary>
		/// speech4a is its own key after speech4. A loop that builds "Tutorial/speech" + n for n =
		/// 1 to 19 never reaches it, so code that needs it must read this property or build the key
		/// with the suffix.
		/// </summary>
		public static string speech4a{ get {return ScriptLocalization.Get ("Tutorial/speech4a"); } }
		public static string speech5{ get {return ScriptLocalization.Get ("Tutorial/speech5"); } }
		public static string speech6{ get {return ScriptLocalization.Get ("Tutorial/speech6"); } }
		public static string speech7{ get {return ScriptLocalization.Get ("Tutorial/speech7"); } }
		public static string speech8{ get {return ScriptLocalization.Get ("Tutorial/speech8"); } }
		public static string speech9{ get {return ScriptLocalization.Get ("Tutorial/speech9"); } }
	}
	/// <summary>
	/// Holds the terms whose keys start with "WormholeNames/". Every key here is one word with no
	/// spaces, so each property name equals the key text after the slash. Example:
	/// WormholeNames.Solar reads "WormholeNames/Solar".
	/// </summary>
	public static class WormholeNames
	{
		/// <summary>
		/// These single-word terms are returned one at a time. Nothing in this class joins two of
		/// them into a compound name; any joining is done by the caller.
		/// </summary>
		public static string Ancient{ get {return ScriptLocalization.Get ("WormholeNames/Ancient"); } }
		public static string Army{ get {return ScriptLocalization.Get ("WormholeNames/Army"); } }
		public static string Atomic{ get {return ScriptLocalization.Get ("WormholeNames/Atomic"); } }
		public static string Barrier{ get {return ScriptLocalization.Get ("WormholeNames/Barrier"); } }
		public static string Big{ get {return ScriptLocalization.Get ("WormholeNames/Big"); } }
		public static string Black{ get {return ScriptLocalization.Get ("WormholeNames/Black"); } }
		public static string Brotherhood{ get {return ScriptLocalization.Get ("WormholeNames/Brotherhood"); } }
		public static string Chaos{ get {return ScriptLocalization.Get ("WormholeNames/Chaos"); } }
		public static string Clan{ get {return ScriptLocalization.Get ("WormholeNames/Clan"); } }
		public static string Cosmic{ get {return ScriptLocalization.Get ("WormholeNames/Cosmic"); } }
		public static string Crystal{ get {return ScriptLocalization.Get ("WormholeNames/Crystal"); } }
		public static string Deadly{ get {return ScriptLocalization.Get ("WormholeNames/Deadly"); } }
		public static string Dread{ get {return ScriptLocalization.Get ("WormholeNames/Dread"); } }
		public static string Energy{ get {return ScriptLocalization.Get ("WormholeNames/Energy"); } }
		public static string Erasing{ get {return ScriptLocalization.Get ("WormholeNames/Erasing"); } }
		public static string Ethereal{ get {return ScriptLocalization.Get ("WormholeNames/Ethereal"); } }
		public static string Fire{ get {return ScriptLocalization.Get ("WormholeNames/Fire"); } }
		public static string Flame{ get {return ScriptLocalization.Get ("WormholeNames/Flame"); } }
		public static string Force{ get {return ScriptLocalization.Get ("WormholeNames/Force"); } }
		public static string Fusion{ get {return ScriptLocalization.Get ("WormholeNames/Fusion"); } }
		public static string Gamma{ get {return ScriptLocalization.Get ("WormholeNames/Gamma"); } }
		public static string Gang{ get {return ScriptLocalization.Get ("WormholeNames/Gang"); } }
		public static string Grey{ get {return ScriptLocalization.Get ("WormholeNames/Grey"); } }
		public static string Gunslingers{ get {return ScriptLocalization.Get ("WormholeNames/Gunslingers"); } }
		public static string Hammer{ get {return ScriptLocalization.Get ("WormholeNames/Hammer"); } }
		public static string Horde{ get {return ScriptLocalization.Get ("WormholeNames/Horde"); } }
		public static string Hounds{ get {return ScriptLocalization.Get ("WormholeNames/Hounds"); } }
		/// <summary>
		/// Insaine is passed exactly as spelled. The literal and the property name agree, and
		/// changing one alone breaks only that link.
		/// </summary>
		public static string Insaine{ get {return ScriptLocalization.Get ("WormholeNames/Insaine"); } }
		public static string Kings{ get {return ScriptLocalization.Get ("WormholeNames/Kings"); } }
		public static string Lance{ get {return ScriptLocalization.Get ("WormholeNames/Lance"); } }
		public static string Lords{ get {return ScriptLocalization.Get ("WormholeNames/Lords"); } }
		public static string Magnetic{ get {return ScriptLocalization.Get ("WormholeNames/Magnetic"); } }
		public static string Mighty{ get {return ScriptLocalization.Get ("WormholeNames/Mighty"); } }
		public static string Nova{ get {return ScriptLocalization.Get ("WormholeNames/Nova"); } }
		public static string Phantoms{ get {return ScriptLocalization.Get ("WormholeNames/Phantoms"); } }
		public static string Plunderers{ get {return ScriptLocalization.Get ("WormholeNames/Plunderers"); } }
		public static string Power{ get {return ScriptLocalization.Get ("WormholeNames/Power"); } }
		public static string Prismatic{ get {return ScriptLocalization.Get ("WormholeNames/Prismatic"); } }
		public static string Pulsar{ get {return ScriptLocalization.Get ("WormholeNames/Pulsar"); } }
		public static string Quantum{ get {return ScriptLocalization.Get ("WormholeNames/Quantum"); } }
		public static string Rain{ get {return ScriptLocalization.Get ("WormholeNames/Rain"); } }
		public static string Rangers{ get {return ScriptLocalization.Get ("WormholeNames/Rangers"); } }
		public static string Reapers{ get {return ScriptLocalization.Get ("WormholeNames/Reapers"); } }
		public static string Red{ get {return ScriptLocalization.Get ("WormholeNames/Red"); } }
		public static string Rogues{ get {return ScriptLocalization.Get ("WormholeNames/Rogues"); } }
		public static string Shadows{ get {return ScriptLocalization.Get ("WormholeNames/Shadows"); } }
		public static string Shredders{ get {return ScriptLocalization.Get ("WormholeNames/Shredders"); } }
		public static string Solar{ get {return ScriptLocalization.Get ("WormholeNames/Solar"); } }
		public static string Soldiers{ get {return ScriptLocalization.Get ("WormholeNames/Soldiers"); } }
		public static string Squad{ get {return ScriptLocalization.Get ("WormholeNames/Squad"); } }
		public static string Star{ get {return ScriptLocalization.Get ("WormholeNames/Star"); } }
		public static string Stellar{ get {return ScriptLocalization.Get ("WormholeNames/Stellar"); } }
		public static string Storm{ get {return ScriptLocalization.Get ("WormholeNames/Storm"); } }
		public static string Super{ get {return ScriptLocalization.Get ("WormholeNames/Super"); } }
		public static string Swarm{ get {return ScriptLocalization.Get ("WormholeNames/Swarm"); } }
		public static string Titanium{ get {return ScriptLocalization.Get ("WormholeNames/Titanium"); } }
		public static string Tribe{ get {return ScriptLocalization.Get ("WormholeNames/Tribe"); } }
		public static string Ultra{ get {return ScriptLocalization.Get ("WormholeNames/Ultra"); } }
		public static string Violent{ get {return ScriptLocalization.Get ("WormholeNames/Violent"); } }
		public static string Void{ get {return ScriptLocalization.Get ("WormholeNames/Void"); } }
		public static string Vultures{ get {return ScriptLocalization.Get ("WormholeNames/Vultures"); } }
		public static string Wind{ get {return ScriptLocalization.Get ("WormholeNames/Wind"); } }
		public static string X{ get {return ScriptLocalization.Get ("WormholeNames/X"); } }
		public static string Zone{ get {return ScriptLocalization.Get ("WormholeNames/Zone"); } }
	}
	/// <summary>
	/// Holds the terms whose keys start with "Wormholes/" (plural). This prefix is distinct from
	/// "WormholeNames/", so the two classes never read each other's terms.
	/// </summary>
	public static class Wormholes
	{
		/// <summary>
		/// hole_battle_trophy and hole_trophy are separate keys. The first is not built from the
		/// second.
		/// </summary>
		public static string hole_battle_trophy{ get {return ScriptLocalization.Get ("Wormholes/hole_battle_trophy"); } }
		public static string hole_enter{ get {return ScriptLocalization.Get ("Wormholes/hole_enter"); } }
		/// <summary>
		/// hole_retreat_button and hole_retreat_popup_info are label and body text read separately.
		/// Reading one performs no retreat and does not fetch the other.
		/// </summary>
		public static string hole_retreat_button{ get {return ScriptLocalization.Get ("Wormholes/hole_retreat_button"); } }
		public static string hole_retreat_popup_info{ get {return ScriptLocalization.Get ("Wormholes/hole_retreat_popup_info"); } }
		public static string hole_trophy{ get {return ScriptLocalization.Get ("Wormholes/hole_trophy"); } }
		public static string hole_type{ get {return ScriptLocalization.Get ("Wormholes/hole_type"); } }
		/// <summary>
		/// hole_warning is the last member of the file. It reads "Wormholes/hole_warning" through
		/// the same Get call, with FixForRTL false, as every other property here.
		/// </summary>
		public static string hole_warning{ get {return ScriptLocalization.Get ("Wormholes/hole_warning"); } }
	}
}

} // namespace
