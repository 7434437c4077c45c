/*
 * Maps keys of type T to enter, update and exit callbacks and keeps one current state. SetState
 * runs the old state's exit, records the previous key and runs the new state's enter. Update runs
 * only the current state's update, and Clear empties both the table and the current state.
 */
using System;
using System.Collections.Generic;

namespace Briletro
{
    // ステート管理
    public class UIStateMachine<T>
    {
        private StateElement                     currentStateElement = null;
        private T                               preState;
        private Dictionary<T, StateElement>     stateTable = new Dictionary<T, StateElement>();

        public T CurrentState
        {
            // Throws NullReferenceException before the first SetState or after Clear; check
            // IsSetCurrentState first.
            get { return currentStateElement.State; }
        }

        public T PreState
        {
            // Holds default(T) until the first SetState, which sets it to that same key.
            // SetState(A) then SetState(B) gives A, and SetState(B) again gives B.
            get { return preState; }
        }

        public bool IsSetCurrentState
        {
            get { return currentStateElement != null; }
        }
        
        // ステートテーブルにステートを追加
        public void Add(T _key, Action _enterAct, Action _updateAct, Action _exitAct)
        {
            // Dictionary.Add throws ArgumentException for a key that was already added.
            stateTable.Add(_key, new StateElement(_key, _enterAct, _updateAct, _exitAct));
        }
        
        // ステートを設定
        public void SetState(T _key)
        {
            // Exit記述があれば終了処理へ
            if (currentStateElement != null)
            {
                currentStateElement.Exit();
            }
            
            // ステートを代入
			preState = currentStateElement != null ? currentStateElement.State : _key;
            // If _key is missing, the old exit has already run and preState has already changed
            // when this lookup throws KeyNotFoundException, and the old element stays current.
            currentStateElement = stateTable[_key];

            // 状態を初期化
            currentStateElement.Enter();
        }
        
        // 状態更新
        public void Update()
        {
            if (currentStateElement == null) return;
            
            currentStateElement.Update();
        }
        
        // ステートを空にする
        public void Clear()
        {
            // No exit callback runs here, and PreState keeps its last value.
            stateTable.Clear();
			currentStateElement = null;
        }

        private class StateElement
        {
            private T           state;
            private readonly Action   enterAct;
            private readonly Action   updateAct;
            private readonly Action   exitAct;
            
            public StateElement(T _state, Action _enterAct, Action _updateAct, Action _exitAct)
            {
                state = _state;
                enterAct = _enterAct;
                updateAct = _updateAct;
                exitAct = _exitAct;
            }
            
            public T State
            {
                get { return state; }
            }

            public void Enter()
            {
                // Null actions are skipped, so a state may leave out any of its callbacks.
                if (enterAct != null)
                {
                    enterAct.Invoke();
                }
            }

            public void Update()
            {
                if (updateAct != null)
                {
                    updateAct.Invoke();
                }
            }

            public void Exit()
            {
                if (exitAct != null)
                {
                    exitAct.Invoke();
                }
            }
        }
    }
}
