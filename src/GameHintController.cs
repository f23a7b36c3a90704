/*
 * Collects game hints that other code raises during play, and shows them one at a time through
 * ShowHintText. Most Show methods only add an Event or a Child to a private list, or set a
 * one-shot flag. ShowHintText then works down a fixed priority order: it takes the head of the
 * first non-empty list, opens the matching panel, plays a sound and returns. ShowError,
 * ShowNotEnough and ShowIdentity in Normal mode write to hint_UI at once and skip the lists. Awake
 * must run before anything that uses m_Player or m_UIController, and Init must run before
 * ShowIndusCloseHint, because it caches ap_ThreeLineIdol.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameHintController : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it is null until an instance has woken, and a later instance's Awake
	/// replaces it.
	/// </summary>
	public static GameHintController _instance;
	public GameObject objGuidIndustry;
	public GameObject objHintForComment;
	/// <summary>
	/// One-shot flag that ShowHintText reads and clears only after every message list is empty and
	/// the comment flag is unset.
	/// </summary>
	public bool tag_showGuidIndustry;
	/// <summary>
	/// Set by ShowGameComment and cleared either by ShowHintText when it opens objHintForComment or
	/// by ClearHintRecord.
	/// </summary>
	public bool tag_showComment;
	[Space]
	public GameObject hint_UI;
	public Text hint_Text;
	[Space]
	public GameObject objScienceTreePointHit;
	public Text txScienceHit;
	[Space]
	public GameObject objGoodsMsg;
	public Text txGoodsMsg;
	[Space]
	public GameObject objBBCHint;
	public Text BBCHintMsg;
	[Space]
	public GameObject needWait_Obj;
	public Text needWait_Text;
	[Space]
	public DailyEventController dailyEventController;
	/// <summary>
	/// Set by ShowDailyEventHint and cleared when ShowHintText activates the daily event panel. As
	/// a bool, several calls before a display still give one panel.
	/// </summary>
	private bool tag_ShowDailyEvent;
	[Space]
	public ClassmatesReunionController m_ClassmatesReunionController;
	private bool tag_ShowClassmatesReunion;
	[Space]
	private bool tag_SetChildName;
	[Space]
	private bool tag_ShowChildTab;
	public List<Button> btnTabForChild = new List<Button>();
	public Transform tfChildContent;
	public GameObject objSetChildName;
	[Space]
	public StudyOrWork studyOrWork;
	/// <summary>
	/// FIFO queue of children. ShowHintText passes the head to studyOrWork and then removes it, so
	/// one child is handled per call.
	/// </summary>
	private List<Child> listChildStudyOrWork = new List<Child> ();
	public HintForChildSchoolOrWork m_HintForChildSchoolOrWork;
	[Space]
	public ChildRedPocket m_ChildRedPocket;
	private List<Child> listChildRedPocket = new List<Child> ();
	[Space]
	public HintForScienceTreePoint m_HintForScienceTreePoint;
	public GuidController m_guidController;
	private Player m_Player;
	private UIController m_UIController;
	#region  数据－－各种提示
	/// <summary>
	/// All lists in this region are FIFO queues: the Show methods append at the end, and
	/// ShowHintText reads index 0 and then calls RemoveAt(0).
	/// </summary>
	private List<string> industryCloseHintTextList = new List<string>();
	private List<Event> industryIncomHintList = new List<Event>();
	private List<Event> itemEventList = new List<Event>();
	private List<Event> appointmentEventList = new List<Event>();
	private List<Event> achievementEventList = new List<Event>();
	private List<Event> reputationEventList = new List<Event>();
	private List<Event> otherInformEventList = new List<Event>();
	private List<Event> BBCIncomeEventList = new List<Event>();
	/// <summary>
	/// Cached by Init and null before it. ShowIndusCloseHint dereferences it.
	/// </summary>
	private Appointment_Ps_ThreeLineIdol ap_ThreeLineIdol;
	private List<Event> ScienceTreeInformEventList = new List<Event>();
	/// <summary>
	/// Holds at most one pending illness message, and string.Empty means none is pending. The ill
	/// methods overwrite it, except that ShowIllTimeEvent appends when illTime is positive.
	/// </summary>
	private string illHintText = string.Empty;
	[Space]
	public TopController m_TopController;
	public GameObject objChildGuid;
	public Animation aniGuid;
	[Space]
	public HeirloomSpecialEvent m_HeirloomSpecialEvent;
	[Space]
	public HintForTreasure m_HintForTreasure;
	public GameObject objIdleAboutTab;
	public GameObject objRagingStormTab;
	#endregion
	/// <summary>
	/// 检测新手指引
	/// </summary>
	public bool checkGuid = true;
	/// <summary>
	/// 洗掉游戏评论提示记录
	/// </summary>
	public void ClearHintRecord(){
		// Clears only the achievement, other-inform and science-tree queues and the comment flag.
		// Init clears the BBC, industry and item queues. Neither method clears the appointment or
		// reputation queues.
		achievementEventList.Clear ();
		otherInformEventList.Clear ();
		ScienceTreeInformEventList.Clear ();
		tag_showComment = false;
	}
	private void Awake(){
		_instance = this;
		// Needs scene objects tagged Player and UIController that carry these components. Without
		// them this line throws.
		m_Player = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ();
		m_UIController = GameObject.FindGameObjectWithTag ("UIController").GetComponent<UIController> ();
	}
	/// <summary>
	/// 初始化游戏提示
	/// </summary>
	public void Init(){
		BBCIncomeEventList.Clear ();
		industryCloseHintTextList.Clear();
		industryIncomHintList.Clear ();
		itemEventList.Clear ();
		illHintText = string.Empty;
		// The as cast gives null if the entry stored at 2001 is not an
		// Appointment_Ps_ThreeLineIdol. ShowIndusCloseHint would then throw when it increments the
		// counter.
		ap_ThreeLineIdol = GameDataController.Appointment_Persons_Datas [2001] as Appointment_Ps_ThreeLineIdol;
	}

	public void BBCHint_Init(){
		BBCIncomeEventList.Clear ();
		// Empties the BBC queue and the panel text, but does not deactivate objBBCHint.
		BBCHintMsg.text = string.Empty;
	}
	/// <summary>
	/// 显示关闭行业的提示
	/// </summary>
	/// <param name="IndustryName">Industry name.</param>
	/// <param name="sale_K">Sale k.</param>
	/// <param name="saleTotalMoney">Sale total money.</param>
	public void ShowIndusCloseHint(string IndustryName,float sale_K,long saleTotalMoney){
		string text_01 = string.Format(LanguageController.GetText("tx_code_IndusCloseHint_line_1"),IndustryName);
		string text_02 = string.Format(LanguageController.GetText("tx_code_IndusCloseHint_line_2"),sale_K);
		string text_03 = string.Format(LanguageController.GetText("tx_code_IndusCloseHint_line_3"),IndustryName,saleTotalMoney);
		string text = text_01 + text_02 + text_03;
		industryCloseHintTextList.Add (text);
		// Counts the bankruptcy before the check, so the check sees the updated IndustryBrokeNum.
		ap_ThreeLineIdol.IndustryBrokeNum++;//行业破产计数
		ap_ThreeLineIdol.CheckAppearCondition ();//检查是否可以出现
	}
	/// <summary>
	/// 显示行业收入
	/// </summary>
	/// <param name="text">Text.</param>
	public void ShowIndustryIncome(string text,bool isGoodEvent = true){
		Event IndustryIncomEvent = new Event ();
		IndustryIncomEvent.text = text;
		IndustryIncomEvent.isGoodEvent = isGoodEvent;
		// Only queued. The text appears on a later ShowHintText call, after the science,
		// other-inform and yearly goods steps have nothing to show.
		industryIncomHintList.Add (IndustryIncomEvent);
	}
	/// <summary>
	/// 显示BBC收入
	/// </summary>
	/// <param name="text">Text.</param>
	public void ShowBBCIncome(string text,BBCHint hint_Type,bool isGoodEvent = true){
		Event BBCIncomEvent = new Event ();
		BBCIncomEvent.text = text;
		BBCIncomEvent.isGoodEvent = isGoodEvent;
		// ShowHintText uses hint_type only to add the coal-mine-close sound to the normal good or
		// bad sound.
		BBCIncomEvent.hint_type = hint_Type;
		BBCIncomeEventList.Add (BBCIncomEvent);
	}
	/// <summary>
	/// 物品事件提示
	/// </summary>
	/// <param name="text">Text.</param>
	public void ShowItemEventHint(string text,bool isGoodEvent = true){
		Event itemEvent = new Event ();
		itemEvent.text = text;
		itemEvent.isGoodEvent = isGoodEvent;
		itemEventList.Add (itemEvent);
	}
	/// <summary>
	/// 任命事件提示
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="isGoodEvent">If set to <c>true</c> is good event.</param>
	public void ShowAppointmentHidePersonEventHint(string text,bool isGoodEvent = true){
		Event appointmentEvent = new Event ();
		appointmentEvent.text = text;
		appointmentEvent.isGoodEvent = isGoodEvent;
		appointmentEventList.Add (appointmentEvent);
	}

	/// <summary>
	/// Shows the single highest-priority pending item and returns. The order is science tree, other
	/// inform, yearly goods, industry income, BBC, industry close, illness, reputation,
	/// appointment, achievement, then the one-shot panels and the first-run guide. For example,
	/// with one science entry and two achievement entries pending, three calls show the science
	/// entry, then the first achievement, then the second.
	/// </summary>
	public void ShowHintText(){
		if (ScienceTreeInformEventList.Count != 0) {
			GameSoundController._instance.PlayAchievemtnShowSound ();
			m_HintForScienceTreePoint.SetMsg (ScienceTreeInformEventList [0].text);
			ScienceTreeInformEventList.RemoveAt (0);
			return;
		}
		//游戏一般事件信息
		if (otherInformEventList.Count != 0) {
			hint_UI.SetActive (true);
			hint_Text.text = otherInformEventList [0].text;
			// Entries from ShowStartBBCEventHint and ShowStartChallengeEventHint leave ifPlaySound
			// at its default false, so they show without sound.
			if(otherInformEventList[0].ifPlaySound) {
				if (otherInformEventList [0].isGoodEvent) {
					GameSoundController._instance.PlayEventGoodSound ();
				} else {
					GameSoundController._instance.PlayOnClickButtonFailedSound ();
				}
			}
			// Only ShowStartBBCEventHint sets hint_type on entries in this list.
			if (otherInformEventList [0].hint_type == BBCHint.BBC_ShowAnimation) {
				m_UIController.PlayShowBBCAnimation ();
			}
			// Set only by ShowStartChallengeEventHint. Marks the top bar's challenge state before
			// it refreshes.
			if (otherInformEventList [0].tag_showChallengeBtn) {
				m_UIController.PlayShowChallengeAnimation ();
				m_TopController.tag_showChallenge = true;
				m_TopController.ShowLocalData ();
			}
			//显示子女的学习或工作
			if (otherInformEventList [0].tag_showChildSchoolOrWorkHint) {
				m_HintForChildSchoolOrWork.SetMsg (otherInformEventList [0].text);
				hint_UI.SetActive (false);
			}
			//宝物技能选择提示
			if(otherInformEventList[0].type == HintType_Other.TreasureSkill){
				m_HintForTreasure.SetMsg ();
				hint_UI.SetActive (false);
			}
			if (otherInformEventList [0].type == HintType_Other.TreasureSkill_IdleAbout) {
				objIdleAboutTab.SetActive (true);
				hint_UI.SetActive (false);
			}
			if (otherInformEventList [0].type == HintType_Other.TreasureSkill_RagingStorm) {
				objRagingStormTab.SetActive (true);
				hint_UI.SetActive (false);
			}
			//满腹经纶技能使用
			if (otherInformEventList [0].type == HintType_Other.ArtisticYoungPeopleSkill) {
				// Runs the skill when its message is displayed. The entry is queued by the illness
				// step below, so the skill fires on the call after the illness hint.
				Appointment_Ps_ArtisticYoungPeople ap_AYP = GameDataController.Appointment_Persons_Datas [2006] as Appointment_Ps_ArtisticYoungPeople;
				ap_AYP.Skill ();
			}
			otherInformEventList.RemoveAt (0);
			return;
		}

		//===============================================================================
		//每年显示道具带来的变化
		if (m_Player.tag_ShowGoodsMsgYear) {
			m_Player.tag_ShowGoodsMsgYear = false;
			//如果本年非无事件
			if (itemEventList.Count != 0) {
				txGoodsMsg.text = string.Empty;
				// Joins the entries with a blank line between them and none after the last. For
				// example, "a", "b" and "c" become "a\n\nb\n\nc".
				for (int i = 0; i < itemEventList.Count; i++) {
					if (i != itemEventList.Count - 1) {
						txGoodsMsg.text += itemEventList [i].text + "\n\n";
					} else {
						txGoodsMsg.text += itemEventList [i].text;
					}
				}
				GameSoundController._instance.PlayEventGoodSound ();
				objGoodsMsg.SetActive (true);
				itemEventList.Clear ();
				return;
			} else {
				//空年份
				txGoodsMsg.text = LanguageController.GetText("tx_code_NoMaskEvent");
				//显示无风平浪静状态
				m_HeirloomSpecialEvent.TreasureTime();
				m_HeirloomSpecialEvent.RagingStorm();
				objGoodsMsg.SetActive (true);
				return;
			}
		}
		//================================================================================
		//行业收入
		if (industryIncomHintList.Count != 0) {
			hint_UI.SetActive (true);
			hint_Text.text = industryIncomHintList [0].text;
			industryIncomHintList.RemoveAt (0);
			GameSoundController._instance.PlayEventGoodSound ();
			return;
		}
		//================================================================================
		//BBC
		if(BBCIncomeEventList.Count != 0) {
			objBBCHint.SetActive (true);
			BBCHintMsg.text = BBCIncomeEventList [0].text;
			if (BBCIncomeEventList [0].isGoodEvent) {
				GameSoundController._instance.PlayAchievemtnShowSound ();
			} else {
				GameSoundController._instance.PlayEventBadSound ();
			}
			// Only BBC_CoalMineClose has a case. It plays an extra sound on top of the good or bad
			// sound above.
			switch (BBCIncomeEventList [0].hint_type) {
			case BBCHint.BBC_CoalMineClose:
				GameSoundController._instance.PlayBBCCoalMineCloseSound ();
				break;
			}
			BBCIncomeEventList.RemoveAt (0);
			return;
		}
		//================================================================================
		//行业破产提示(一次)
		if(industryCloseHintTextList.Count != 0){
			hint_UI.SetActive (true);
			hint_Text.text = industryCloseHintTextList [0];
			GameSoundController._instance.PlayEventBadSound ();
			industryCloseHintTextList.RemoveAt (0);
			return;
		}
		//===============================================================================
		//生病提示
		if(illHintText!=string.Empty){
			needWait_Obj.SetActive(true);
			needWait_Text.text = illHintText;
			GameSoundController._instance.PlayEventBadSound ();
			illHintText = string.Empty;
			// The flag is read through GameDataController's player, not the m_Player found in
			// Awake, and is cleared so the skill hint is queued once.
			if (GameDataController._instance.m_Player.tag_actArtisticYoungPeopleSkill) {
				GameDataController._instance.m_Player.tag_actArtisticYoungPeopleSkill = false;
				string txArtisticYoungPeopleSkillText = string.Format (LanguageController.GetText("tx_code_ArtisticYoungPeopleSkillWord"));
				// The skill hint goes to otherInformEventList, which ranks above this step, so it
				// shows on the next call.
				_instance.ShowOtherInformEventHint (txArtisticYoungPeopleSkillText,true,true,false,HintType_Other.ArtisticYoungPeopleSkill);
			}
			return;
		}
		//===============================================================================
		//声望列表
		if (reputationEventList.Count != 0) {
			hint_UI.SetActive (true);
			hint_Text.text = reputationEventList [0].text;
			if (reputationEventList [0].isGoodEvent) {
				GameSoundController._instance.PlayAchievemtnShowSound ();
			} else {
				GameSoundController._instance.PlayEventBadSound ();
			}
			reputationEventList.RemoveAt (0);
			return;
		}
		//===============================================================================
		//任命列表
		if (appointmentEventList.Count != 0) {
			hint_UI.SetActive (true);
			hint_Text.text = appointmentEventList [0].text;
			if (appointmentEventList [0].isGoodEvent) {
				GameSoundController._instance.PlayAchievemtnShowSound ();
			} else {
				GameSoundController._instance.PlayEventBadSound ();
			}
			appointmentEventList.RemoveAt (0);
			return;
		}
		//===============================================================================
		//成就列表
		if (achievementEventList.Count != 0) {
			hint_UI.SetActive (true);
			hint_Text.text = achievementEventList [0].text;
			if (achievementEventList [0].isGoodEvent) {
				GameSoundController._instance.PlayAchievemtnShowSound ();
			} else {
				GameSoundController._instance.PlayEventBadSound ();
			}
			achievementEventList.RemoveAt (0);
			return;
		}
		//===============================================================================
		hint_UI.SetActive (false);
		//新——每日事件
		if (tag_ShowDailyEvent) {
			dailyEventController.gameObject.SetActive (true);
			tag_ShowDailyEvent = false;
			return;
		}
		//同学会
		if (tag_ShowClassmatesReunion) {
			m_ClassmatesReunionController.gameObject.SetActive (true);
			tag_ShowClassmatesReunion = false;
			return;
		}
		//子女学习或工作
		if (listChildStudyOrWork.Count != 0) {
			studyOrWork.SetMsg (listChildStudyOrWork [0], m_Player);
			studyOrWork.gameObject.SetActive (true);
			listChildStudyOrWork.RemoveAt (0);
			return;
		}
		//具有自动红包
		if (listChildRedPocket.Count != 0) {
			m_ChildRedPocket.SetMsg (listChildRedPocket [0], m_Player);
			m_ChildRedPocket.gameObject.SetActive (true);
			listChildRedPocket.RemoveAt (0);
			return;
		}
		//设置子女名字
		if (tag_SetChildName) {
			GameSoundController._instance.PlayChildBornSound ();
			objSetChildName.SetActive (true);
			tag_SetChildName = false;
			return;
		}
		//显示子女标签页
		if (tag_ShowChildTab) {
			tag_ShowChildTab = false;
			// Resets the child content's position before ShowChildTab invokes the tab buttons.
			tfChildContent.localPosition = new Vector3 (0f, 0.7f, 0f);
			ShowChildTab ();
			return;
		}
		//提示游戏评论
		if (tag_showComment) {
			tag_showComment = false;//...置否
			objHintForComment.SetActive(true);
			return;
		}
		//提示新手指引
		if (tag_showGuidIndustry) {
			tag_showGuidIndustry = false;
			objGuidIndustry.SetActive (true);
			return;
		}
		//===============================================================================
		//新手指引提示
		int isFrist = PlayerPrefs.GetInt ("IsFirst_Record", 0);
		if (isFrist == 0 && checkGuid) {
			checkGuid = false;
			m_guidController.GuidNextEvent ();
		}
	}
	/// <summary>
	/// 显示错误信息
	/// </summary>
	/// <param name="errorText">Error text.</param>
	public void ShowError(string errorText){
		// Shows the text at once without a sound, and overwrites whatever hint_UI was showing.
		hint_UI.SetActive (true);
		hint_Text.text = errorText;
	}
	/// <summary>
	/// 购物不足
	/// </summary>
	public void ShowNotEnough(){
		hint_UI.SetActive (true);
		hint_Text.text = LanguageController.GetText("tx_code_NotEnoughMoney_tip");
		GameSoundController._instance.PlayEventBadSound ();
	}
	/// <summary>
	/// A type outside 0 to 2 leaves the text empty. In a mode other than Normal or Qualifying nothing
	/// is shown.
	/// </summary>
	public void ShowIdentity(int indentityType){
		// Qualifying mode queues the tip and plays the good sound now. The queued entry has
		// ifPlaySound true, so the good sound plays again when ShowHintText shows it.
		string identityTip = string.Empty;
		switch (indentityType) {
		case 0:
			identityTip = LanguageController.GetText("tx_code_indentityTip_01");
			break;
		case 1:
			identityTip = LanguageController.GetText("tx_code_indentityTip_02");
			break;
		case 2:
			identityTip = LanguageController.GetText("tx_code_indentityTip_03");
			break;
		}
		if (GameDataController._instance.m_UIController.mode == UIController.Mode.Normal) {
			hint_UI.SetActive (true);
			hint_Text.text = identityTip;
			GameSoundController._instance.PlayEventGoodSound ();
		} else if (GameDataController._instance.m_UIController.mode == UIController.Mode.Qualifying) {
			ShowOtherInformEventHint (identityTip, true, true, false, HintType_Other.Common);
			GameSoundController._instance.PlayEventGoodSound ();
		}

	}
	/// <summary>
	/// 显示生病事件
	/// </summary>
	/// <param name="currentillTime">Current illTime.</param>
	public void ShowIsill(int currentillTime){
		// Replaces any pending illness text with one formatted from currentillTime.
		illHintText = string.Format(LanguageController.GetText("tx_code_isIllTip"), currentillTime);
	}
	/// <summary>
	/// 显示当年健康等级事件
	/// </summary>
	/// <param name="illState">Ill state.</param>
	/// <param name="health">Health.</param>
	public void ShowHealthEvent(int illState,int health){
		// Only illState 1 or 2 replace the pending text. Any other value leaves it as it is.
		switch (illState) {
		case 1:
			illHintText = LanguageController.GetText("tx_code_healthToHeight");
			break;
		case 2:
			illHintText = LanguageController.GetText("tx_code_healthToLow");
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// 显示当年生病状态事件
	/// </summary>
	/// <param name="illTime">Ill time.</param>
	public void ShowIllTimeEvent(int illTime){
		// Call order matters. After ShowHealthEvent(2, h) and then ShowIllTimeEvent(3), the
		// pending text is the low-health line followed by the ill-state line formatted with 3,
		// while illTime 0 or less replaces everything with the recovery line.
		if (illTime > 0) {
			illHintText += string.Format(LanguageController.GetText("tx_code_illStateTip"),illTime);
		} else {
			illHintText = LanguageController.GetText("tx_coad_illrecoveryTip");
		}
	}
	/// <summary>
	/// 成就事件
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="isGoodEvent">If set to <c>true</c> is good event.</param>
	public void ShowAchievementEventHint(string text,bool isGoodEvent = true){
		Event AchievementEvent = new Event ();
		// Wraps the given text in the localized achievement template, whose format placeholder
		// receives it.
		AchievementEvent.text = string.Format(LanguageController.GetText("tx_code_AchievementEventTip"),text);
		AchievementEvent.isGoodEvent = isGoodEvent;
		achievementEventList.Add (AchievementEvent);
	}
	/// <summary>
	/// 声望提示
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="isGoodEvent">If set to <c>true</c> is good event.</param>
	public void ShowReputarionEventHint(string text,bool isGoodEvent = true){
		Event reputationEvent = new Event ();
		// Replaces full-width commas with ASCII commas, as the other-inform and science-tree
		// queues also do.
		reputationEvent.text = text.Replace ('，',',');
		reputationEvent.isGoodEvent = isGoodEvent;
		reputationEventList.Add (reputationEvent);
	}
	/// <summary>
	/// 通知
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="isGoodEvent">If set to <c>true</c> is good event.</param>
	public void ShowOtherInformEventHint(string text,bool isGoodEvent = true,bool ifPlaySound = true,bool isShowChildSchoolOrWork = false,HintType_Other type = HintType_Other.Common){
		Event otherInformEvent = new Event ();
		// ifPlaySound and type control the sound and the special handling that ShowHintText
		// applies to this entry's head position.
		otherInformEvent.text = text.Replace('，',',');
		otherInformEvent.isGoodEvent = isGoodEvent;
		otherInformEvent.ifPlaySound = ifPlaySound;
		otherInformEvent.tag_showChildSchoolOrWorkHint = isShowChildSchoolOrWork;
		otherInformEvent.type = type;
		otherInformEventList.Add(otherInformEvent);
	}
	/// <summary>
	/// 显示痞子的信号塔事件提示
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="hint">Hint.</param>
	public void ShowStartBBCEventHint(string text,BBCHint hint){
		// isGoodEvent and ifPlaySound stay false, so ShowHintText shows this entry without a
		// sound. Only a hint_type of BBC_ShowAnimation adds the BBC animation.
		Event otherInformEvent = new Event ();
		otherInformEvent.text = text.Replace('，',',');
		otherInformEvent.hint_type = hint;
		otherInformEventList.Add(otherInformEvent);
	}
	/// <summary>
	/// 开始破产挑战-弹出
	/// </summary>
	/// <param name="text">Text.</param>
	public void ShowStartChallengeEventHint(string text){
		// Leaves ifPlaySound false, so the entry is silent. The challenge animation and top-bar
		// update run when ShowHintText reaches it.
		Event otherInformEvent = new Event ();
		otherInformEvent.text = text.Replace('，',',');
		otherInformEvent.tag_showChallengeBtn = true;
		otherInformEventList.Add(otherInformEvent);
	}
	/// <summary>
	/// 科技树事件提示
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="isGoodEvent">If set to <c>true</c> is good event.</param>
	public void ShowScienceTreeInformEventHint(string text,bool isGoodEvent = true){
		// This queue has the highest priority in ShowHintText and uses its own panel, not hint_UI.
		Event ScienceTreeInformEvent = new Event ();
		ScienceTreeInformEvent.text = text.Replace('，',',');
		ScienceTreeInformEvent.isGoodEvent = isGoodEvent;
		ScienceTreeInformEventList.Add(ScienceTreeInformEvent);
	}
	/// <summary>
	/// 设置子女姓名事件提示
	/// </summary>
	public void ShowSetChildNameEventHint(){
		// Read by ShowHintText only after both child queues are empty. There it plays the birth
		// sound and opens objSetChildName.
		tag_SetChildName = true;
	}
	/// <summary>
	/// 设置展示子女标签页
	/// </summary>
	public void SetShowChildTab(){
		tag_ShowChildTab = true;
	}
	/// <summary>
	/// 显示子女标签页
	/// </summary>
	public void ShowChildTab(){
		// Invokes every tab button's onClick in list order, then the Button on the first child of
		// tfChildContent. That last step needs at least one child that has a Button.
		foreach (Button btn in btnTabForChild) {
			btn.onClick.Invoke ();
		}
		tfChildContent.GetChild(0).GetComponent<Button> ().onClick.Invoke ();
		LocalSelfJsonData LSJD = PlayerPrfsTools.PlayData;
		// The first-time flag comes from saved player data and stays true until CloseChildGuid
		// saves it as false.
		if (LSJD.tag_firstInChild) {
			objChildGuid.SetActive (true);
			aniGuid.Play ("Child_Guid");
		}
	}
	/// <summary>
	/// 关闭第一次开启子女时的指引
	/// </summary>
	public void CloseChildGuid(){
		LocalSelfJsonData LSJD = PlayerPrfsTools.PlayData;
		// Writes the cleared flag back through SaveUserData before hiding the guide, so later
		// ShowChildTab calls skip it.
		LSJD.tag_firstInChild = false;
		PlayerPrfsTools.Instance.SaveUserData (LSJD);
		objChildGuid.SetActive (false);
		aniGuid.Stop ("Child_Guid");
	}
	/// <summary>
	/// 子女学习或工作提示
	/// </summary>
	/// <param name="child">Child.</param>
	public void ShowStudyOrWorkEventHint(Child child){
		// Duplicates are kept, so adding the same child twice shows its prompt twice.
		listChildStudyOrWork.Add (child);
	}
	/// <summary>
	/// 子代红包提示
	/// </summary>
	/// <param name="child">Child.</param>
	public void ShowChildRedPocketEventHint(Child child){
		// Handled by ShowHintText only after the study-or-work queue is empty, one child per call.
		listChildRedPocket.Add (child);
	}
	/// <summary>
	/// 新——每日事件提示
	/// </summary>
	public void ShowDailyEventHint(){
		tag_ShowDailyEvent = true;
	}
	/// <summary>
	/// 游戏同学会提示
	/// </summary>
	public void ShowClassmatesReunion(){
		// As with the daily event flag, repeated calls before a display still open the reunion
		// panel once.
		tag_ShowClassmatesReunion = true;
	}
	/// <summary>
	/// 提示游戏评论
	/// </summary>
	public void ShowGameComment(){
		tag_showComment = true;
	}
}
