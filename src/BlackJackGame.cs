/*
 * Runs one single-player blackjack round after another as a state machine. Start creates the bet
 * menu and enters Bet, and each Update call then runs the handler for the current
 * BlackjackStateId. Handlers move between states through SetBlackjackState, which runs each
 * state's entry action, such as opening a menu, creating a popup or working out the result, before
 * it stores the new id. Hands, cached scores, the deck and the UI objects are shared fields, and
 * BlackjackInit resets them when the player chooses to replay. The game counts as finished once
 * the state returns to None.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;
namespace Briletro
{
	public class BlackJackGame : IScene
	{
		/// <summary>
		/// A suit and rank pair; the int constructor casts without a range check, so callers must
		/// pass ordinals below the matching num value.
		/// </summary>
		public struct Card
		{
			public CardSuitId suit;

			public CardNumber number;

			public Card(int suit, int number)
			{
				this.suit = (CardSuitId)suit;
				this.number = (CardNumber)number;
			}

			public Card(CardSuitId suit, CardNumber number)
			{
				this.suit = suit;
				this.number = number;
			}
		}

		/// <summary>
		/// The num entry is a count sentinel, not a suit; CreateNewDeck loops up to it.
		/// </summary>
		public enum CardSuitId
		{
			Spade = 0,
			Heart = 1,
			Diamond = 2,
			Club = 3,
			num = 4,
		}
		
		/// <summary>
		/// Ordinals run from Ace = 0 to King = 12, so GetCardNumberConverted adds 1 to get the pip
		/// value and caps face cards at 10; num (13) is the rank count.
		/// </summary>
		public enum CardNumber
		{
			Ace = 0,
			Two = 1,
			Three = 2,
			Four = 3,
			Five = 4,
			Six = 5,
			Seven = 6,
			Eight = 7,
			Nine = 8,
			Ten = 9,
			Jack = 10,
			Queen = 11,
			King = 12,
			num = 13,
		}

		/// <summary>
		/// CreateResult pays 2.5x for either non-None value, so Blackjack and NaturalBlackjack
		/// differ only in what is passed to the result UI.
		/// </summary>
		public enum SpecialHand
		{
			None = -1,
			Blackjack = 0,
			NaturalBlackjack,
			num,
		}

		public enum ResultId
		{
			Error = -1,
			Win,
			Lose,
			Push,
			num,
		}

		private enum PlayerActionId
		{
			Hit = 0,
			Stand,
			num,
		}
		
		private enum PlayerStateId
		{
			None = 0,
			Bust,
			num,
		}
		
		private enum BlackjackStateId
		{
			None = 0,
			Bet,
			WaitBet,
			DealCards,
			WaitAction,
			Hit,
			Stand,
			EndAction,
			DealerTurn,
			WaitTouch,
			Result,
			ReplayCheck,
		}
		
		/// <summary>
		/// Any hand total at or above this value counts as bust, so 22 busts and 21 does not.
		/// </summary>
		private const int BustNum = 22;
		
		private const int BlackjackNum = 21;
		
		/// <summary>
		/// The dealer keeps drawing while the hand total is below this, so the dealer stands on 17
		/// or more.
		/// </summary>
		private const int DealerHandMin = 17;
		
		/// <summary>
		/// Starts at the enum default, None, so IsFinished reports true until Start has run.
		/// </summary>
		private BlackjackStateId _blackjackStateId;
		
		/// <summary>
		/// Updated only in StateHit and BlackjackInit, so IsPlayerBusted reflects the last hit
		/// rather than a fresh score.
		/// </summary>
		private PlayerStateId _playerState;

		private SpecialHand _playerSpecialHand;

		private ResultId _result;
		
		private List<Card> _playerHand = new List<Card>();
		
		private List<Card> _dealerHand = new List<Card>();

		private List<Card> _deck = new List<Card>();

		/// <summary>
		/// Cached total, refreshed after every card added to the player's hand and read by StateHit
		/// and CheckScore.
		/// </summary>
		private int _playerScore;

		private int _dealerScore;
		
		private UICanvas _uiCanvas;

		private LegacyUICreator _uiCreator;
		
		private FieldMessageResource _message;
		
		private UserData _userData;

		private LegacyUIBlackjackBetMenu _blackjackBetMenu;

		private UIPopupWindow _betWaitWindow;

		private LegacyUIBlackjackMainMenu _blackjackMainMenu;

		private LegacyUIBlackJackTable _blackjackTable;

		private UIPopupWindow _replayCheckWindow;

		private LegacyUIBlackjackResult _blackjackResult;
		
		public BlackJackGame(FieldMessageResource message, UICanvas uiCanvas, LegacyUICreator uiCreator, UserData userData)
		{
			_uiCanvas = uiCanvas;
			_uiCreator = uiCreator;
			_message = message;
			_userData = userData;
			SetPlayerState(PlayerStateId.None);
		}
		
		
		public bool IsFinished()
		{
			return _blackjackStateId == BlackjackStateId.None;
		}
		
		private bool IsPlayerBusted()
		{
			return (_playerState == PlayerStateId.Bust);
		}
		
		private bool IsDealerBusted()
		{
			return BustNum <= _dealerScore;
		}
		
		/// <summary>
		/// The entry action runs before the id is stored; for example, DealCards creates the table
		/// here so StateDealCards can add cards to it on the next Update.
		/// </summary>
		private void SetBlackjackState(BlackjackStateId id)
		{
			switch(id)
			{
            case BlackjackStateId.Bet:
                _blackjackBetMenu.StartOpenAnimation();
				break;
			case BlackjackStateId.WaitBet:
				CreateBetWaitWindow();
				break;
			case BlackjackStateId.DealCards:
				CreateBlackJackTable();
				_blackjackTable.StartOpenAnimation();
				break;
			case BlackjackStateId.WaitAction:
				break;
			case BlackjackStateId.EndAction:
                _blackjackMainMenu.StartCloseAnimation();
				break;
			case BlackjackStateId.DealerTurn:
				break;
			case BlackjackStateId.Result:
				ResultCalc();
				break;
			case BlackjackStateId.ReplayCheck:
				CreateReplayCheckWindow();
				break;
			case BlackjackStateId.None:
				break;
			}
			this._blackjackStateId = id;
		}
		
		private void SetPlayerState(PlayerStateId id)
		{
			this._playerState = id;
		}
		
		/// <summary>
		/// Maps a hand total onto bust or not bust, using the same threshold as IsDealerBusted.
		/// </summary>
		private void SetPlayerState(int sumHandCardNumber)
		{
			if(BustNum <= sumHandCardNumber)
			{
				SetPlayerState(PlayerStateId.Bust);
				return;
			}
			SetPlayerState(PlayerStateId.None);
		}

		private void SetPlayerSpecialHand(SpecialHand specialHand)
		{
			this._playerSpecialHand = specialHand;
		}
		
		public void Start()
		{
			// メニュー類を作る。
			CreateBetMenu();
			// ゲームのステートをセット。遷移は Update で行う。
			SetPlayerState(PlayerStateId.None);
			SetPlayerSpecialHand(SpecialHand.None);
			// The bet menu must already exist here, because entering Bet starts its open
			// animation.
			SetBlackjackState(BlackjackStateId.Bet);
		}
		
		public void Update()
		{
			switch(_blackjackStateId)
			{
			case BlackjackStateId.Bet:
				StateBet();
				break;
			case BlackjackStateId.WaitBet:
				StateWaitBet();
				break;
			case BlackjackStateId.DealCards:
				StateDealCards();
				break;
			case BlackjackStateId.WaitAction:
				StateWaitAction();
				break;
			case BlackjackStateId.Hit:
				StateHit();
				break;
			case BlackjackStateId.Stand:
				StateStand();
				break;
			case BlackjackStateId.EndAction:
				StateEndAction();
				break;
			case BlackjackStateId.DealerTurn:
				StateDealerTurn();
				break;
			case BlackjackStateId.WaitTouch:
				StateWaitTouch();
				break;
			case BlackjackStateId.Result:
				StateResult();
				break;
			case BlackjackStateId.ReplayCheck:
				StateReplayCheck();
				break;
			case BlackjackStateId.None:
				break;
			}
		}

		/// <summary>
		/// Tears down every UI object that exists and nulls its field, so a second call does
		/// nothing.
		/// </summary>
		public void Destroy()
		{

			if(_blackjackBetMenu != null)
			{
				_blackjackBetMenu.Destroy();
				_blackjackBetMenu = null;
			}

			if(_blackjackMainMenu != null)
			{
				_blackjackMainMenu.Destroy();
				_blackjackMainMenu = null;
			}

			if(_blackjackTable != null)
			{
				_blackjackTable.Destroy();
				_blackjackTable = null;
			}

			if(this._blackjackResult != null)
			{
				this._blackjackResult.Destroy();
				this._blackjackResult = null;
			}

			if(_betWaitWindow != null)
			{
				_betWaitWindow.setDestroyImmediately();
				_betWaitWindow = null;
			}
			if(_replayCheckWindow != null)
			{
				_replayCheckWindow.setDestroyImmediately();
				_replayCheckWindow = null;
			}
		}
		
		/// <summary>
		/// Runs only on replay; in the first round the hands are empty from their field
		/// initializers, and the table, which this method resets, already exists from the previous
		/// DealCards.
		/// </summary>
		private void BlackjackInit()
		{
			_playerHand.Clear();
			_playerScore = 0;
			SetPlayerState(PlayerStateId.None);
			
			_blackjackBetMenu.BetMenuInit();	//掛け金メニューの初期化
			
			_dealerHand.Clear();
			_dealerScore = 0;
			
			CreateNewDeck();
			
			_blackjackTable.TableInit();		//テーブル初期化
		}
		
		// 掛け金入力の状態の更新
		private void StateBet()
		{
			_blackjackBetMenu.Update();
			
			// Confirm is checked before cancel, so if both flags are set in one frame the game
			// goes on to the waiting popup.
			if(_blackjackBetMenu.GetConfirmButtonPushedFlag() == true)
			{	//賭け決定ボタン押下なら
				//メニューを閉じる
				_blackjackBetMenu.StartCloseAnimation();
				//ゲームステートを変更
				//次は待機中
				SoundManager.PlaySE(1004);
				SetBlackjackState(BlackjackStateId.WaitBet);
			}
			else if(_blackjackBetMenu.GetCancelButtonPushedFlag() == true)
			{	//キャンセルボタン押下なら
				//メニューを閉じる
				_blackjackBetMenu.StartCloseAnimation();
				//ゲームステートを変更
				//次は終了
				SoundManager.PlaySE(1004);
				// None ends the game, and IsFinished starts reporting true.
				SetBlackjackState(BlackjackStateId.None);
			}
		}

		// ユーザ参加待機状態の更新
		private void StateWaitBet()
		{
			// A result of 1 starts the deal and 0 goes back to betting; any other value keeps
			// waiting, and the popup is checked again on the next Update.
			if(_betWaitWindow.getResult() == 1)
			{	// はいボタン押下
				SetBlackjackState(BlackjackStateId.DealCards);	// カードを配る
				_betWaitWindow.setDestroyImmediately();
				_betWaitWindow = null;
			}
			else if(_betWaitWindow.getResult() == 0)
			{	// いいえボタン押下
				SetBlackjackState(BlackjackStateId.Bet);
				_betWaitWindow.setDestroyImmediately();
				_betWaitWindow = null;
			}
		}
		
		// カード配る状態の更新
		private void StateDealCards()
		{
			//デッキに全カードをセット
			CreateNewDeck();
			//プレイヤーに２枚配る
			AddCardToPlayerHand();
			AddCardToPlayerHand();
			//ディーラーに２枚配る
			AddCardToDealerHand();
			AddCardToDealerHand();
			
			// Created only once; later rounds reuse the same main menu object and just reopen it.
			CreateBlackjackMainMenu();
			//待機中、メインメニューオープン
			SetBlackjackState(BlackjackStateId.WaitAction);
			_blackjackMainMenu.StartOpenAnimation();

		}
		
		//プレイヤーの行動待機状態中の更新
		private void StateWaitAction()
		{
			// Hit is checked first, so Stand is ignored in a frame where both are pushed.
			if (_blackjackMainMenu.GetHitButtonPushedFlag())
			{
				SoundManager.PlaySE(1004);
				_blackjackTable.AddPlayerAction("Hit!");
				SetBlackjackState(BlackjackStateId.Hit);
				return;
			}
			if (_blackjackMainMenu.GetStandButtonPushedFlag())
			{
				SoundManager.PlaySE(1004);
				_blackjackTable.AddPlayerAction("Stand!");
				SetBlackjackState(BlackjackStateId.Stand);
				return;
			}
		}
		
		//行動選択のヒット状態の更新
		private void StateHit()
		{
			// AddCardToPlayerHand already refreshed _playerScore, and the next line recomputes the
			// total to update the bust state.
			AddCardToPlayerHand();
			
			//カードが増えてプレイヤーの状態が変わっているか
			SetPlayerState(GetHandsCardNumberSum(ref _playerHand));

			//バーストしていたら
			if(IsPlayerBusted() == true)
			{
				_blackjackTable.AddPlayerAction("Bust!");
				//行動終了状態に遷移
				SetBlackjackState(BlackjackStateId.EndAction);
			}
			//21になってたら（バーストしていないことは上の行で判定できている）
			else if (this._playerScore == BlackjackNum)
			{
				_blackjackTable.AddPlayerAction("BlackJack!");
				//行動終了状態に遷移
				SetBlackjackState(BlackjackStateId.EndAction);
			}
			else
			{
				//待機中に遷移
				SetBlackjackState (BlackjackStateId.WaitAction);
			}
		}
		
		// 行動選択のスタンド状態の更新
		private void StateStand()
		{
			//何もせずに、行動終了状態へ
			SetBlackjackState(BlackjackStateId.EndAction);
		}
		
		// 行動終了状態の更新
		private void StateEndAction()
		{
			// Either the A key or any mouse button moves on to the dealer's turn; the dealer turn
			// state has no entry action, so setting it twice in one frame is harmless.
			if (InputManager.GetKeyDown(KeyCode.A))
			{
				SetBlackjackState(BlackjackStateId.DealerTurn);
			}
			
			if (InputManager.GetMouseButtonDown (0) ||
				InputManager.GetMouseButtonDown (1) ||
				InputManager.GetMouseButtonDown (2))
			{
				SetBlackjackState(BlackjackStateId.DealerTurn);
				return;
			}
		}
		
		//ディーラーの番状態の更新
		private void StateDealerTurn()
		{
			// Draws at most one card per Update, so the dealer's cards appear one frame at a time;
			// it draws even when the player has already busted.
			if (GetHandsCardNumberSum(ref _dealerHand) < DealerHandMin)
			{
				_blackjackTable.AddDealerAction("AddCard!");
				AddCardToDealerHand();
			}
			else
			{
				_blackjackTable.AddDealerAction("End!");
				// タッチ待ち状態に移行する。
				SetBlackjackState(BlackjackStateId.WaitTouch);
			}
		}

		// ディーラーの番のタッチ待ち状態の更新
		private void StateWaitTouch()
		{
			// タップいずれかで結果状態に移行。ウィンドウが閉じる。

			if (InputManager.GetMouseButtonDown (0) ||
			    InputManager.GetMouseButtonDown (1) ||
			    InputManager.GetMouseButtonDown (2)) {
				// Entering Result runs ResultCalc at once, which fills _result and opens the
				// result window before the next Update reaches StateResult.
				SetBlackjackState(BlackjackStateId.Result);
				_blackjackTable.StartCloseAnimation();
			}
		}
		
		// 結果状態の更新
		private void StateResult()
		{
			// The A key moves on without closing the result window, while the OK button closes it
			// first.
			if (InputManager.GetKeyDown(KeyCode.A))
			{
				SetBlackjackState(BlackjackStateId.ReplayCheck);
			}

			if(_blackjackResult.GetOKButtonPushed())
			{
				SoundManager.PlaySE(1004);
				_blackjackResult.StartCloseAnimation();
				SetBlackjackState(BlackjackStateId.ReplayCheck);
			}
		}
		
		private void StateReplayCheck()
		{
			if(_replayCheckWindow.getResult() == 1)
			{
				// Entering Bet reopens the bet menu, and BlackjackInit then clears the hands,
				// scores, deck and table for the new round.
				SetBlackjackState(BlackjackStateId.Bet);
				_replayCheckWindow.setDestroyImmediately();
				_replayCheckWindow = null;
				BlackjackInit();	//ブラックジャックを初期化
			}
			else if(_replayCheckWindow.getResult() == 0)
			{
				SetBlackjackState(BlackjackStateId.None);
				_replayCheckWindow.setDestroyImmediately();
				_replayCheckWindow = null;
			}
		}
		
		private void CreateBetMenu()
		{
			if (this._blackjackBetMenu == null)
			{
				this._blackjackBetMenu = new LegacyUIBlackjackBetMenu(this._uiCanvas, this._message, this._uiCreator, this._userData.inventory);
			}
		}

		private void CreateBetWaitWindow()
		{
			_betWaitWindow  = UIPopupWindow.createNewPopupWindowWithNoYes("他ユーザ待機中", "参加人数：１/５", "戻る", "開始");

			UIGlobal.uiManager.instantiateAndAdd(this._betWaitWindow);
		}
		
		private void CreateBlackjackMainMenu()
		{
			//ブラックジャックメインメニューの生成
			if (this._blackjackMainMenu == null)
			{
				this._blackjackMainMenu = new LegacyUIBlackjackMainMenu(this._uiCanvas, this._message, this._uiCreator);
			}
		}
		
		private void CreateBlackJackTable()
		{
			if(_blackjackTable == null)
			{
				this._blackjackTable = new LegacyUIBlackJackTable(this._uiCanvas, this._message, this._uiCreator);
			}
		}

		private void CreateReplayCheckWindow()
		{
			this._replayCheckWindow = UIPopupWindow.createNewPopupWindowWithNoYes("確認", "再プレイしますか？", "いいえ", "はい");
			
			UIGlobal.uiManager.instantiateAndAdd(this._replayCheckWindow);
		}
		
		//結果の生成
		private void CreateResult()
		{
			float returnCoefficient = 1.0f;		//戻り係数
			//結果が勝ちなら
			if (_result == ResultId.Win)
			{
				//ブラックジャックなら
				if (_playerSpecialHand != SpecialHand.None)
				{
					returnCoefficient = 2.5f;	//X2.5
				}
				else
				{
					returnCoefficient = 2.0f;	//X2
				}
			}
			// The coin value of the bet is scaled and then truncated toward zero before conversion
			// back to chips; for example, 3 coins at 2.5 gives 7.5, which becomes 7.
			int[] chips = _blackjackBetMenu.GetChipsFromCoinConverted((int)(_blackjackBetMenu.GetCoinsFromBettedChipConverted() * returnCoefficient));
			
			if (_blackjackResult == null)
			{
				this._blackjackResult = new LegacyUIBlackjackResult(this._uiCanvas, this._message, this._uiCreator, _result, _playerSpecialHand, chips);
			}
			else
			{
				this._blackjackResult.Init(_result, _playerSpecialHand, chips);
			}
		}
		
		//結果の計算を行う
		private void ResultCalc()
		{
			// CheckScore must run before CreateResult, because it sets _playerSpecialHand, which
			// picks the payout multiplier.
			_result = CheckScore();
			
			_blackjackTable.StartCloseAnimation();
			CreateResult();
			_blackjackResult.StartOpenAnimation();
		}
		
		/// <summary>
		/// Player bust is checked before dealer bust, so when both bust the player loses. When the
		/// dealer has 21, a two-card dealer 21 beats any player hand of three or more cards and
		/// pushes against a two-card player 21. A three-card dealer 21 loses to a two-card player
		/// 21 and pushes against any other player 21. Otherwise the total closest to 21 wins.
		/// </summary>
		private ResultId CheckScore()
		{
			if (this._playerScore == BlackjackNum)
			{
				SetPlayerSpecialHand(SpecialHand.Blackjack);
				if (_playerHand.Count == 2)
				{
					SetPlayerSpecialHand(SpecialHand.NaturalBlackjack);
				}
			}
			else
			{
				SetPlayerSpecialHand(SpecialHand.None);
			}
			
			//プレイヤーがバーストしてたら
			if (IsPlayerBusted() == true)
			{
				return ResultId.Lose;
			}
			//ディーラーがバーストしていたら
			if (IsDealerBusted() == true)
			{
				return ResultId.Win;
			}
			
			//ディーラーが21なら
			if (this._dealerScore == BlackjackNum)
			{
				//ディーラーがナチュラルブラックジャックなら
				if (_dealerHand.Count == 2)
				{
					//プレイヤーはディーラーでナチュラルブラックジャックが出た場合、ナチュラルブラックじゃないなら
					if (_playerHand.Count != 2)
					{
						return ResultId.Lose;
					}
					
					//プレイヤーが21なら引き分けでベットしたコイン返ってくる
					if (_playerScore == BlackjackNum)
					{
						return ResultId.Push;
					}
				}
				//プレイヤーが21
				if (this._playerScore == BlackjackNum)
				{
					//プレイヤーがナチュラルブラックジャックならディーラーとプレイヤーが21でも勝ち
					if (this._playerHand.Count == 2)
					{
						return ResultId.Win;
					}
					//プレイヤーが21でプレイヤーがナチュラルブラックジャックじゃないなら引き分け
					else
					{
						return ResultId.Push;
					}
				}
				//勝利者つかずならディーラーの勝ち
				return ResultId.Lose;
			}
			
			//ディーラーが21以外でプレイヤーが21なら勝ち
			if (this._playerScore == BlackjackNum)
			{
				return ResultId.Win;
			}
			
			//21はどちらからでもないのと、どちらかがバーストしたわけでもないなら大きい方を探すためにバーストしていない側と21の差を出して大きい方を探す。
			int differencePlayerScore = BlackjackNum - _playerScore;
			int differenceDealerScore = BlackjackNum - _dealerScore;
			
			//プレイヤーが21にどちらが近いか、どちらが遠いか、同じか
			if (differencePlayerScore < differenceDealerScore)
			{
				return ResultId.Win;
			}
			
			if (differencePlayerScore == differenceDealerScore)
			{
				return ResultId.Push;
			}
			return ResultId.Lose;
		}
		
		/// <summary>
		/// Every ace after the first counts 1, and the first ace is tried as both 1 (sumB) and 11
		/// (sumE). For example, Ace, Ace, Nine gives 9 + 1 = 10, so sumB is 11 and sumE is 21, and
		/// the total is 21. Ace, King, Five gives 15, so sumE is 26, which busts, and the total
		/// falls back to sumB, 16.
		/// </summary>
		private int GetHandsCardNumberSum(ref List<Card> hand)
		{
			int sum = 0;
			int aceCount = 0;
			
			for (int i=0; i<hand.Count; i++)
			{
				//エースカードなら
				if (hand[i].number == CardNumber.Ace)
				{
					aceCount++;
				}
			}
			
			//エースカードだったら
			if (0 < aceCount)
			{
				for (int i=0; i<hand.Count; i++)
				{
					if (hand[i].number != CardNumber.Ace)
					{
						sum += GetCardNumberConverted(hand[i].number);
					}
				}
				
				sum += aceCount - 1;	//エースの枚数ー１０進数の１を足しておく
				
				//プレイヤーの合計が１０にできるなら
				int sumB = sum + 1;
				
				//プレイヤーの合計が１１にできるなら
				int sumE = sum + 11;
				
				//ジャック判定
				if (sumB == BlackjackNum || sumE == BlackjackNum)
				{
					return BlackjackNum;
				}
				
				//B判定
				if (BustNum <= sumE)
				{
					// Reached when an ace counted as 11 would bust; the hand may still bust with
					// sumB.
					return (sumB);
				}
				
				//E判定
				return (sumE);
			}
			else
			{
				for (int i=0; i<hand.Count; i++)
				{
					sum += GetCardNumberConverted(hand[i].number);
				}
				
				return sum;
			}
		}
		
		private int GetCardNumberConverted(CardNumber number)
		{
			if (9 <= (int)number)
			{
				return 10;
			}
			return (int)number + 1;
		}
		
		/// <summary>
		/// Fills the deck with 4 suits × 13 ranks, 52 cards in suit-major order; dealing order
		/// comes from GetCardFromDeck picking a random index.
		/// </summary>
		private void CreateNewDeck()
		{
			this._deck.Clear();
			for(int i=0; i<(int)CardSuitId.num; i++)
			{
				for(int j=0; j<(int)CardNumber.num; j++)
				{
					this._deck.Add(new Card(i, j));
				}
			}
		}
		
		//プレイヤーのハンドにカードを足す
		private void AddCardToPlayerHand()
		{
			Card newCard = GetCardFromDeck();
			//プレイヤーのハンドにカードを追加
			_playerHand.Add(newCard);
			//プレイヤーのハンドをテーブルに追加
			_blackjackTable.AddPlayerHand(newCard);
			
			//合計計算
			_playerScore = GetHandsCardNumberSum(ref _playerHand);
			_blackjackTable.SetPlayerScore(_playerScore);
		}

        public void OnRecvBlackjackCard(Card card)
        {
        }
		
		//ディーラーのハンドにカード足す
		private void AddCardToDealerHand()
		{
			Card newCard = GetCardFromDeck();
			//ディーラーのハンドにカード追加
			_dealerHand.Add(newCard);
			//ディーラーのハンドをテーブルに追加
			_blackjackTable.AddDealerHand(newCard);
			
			//合計計算
			_dealerScore = GetHandsCardNumberSum(ref _dealerHand);
			_blackjackTable.SetDealerScore(_dealerScore);
		}
		
		
		/// <summary>
		/// Random.Range with int arguments excludes the upper bound, so the index stays in [0,
		/// Count). Remove deletes the first equal struct, and that is the drawn card because each
		/// suit and rank pair appears once in the deck.
		/// </summary>
		private Card GetCardFromDeck()
		{
			int randomIndex = UnityEngine.Random.Range(0, _deck.Count);
			Card newCard = _deck[randomIndex];
			this._deck.Remove(newCard);
			return newCard;
		}
		
		private Card GetRandomCard()
		{
			return new Card((CardSuitId)UnityEngine.Random.Range(0,(int)CardSuitId.num), (CardNumber)UnityEngine.Random.Range(0,(int)CardNumber.num));
		}
		
		[Conditional("_DEBUG")]
		private void DebugPlayerHandShow()
		{
		}
		
		[Conditional("_DEBUG")]
		private void DebugDealerHandShow()
		{
		}
	}
}
