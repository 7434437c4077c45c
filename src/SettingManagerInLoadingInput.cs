/*
 * Each Update runs the CharacterInput, turns its stick vector into a ground-plane vector, and lets
 * CharacterMoveCalculator derive a motion state, path and facing using the camera and saved
 * config. A non-None state goes to SetNextMotion, and path and facing are applied only when input
 * movement is reported.
 */
using UnityEngine;

namespace Briletro {
	public class SettingManagerInLoadingInput : MoveDecisionBase {
		//キャラクター
		private Character _character;
		
		private CharacterInput _characterInput;
		
		/**
		 * conctr.
		 */
		public SettingManagerInLoadingInput(Character c, CharacterInput characterInput){
			_character = c;
			_characterInput = characterInput;
			Initialization();
		}
		
		/**
		 * initializer.
		 */
		public void Initialization(){
		}
		
		/**
		 * finalizer.
		 */
		public void Finalization(){
		}
		/**
		 * Update
		 */
		public bool Update() {
			_characterInput.Execute(_character);
			
			//入力ベクトルの取得
			Vector2 inputVec = _characterInput.moveVector;
			
			//入力ベクトルをワールド座標系に変換する.
			Vector3 vec = new Vector3(inputVec.x, 0f, inputVec.y);
			
			//入力ベクトルから進行方向と向きを計算する.
			Vector3 path;
			Quaternion dir;
			CharacterMotionStateType motionState = _character.GetMotionState();
			bool isInputMove = CharacterMoveCalculator.CalcInputMove(out path, out dir, ref motionState, vec, _character.isAutoRun, _character, CameraManager.Camera, GlobalData.saveData.configData);
			
			//指示先のステートがnoneでなかったら、指示する。
			if(motionState != CharacterMotionStateType.None){
				_character.SetNextMotion(motionState);
			}
			
			//if Input, set character status about path and dir.
			if (isInputMove) {
				_character.InputNextStatus(path, dir);
			}
			
			_characterInput.ResetCameraStick();
			
			// Every call returns true.
			return true;
		}
		
		
	}
}
