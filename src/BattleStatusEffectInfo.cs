/*
 * Tracks timed or counted status effects for one battle unit. BattleStatusEffectInfo holds one
 * effect's value and its remaining time (in seconds) or uses. BattleStatusEffectList keeps a pool
 * of 20 BattleStatusEffect objects, of which the first effectNum are active, with one entry per
 * skill ID. The list adds, ticks, counts down and removes entries, and reports whether stats must
 * be recalculated. Removed entries are rotated to the end of the active range and cleared rather
 * than nulled, so every slot always holds a reusable object.
 */
using UnityEngine;


namespace Briletro {
	//----------------------------------------------------------
	//ステータス解析
	//----------------------------------------------------------
	public class BattleStatusEffectInfo {
		public int groupId1;
		public int groupId2;
		public int value;
		public float time;
		public int count;
		public ParameterEffectType type;
		public BattleStatusEffectRemoveType removeType;

		public BattleStatusEffectInfo() {
		}

		public void Reset() {
			value = 0;
			time = 0;
			count = 0;
		}

		public void Start( int msTime ) {
			// Converts milliseconds to seconds, so 1500 gives 1.5.
			time = msTime / 1000.0f;
		}

		public bool IsValid() {
			// An effect lasts while either its timer or its remaining count is positive, so after
			// Reset it is invalid.
			return ((time > 0) || (count > 0));
		}
	}

	public class BattleStatusEffectList {
		public BattleStatusEffect[] effects = null;
		public int effectNum = 0;

		//ステータスに変化が起こったか
		private bool updateStatus = false;

		public BattleStatusEffectList() {
			effects = new BattleStatusEffect[ 20 ];	//とりあえず20

			for( int i = 0 ; i < effects.Length ; ++i ) {
				effects[ i ] = new BattleStatusEffect();
			}
		}

		public bool Update( float deltaTime ) {
			bool statusCalculateFlg = false;

			//アップデート処理
			for( int i = 0 ; i < effectNum ; ++i ) {
				//arrayの中身がnullだったら外部が参照してバグの原因になるのでnullにしてはいけない
				BattleStatusEffect status = effects[ i ];
				// status.Update is called before the OR, so every entry keeps ticking even once
				// the flag is already true.
				statusCalculateFlg = status.Update( deltaTime ) || statusCalculateFlg;

				//効果内容が無くなれば消す
				if( status.effectNum < 1 ) {
					//中身が無くなったので配列から除外
					RemoveStatusByIndex( i );
					// RemoveStatusByIndex shifts the next entry into slot i, so i steps back to
					// avoid skipping it.
					i--;
				}
			}

			//ステータスに変更があるかどうか
			bool ret = updateStatus ? true : statusCalculateFlg;
			updateStatus = false;

			return ret;
		}

		//ステータスを加える
		public void AddStatus( BattleStatusEffectRemoveType removeType, int skillId,
					 ParameterEffectInfo parameterEffectInfo ) {
			//既に同じスキル効果が入っていたら
			//そこに上書き（差し替え）する
			int index = -1;

			// Searches from the newest entry to the oldest. Because each skill ID is kept only
			// once, at most one entry matches.
			for( int i = effectNum - 1 ; i >= 0 ; --i ) {
				if( effects[i].skillId == skillId ) {
					index = i;
					break;
				}
			}

			//同じスキルが見つからなかった場合
			if( index == -1 ) {
				//もう枠が埋まっている場合には
				//一番最初に入ったものと、差し替え（削除）を行う
				if( effects.Length <= effectNum ) {
					// With all 20 slots in use, the oldest entry is evicted and effectNum drops to
					// 19 before the new entry is appended.
					RemoveStatusByIndex( 0 );
				}

				//最後に追加する
				index = effectNum;
				++effectNum;
			}
			//後ろの方に差し替えるとき
			else if( index != (effectNum - 1) ) {
				//同じスキルが見つかった場合
				//上書きした時にlistを再度再構成する
				RemoveStatusByIndex( index );

				//最後に追加する
				index = effectNum;
				// With 5 entries and a match at index 1, the removal leaves 4 entries and the
				// cleared object sits at slot 4, which is reused here. A match that is already
				// last is not cleared; the new effect is added onto it.
				++effectNum;
			}
			else {
				//なにもしない
			}

			//ステータスセット
			BattleStatusEffect eff = effects[index];
			eff.skillId = skillId;
			eff.AddStatus( removeType, parameterEffectInfo );
		}

		//カウントのステータスを消化
		public void CountStatus() {
			for( int i = 0 ; i < effectNum ; i++ ) {
				//arrayの中身がnullだったら外部が参照してバグの原因になるのでnullにしてはいけない
				BattleStatusEffect status = effects[ i ];
				// Uses up one count on each active entry, and drops any entry that has no effects
				// left.
				status.CountStatus();

				//効果内容が無くなれば消す
				if( status.effectNum < 1 ) {
					//中身が無くなったので配列から除外
					RemoveStatusByIndex( i );
					--i;
				}
			}

			//更新フラグを立てる
			updateStatus = true;
		}

		public void RemoveStatusByGroupId( int groupId ) {
			for( int i = 0 ; i < effectNum ; i++ ) {
				//arrayの中身がnullだったら外部が参照してバグの原因になるのでnullにしてはいけない
				BattleStatusEffect status = effects[ i ];
				status.RemoveStatusByGroupID( groupId );

				//効果内容が無くなれば消す
				if( status.effectNum < 1 ) {
					//中身が無くなったので配列から除外
					RemoveStatusByIndex( i );
					--i;
				}
			}

			//更新フラグを立てる
			updateStatus = true;
		}

		public void Clear() {
			for( int i = 0 ; i < effectNum ; ++i ) {
				// Only the active entries are cleared. The objects stay in the array for reuse.
				effects[ i ].Clear();
			}

			effectNum = 0;
			updateStatus = false;
		}

		/// <summary>
		/// True if any active entry reports a buff for the type.
		/// </summary>
		public bool IsBuff( ParameterEffectType type ) {
			for( int i = 0 ; i < effectNum ; ++i ) {
				if( effects[i].IsBuff( type ) ) {
					return true;
				}
			}

			return false;
		}

		private void RemoveStatusByIndex( int index ) {
			// With [A,B,C] and index 0, the array becomes [B,C,A], effectNum becomes 2, and A is
			// cleared for later reuse.
			BattleStatusEffect removeStatusEffect = effects[ index ];

			//奥側に詰める
			for( int j = index ; j < effectNum - 1 ; ++j ) {
				//バグらないように指定位置の配列に格納する
				effects[j] = effects[j+1];
			}
			//今まで格納されていた部分を削除して再度格納する
			//NullReferenceExceptionのバグ回避
			effects[effectNum - 1] = removeStatusEffect;

			--effectNum;

			removeStatusEffect.Clear();

			//ImportantFlag処理
			updateStatus = true;
		}
	}
}
