/*
 * Runs the challenges listed in GameDataController.Challenge_Item_Datas, and Init builds one
 * button for each. ShowOpenMsg charges 1,000,000 to open the round and removes the gray from the
 * buttons. A click goes through ShowResult, which hands an unplayed item to ChallengeResult.
 * CompareResult records each outcome: a win adds to successCount, and a loss sets tag_fail and
 * blocks further picks. Winning every item adds a player record and lets Close shut the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeController : MonoBehaviour
{
	private void OnEnable()
	{
		if (this.tag_openChallenge)
		{
			this.txOpenBtn.text = LanguageController.GetText("tx_code_ChallengeIsOpen");
		}
		else
		{
			this.txOpenBtn.text = LanguageController.GetText("tx_code_openChallenge");
		}
		if (this.tag_testWin)
		{
			this.testBtn.text = "必赢\n(开)";
		}
		else
		{
			this.testBtn.text = "必赢\n(关)";
		}
	}

	public void Init()
	{
		this.tag_init = true;
		// Destroys old rows first so a repeated Init does not duplicate items.
		foreach (Transform child in this.tfContent)
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
		using (List<ChallengeItem>.Enumerator enumerator = GameDataController.Challenge_Item_Datas.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				ChallengeItem item = enumerator.Current;
				GameObject objItem = UnityEngine.Object.Instantiate<GameObject>(this.preItem, this.tfContent);
				item.objItem = objItem;
				// Expects the prefab to hold the name Text at child 0/0 and the Image and Button
				// at child 1.
				item.txName = objItem.transform.GetChild(0).GetChild(0).GetComponent<Text>();
				item.img_btnBg = objItem.transform.GetChild(1).GetComponent<Image>();
				item.btn = objItem.transform.GetChild(1).GetComponent<Button>();
				// item is declared inside the loop, so each listener captures its own item.
				item.btn.onClick.AddListener(delegate()
				{
					this.ShowResult(item);
				});
				item.txName.text = item.name;
			}
		}
	}

	public void OpenChallengeSelect()
	{
		GameSoundController._instance.PlayOnClickButtonSound();
		this.objSelectTable.SetActive(true);
	}

	public void RefreshUI()
	{
		this.successCount = 0;
		this.objAllWin.SetActive(false);
		foreach (ChallengeItem challengeItem in GameDataController.Challenge_Item_Datas)
		{
			challengeItem.img_btnBg.material = challengeItem.mt_Gray;
			challengeItem.tag_hasChallenge = false;
		}
		this.btnOpenChallenge.interactable = true;
		this.txOpenBtn.text = LanguageController.GetText("tx_code_openChallenge");
	}

	/// <summary>
	/// The checks run in order: a lost challenge blocks everything, then the round must be open,
	/// then each item can be played once.
	/// </summary>
	private void ShowResult(ChallengeItem item)
	{
		GameSoundController._instance.PlayOnClickButtonSound();
		if (this.tag_fail)
		{
			this.txHint.text = LanguageController.GetText("tx_code_ChallengeFail");
			this.objHint.SetActive(true);
		}
		else if (!this.tag_openChallenge)
		{
			this.txHint.text = LanguageController.GetText("tx_code_openChallengeFirst");
			this.objHint.SetActive(true);
		}
		else if (!item.tag_hasChallenge)
		{
			item.tag_hasChallenge = true;
			this.m_ChallengeResult.SetMsg(item);
		}
		else
		{
			GameSoundController._instance.PlayEventBadSound();
			this.txHint.text = LanguageController.GetText("tx_code_dontChallengeRepeat");
			this.objHint.SetActive(true);
			// Listeners are replaced rather than added, so a click runs only the latest close
			// action.
			this.btnHint.onClick.RemoveAllListeners();
			this.btnHint.onClick.AddListener(delegate()
			{
				this.CloseHint(true, 0);
			});
		}
	}

	public void CompareResult(bool tag_win)
	{
		if (!tag_win)
		{
			this.tag_fail = true;
		}
		bool hasFigures = false;
		if (tag_win)
		{
			GameSoundController._instance.PlayAchievemtnShowSound();
			this.successCount++;
			// All items count as won only when successCount reaches the item count.
			if (this.successCount == GameDataController.Challenge_Item_Datas.Count)
			{
				this.txHint.text = LanguageController.GetText("tx_code_ChallengeFirstOne");
				string msg = string.Format(LanguageController.GetText("tx_code_ChallengeRecord"), GameDataController.year);
				this.m_Player.addPlayerRecord(msg);
				hasFigures = true;
				this.objAllWin.SetActive(true);
			}
			else
			{
				this.txHint.text = LanguageController.GetText("tx_code_ChallengeWin");
			}
			this.objHint.SetActive(true);
		}
		else
		{
			GameSoundController._instance.PlayEventBadSound();
			this.txHint.text = LanguageController.GetText("tx_code_ChallengeNextYear");
			this.objHint.SetActive(true);
		}
		// After every outcome, the achievement is told whether all items were won.
		AchievementController.Instance.TimesFigures(hasFigures);
		GameHintController._instance.ShowHintText();
		this.btnHint.onClick.RemoveAllListeners();
		this.btnHint.onClick.AddListener(delegate()
		{
			// successCount is read when the button is clicked, not when the listener is added.
			this.CloseHint(tag_win, this.successCount);
		});
	}

	public void CloseHint(bool tag_win, int successCount)
	{
		GameSoundController._instance.PlayOnClickButtonCloseSound();
		// Both outcomes only hide the hint.
		if (tag_win)
		{
			this.objHint.SetActive(false);
		}
		else
		{
			this.objHint.SetActive(false);
		}
	}

	public void Close()
	{
		GameSoundController._instance.PlayOnClickButtonCloseSound();
		// The panel closes only after every challenge is won; otherwise the selection view is
		// shown again.
		if (this.successCount == GameDataController.Challenge_Item_Datas.Count)
		{
			base.gameObject.SetActive(false);
		}
		else
		{
			this.objSelect.SetActive(true);
		}
	}

	public void ShowOpenMsg()
	{
		// Takes a flat 1,000,000 directly from money. Clearing each material removes the gray that
		// RefreshUI sets.
		if (this.m_Player.money >= 1000000L)
		{
			GameSoundController._instance.PlayOnClickButtonSound();
			this.m_Player.money -= 1000000L;
			this.tag_openChallenge = true;
			this.txHint.text = LanguageController.GetText("tx_code_ChallengeOpenTip");
			this.objHint.SetActive(true);
			this.btnOpenChallenge.interactable = false;
			this.txOpenBtn.text = LanguageController.GetText("tx_code_ChallengeIsOpen");
			foreach (ChallengeItem challengeItem in GameDataController.Challenge_Item_Datas)
			{
				challengeItem.img_btnBg.material = null;
			}
		}
		else
		{
			GameHintController._instance.ShowNotEnough();
		}
	}

	public void MustWin()
	{
		// Flips tag_testWin and shows its state on the label.
		this.tag_testWin = !this.tag_testWin;
		if (this.tag_testWin)
		{
			this.testBtn.text = "必赢\n(开)";
		}
		else
		{
			this.testBtn.text = "必赢\n(关)";
		}
	}

	public int GetSuccessCount()
	{
		return this.successCount;
	}

	public Player m_Player;

	public Button btnOpenChallenge;

	public Text txOpenBtn;

	public GameObject preItem;

	public Transform tfContent;

	public GameObject objSelect;

	public GameObject objResult;

	public GameObject objHint;

	public Text txHint;

	public Button btnHint;

	public Button btnClose;

	private ChallengeItem curItem;

	public bool tag_init;

	public ChallengeResult m_ChallengeResult;

	public GameObject objAllWin;

	public Text testBtn;

	public bool tag_testWin;

	public GameObject objSelectTable;

	/// <summary>
	/// Wins in the current round, reset by RefreshUI.
	/// </summary>
	private int successCount = 0;

	public bool tag_openChallenge;

	public bool tag_fail;
}

/// <summary>
/// Holds one challenge's data plus the UI references that ChallengeController.Init fills in.
/// mt_Gray grays the button, and tag_hasChallenge marks the item as played this round.
/// </summary>
public class ChallengeItem
{
	public void UpdateMsg()
	{
		this.img_btnBg.material = null;
	}

	public int ID;

	public string name;

	public string sort;

	public ChallengeSort sortEnum;

	public long min;

	public long max;

	public string word;

	public GameObject objItem;

	public Image img_btnBg;

	public Text txName;

	public Button btn;

	public Material mt_Gray;

	public bool tag_hasChallenge;
}
