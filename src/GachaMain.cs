/*
 * Shows a gacha draw's results as a sequence of states. The movie states finish at once,
 * StartReward turns the first rewards of _gachaRewards into text cards, StateWaitRewardTouch
 * advances them one at a time, and the result view lays them out in two columns and reports which
 * card was pressed. Selection fields are set from outside before a draw, and SendBuyStepupGacha
 * overwrites them with the next-step fields before sending the purchase. All cards and the detail
 * text hang under the root made by Init, so Init must come first; Release destroys the cards and
 * then the root.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// ガチャの演出 (LegacyUIGachaResultWindow): the chosen draw (what the result window copies in),
	/// the movies before the rewards, the rewards coming out one by one (resultWindows, a card each:
	/// the item and its count), the list of a continuous draw's cards (GetPushedButtonId picks one)
	/// and the detail of one card. This machine plays no movie and shows no model: the movie states
	/// end at once and the model and its effects draw nothing.
	/// </summary>
	public class GachaMain
	{
		//! 一枚の結果 (moveCount: 0で出始め, 1で出終わり).
		public class ResultWindow
		{
			public LegacyUIRawImageButton button;
			public float moveCount;
		}

		public const float CardWidth = 240f;
		public const float CardHeight = 48f;
		//! 一枚が出るまでの秒.
		public const float MoveSeconds = 0.25f;

		public LegacyUIFade _fade;
		public Message _message;

		// 選ばれたガチャ (LegacyUIGachaResultWindow.SetGachaMainInformation).
		public int _selectGachaId;
		public int _selectGachaSetId;
		public bool _gachaContinuation;
		public bool selectedFree;
		public bool selectedStepup;
		public bool selectedGameserverGacha;
		public bool selectedLimited;
		public int groupGachaId;
		public int siteGroupGachaId;
		public int useTicketId;
		public int SelectedGachaPrice;
		//! 回数限定の残り.
		public int LimitedRemain;
		//! これまでに引いた回数 (0: 出さない).
		public int gachaTotalCount;

		// ステップアップの次の段.
		public int nextStepGachaId;
		public int nextStepGachaSetId;
		public int nextStepPrice;
		public int nextSiteGroupGachaId;

		// サーバーの結果 (GachaExecEvent).
		public GachaRewardParam[] _gachaRewards = new GachaRewardParam[0];
		public int _gachaRewardCount;

		public List<ResultWindow> resultWindows = new List<ResultWindow>();

		private LegacyUICreator _uiCreator;
		private RectTransform _root;
		private CustomText _detailText;

		public void Init(UICanvas canvas, LegacyUICreator uiCreator, ResourceCache resourceCache)
		{
			_uiCreator = uiCreator;
			GameObject go = new GameObject("GachaResult");
			_root = go.AddComponent<RectTransform>();
			// Passing false for worldPositionStays makes the root take its place from the canvas
			// layout instead of keeping a world position.
			_root.SetParent(canvas.canvasTransform, false);
			_root.SetAnchor(RectTransformAnchor.Center);
			_detailText = uiCreator.CreateClipRectText();
			_detailText.rectTransform.SetParent(_root, false);
			_detailText.gameObject.name = "GachaResultDetail";
			_detailText.alignment = TextAnchor.MiddleCenter;
			_detailText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_detailText.SetFontSize(24);
			// The detail text is two cards wide and one card high, so a single reward's line fits
			// across the two-column layout.
			_detailText.rectTransform.sizeDelta = new Vector2(CardWidth * 2f, CardHeight);
			_detailText.gameObject.SetActive(false);
		}

		// ---- 演出 (ムービー): 再生するものが無いので, すぐ終わる ----

		public bool StateWaitLoadFirstMovie()
		{
			return true;
		}

		public void StateWaitFirstMovieTouch()
		{
		}

		public void StateFirstMovieTouched()
		{
		}

		public bool StateWaitLoadSecondMovie()
		{
			return true;
		}

		public bool StateWaitSecondMovieTouchOrFinish()
		{
			return true;
		}

		public void StateSecondMovieTouched()
		{
		}

		public bool StateWaitSecondMovieFadeOut()
		{
			return true;
		}

		// ---- 報酬 ----

		/// <summary>
		/// 報酬の札を作る: one card for each of the first count rewards, each coming out in turn.
		/// </summary>
		public void StartReward(int count)
		{
			// Old cards are destroyed first, so a second call replaces the set instead of adding
			// to it.
			DestroyCards();
			// The count is capped by the rewards array: asking for 10 with 3 rewards makes 3
			// cards.
			for (int i = 0; i < count && i < _gachaRewards.Length; i++)
			{
				ResultWindow window = new ResultWindow();
				window.button = new LegacyUIRawImageButton(_uiCreator);
				window.button.gameObject.name = "GachaResultCard" + i;
				window.button.SetParent(_root);
				window.button.SetSize(CardWidth, CardHeight);
				window.button.SetColliderSize(CardWidth, CardHeight);
				window.button.SetFontSize(20);
				window.button.SetText(GetRewardText(_gachaRewards[i]));
				resultWindows.Add(window);
			}
			// Positions are set only after every card exists, because x depends on the total
			// count.
			CalcResultViewWindowsPosParam();
		}

		private string GetRewardText(GachaRewardParam reward)
		{
			// When the master table has no item for the id, the number itself is shown as the
			// name.
			ItemData item = GlobalData.masterDatas.masterItemData.GetById(reward.RewardItem);
			string name = item != null ? item.name : reward.RewardItem.ToString();
			// For example, Rarity 2 and quantity 5 of an item named Potion gives "Potion x5  ***",
			// one more asterisk than the rarity value.
			return name + " x" + reward.Quantity + "  " + new string('*', (int)reward.Rarity + 1);
		}

		//! 札を一枚ずつ出す (前の札が出終わってから次).
		public void StateWaitRewardTouch()
		{
			// Only the first unfinished card advances each frame; the return ends the loop. At
			// MoveSeconds 0.25 and 60 fps a card needs about 15 frames, so ten cards take about
			// 2.5 seconds.
			foreach (ResultWindow window in resultWindows)
			{
				if (window.moveCount < 1f)
				{
					window.moveCount = Mathf.Min(1f, window.moveCount + Time.deltaTime / MoveSeconds);
					return;
				}
			}
		}

		public void StateRewardTouched()
		{
		}

		//! 全部の札を出し終えた形にする.
		public void SetFinalScale()
		{
			foreach (ResultWindow window in resultWindows)
			{
				window.moveCount = 1f;
			}
		}

		// ---- 結果一覧 ----

		public void StartResultView()
		{
			// Cards already made by StartReward are kept; only when none exist are they built from
			// _gachaRewardCount.
			if (resultWindows.Count == 0)
			{
				StartReward(_gachaRewardCount);
			}
			OpenResultWindows();
		}

		public void StateResultView()
		{
			StateWaitRewardTouch();
		}

		public void OpenResultWindows()
		{
			_root.gameObject.SetActive(true);
			foreach (ResultWindow window in resultWindows)
			{
				window.button.SetActive(true);
			}
		}

		//! 押された札の番号 (無ければ -1).
		public int GetPushedButtonId()
		{
			for (int i = 0; i < resultWindows.Count; i++)
			{
				// Cards hidden while a detail is open cannot be reported as pushed.
				if (resultWindows[i].button.IsActive() && resultWindows[i].button.GetPushedFlag())
				{
					return i;
				}
			}
			return -1;
		}

		public void EndResultView()
		{
			// The detail is closed before the cards are destroyed, so the text is hidden when the
			// result view ends.
			CloseContinuousDetail();
			DestroyCards();
		}

		//! 演出を止めて隠す.
		public void SuspendContent()
		{
			_root.gameObject.SetActive(false);
		}

		public void StateDetailView()
		{
		}

		//! 一枚の詳細 (名前, 数, レア度).
		public void OpenContinuousDetail(int index, MasterDatas masterDatas)
		{
			foreach (ResultWindow window in resultWindows)
			{
				window.button.SetActive(false);
			}
			_detailText.text = GetRewardText(_gachaRewards[index]);
			_detailText.gameObject.SetActive(true);
		}

		public void CloseContinuousDetail()
		{
			_detailText.gameObject.SetActive(false);
			foreach (ResultWindow window in resultWindows)
			{
				window.button.SetActive(true);
			}
		}

		/// <summary>
		/// 札の並び: two columns from the top, in the order they came out.
		/// </summary>
		public void CalcResultViewWindowsPosParam()
		{
			for (int i = 0; i < resultWindows.Count; i++)
			{
				// A lone card is centred. Otherwise even indexes sit at x -128 and odd ones at
				// +128, half of a card plus its 16 gap.
				float x = resultWindows.Count == 1 ? 0f : (i % 2 == 0 ? -0.5f : 0.5f) * (CardWidth + 16f);
				// Rows are 60 apart from y 200: card 3 (odd, row 1) lands at x 128, y 140.
				float y = 200f - (i / 2) * (CardHeight + 12f);
				resultWindows[i].button.SetPosition(x, y);
			}
			_detailText.rectTransform.anchoredPosition = Vector2.zero;
		}

		public void Resize()
		{
			CalcResultViewWindowsPosParam();
		}

		// ---- 背景の効果とモデル: この機械では何も描かない ----

		public void CreateBGEffect()
		{
		}

		public void SetBGEffectVisible(bool visible)
		{
		}

		public void RotateModel(float angle)
		{
		}

		public void DestroyModel()
		{
		}

		public void DestroyRankEffect()
		{
		}

		public void DestroySkillIcon()
		{
		}

		public void HideRewardItemName()
		{
			// Only the detail text is hidden; the cards keep their state.
			_detailText.gameObject.SetActive(false);
		}

		public void HideRewardItemRareRank()
		{
		}

		//! 演出は止める物が無い.
		public void OnApplicationPause(bool pauseStatus)
		{
		}

		//! ステップアップの次の段を買う.
		public void SendBuyStepupGacha(FieldContext fieldContext, Authenticate authenticate, bool continuation)
		{
			// The next step's ids and price become the current selection before the request goes
			// out, so the selection fields describe the step being bought.
			_selectGachaId = nextStepGachaId;
			_selectGachaSetId = nextStepGachaSetId;
			SelectedGachaPrice = nextStepPrice;
			siteGroupGachaId = nextSiteGroupGachaId;
			_gachaContinuation = continuation;
			fieldContext.sendBuffer.SendBuyGacha(nextStepGachaId, nextStepGachaSetId, authenticate.GetAuthToken());
		}

		private void DestroyCards()
		{
			foreach (ResultWindow window in resultWindows)
			{
				window.button.Destroy();
			}
			// The list is emptied after the buttons are destroyed, so later calls see no cards.
			resultWindows.Clear();
		}

		public void Release()
		{
			DestroyCards();
			// After the first Release the root is null, so a second call only clears the already
			// empty card list.
			if (_root != null)
			{
				Object.Destroy(_root.gameObject);
				_root = null;
			}
		}
	}
}
