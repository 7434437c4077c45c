namespace Briletro
{
	using System.Collections.Generic;

	/// <summary>
	/// UI状態マシン.
	/// </summary>
	public class UIStateMachine
	{
		/// <summary>要素ステートデリゲート:入る.</summary>
		public delegate void EnterActCallback();

		/// <summary>要素ステートデリゲート:出る.</summary>
		public delegate void ExitActCallback();

		/// <summary>要素ステートデリゲート:更新.</summary>
		public delegate void UpdateActCallback();

		/// <summary>
		/// 要素ステート.
		/// </summary>
		private class StateElement
		{
			/// <summary>状態ハンドル</summary>
			private int state;
			/// <summary>要素ステートデリゲート:入る</summary>
			private readonly EnterActCallback enterAct;
			/// <summary>要素ステートデリゲート:更新</summary>
			private readonly UpdateActCallback updateAct;
			/// <summary>要素ステートデリゲート:出る</summary>
			private readonly ExitActCallback exitAct;

			/// <summary>
			/// コンストラクタ.
			/// </summary>
			/// <param name="_state">ステート.</param>
			/// <param name="_enterAct">入る.</param>
			/// <param name="_updateAct">更新.</param>
			/// <param name="_exitAct">出る.</param>
			public StateElement(int _state, EnterActCallback _enterAct, UpdateActCallback _updateAct, ExitActCallback _exitAct)
			{
				// Each element stores its own key so CurrentState can report it without searching
				// the table.
				this.state = _state;
				this.enterAct = _enterAct;
				this.updateAct = _updateAct;
				this.exitAct = _exitAct;
			}

			/// <summary>
			/// 状態取得.
			/// </summary>
			public int State { get { return this.state; } }

			/// <summary>
			/// 入る.
			/// </summary>
			public void Enter()
			{
				// Any callback may be null, so a state with no enter, update or exit work simply
				// skips that step.
				if (this.enterAct != null)
				{
					this.enterAct();
				}
			}

			/// <summary>
			/// 更新.
			/// </summary>
			public void Update()
			{
				if (this.updateAct != null)
				{
					this.updateAct();
				}
			}

			/// <summary>
			/// 出る.
			/// </summary>
			public void Exit()
			{
				if (this.exitAct != null)
				{
					this.exitAct();
				}
			}
		}

		/// <summary>要素ステート</summary>
		private StateElement currentStateElement;
		/// <summary>前状態</summary>
		private int preState;
		/// <summary>要素ステートテーブル</summary>
		private Dictionary<int, StateElement> stateTable = new Dictionary<int, StateElement>();

		/// <summary>
		/// 状態取得.
		/// </summary>
		public int CurrentState { get { return this.currentStateElement.State; } }

		/// <summary>
		/// 前状態取得.
		/// </summary>
		public int PreState { get { return this.preState; } }

		/// <summary>
		/// 状態設定済みか.
		/// </summary>
		public bool IsSetCurrentState { get { return !(this.currentStateElement == null); } }

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public UIStateMachine()
		{
			return;
		}

		/// <summary>
		/// 要素ステート追加.
		/// </summary>
		/// <param name="_key">要素ステートキー.</param>
		/// <param name="_enterAct">入る.</param>
		/// <param name="_updateAct">更新.</param>
		/// <param name="_exitAct">出る.</param>
		public void Add(int _key
					  , EnterActCallback _enterAct
					  , UpdateActCallback _updateAct
					  , ExitActCallback _exitAct)
		{
			// Dictionary.Add throws ArgumentException on a duplicate key, so each state key can be
			// registered only once until Clear.
			this.stateTable.Add(_key, new StateElement(_key, _enterAct, _updateAct, _exitAct)); //このstateElementインスタンスは外部から参照できないですね・・。
			return;
		}

		/// <summary>
		/// 現状態設定.
		/// </summary>
		/// <param name="_key">要素ステートキー.</param>
		public void SetState(int _key)
		{
			// On the first SetState there is no current element, so no exit callback runs.
			if (this.currentStateElement != null)
			{
				this.currentStateElement.Exit();
			}
			this.preState = this.currentStateElement != null ? this.currentStateElement.State : _key;
			// The indexer throws KeyNotFoundException for an unregistered key, and by then the old
			// state's exit callback has already run.
			this.currentStateElement = this.stateTable[_key];
			// The old state's exit always runs before the new state's enter. Setting the same key
			// again exits and re-enters it.
			this.currentStateElement.Enter();
			return;
		}

		/// <summary>
		/// 更新.
		/// </summary>
		public void Update()
		{
			// Update does nothing before the first SetState or after Clear.
			if (this.currentStateElement == null)
			{
				return;
			}
			this.currentStateElement.Update();
			return;
		}

		/// <summary>
		/// クリア.
		/// </summary>
		public void Clear()
		{
			this.stateTable.Clear();
			// Clear does not call the current state's exit callback. Afterwards CurrentState
			// throws NullReferenceException, so check IsSetCurrentState first.
			this.currentStateElement = null;
			return;
		}
	}
}
