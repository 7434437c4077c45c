/*
 * Keeps up to 12 reusable TargetArrow objects, each linking an attacker to a target. CreateArrow
 * fills the first empty slot or restarts the first arrow not in use. If all 12 are in use, no
 * arrow is made. Update ticks only the arrows in use with the frame's delta time. DeleteArrow and
 * EndAll end arrows, but they stay in the array for reuse. Destroy destroys each arrow and drops
 * the array.
 */
using UnityEngine;

namespace Briletro {
public class BattleTargetArrowManager
{
	private  BattleEffectManager _effectManager = null;
	private TargetArrow[] _arrowList = new TargetArrow[12];

	public BattleTargetArrowManager( BattleEffectManager effectManager )
	{
		_effectManager = effectManager;
	}

	public  void Destroy()
	{
		if ( _arrowList != null )
		{
			for ( int i = 0 ; i < _arrowList.Length ; ++i )
			{
				if ( _arrowList[ i ] != null )
				{
					_arrowList[ i ].Destroy();
				}
			}
			_arrowList = null;
		}
	}

	public  void Update()
	{
		float time = Time.deltaTime;

		TargetArrow arrow = null;

		for ( int i = 0 ; i < _arrowList.Length ; ++i )
		{
			arrow = _arrowList[ i ];

			if ( arrow != null && arrow.IsUsing() )
			{
				// Arrows that are ended but not yet reused are skipped.
				arrow.Update( time );
			}
		}
	}


	//　常設ターゲットアローを作成処理
	public  void CreateArrow( Character attacker, Character target )
	{
		//攻撃者、または対象者のキャラクターのインスタンスがNullなら(または破棄されているなら)弾く
		if ( Character.IsNullOrDestroy( attacker ) ||
			Character.IsNullOrDestroy( target ) )
		{
			// If either side is missing, no arrow is created and no slot is used.
			return;
		}

		TargetArrow arrow = null;

		//作成可能なインスタンスをさがす
		for ( int i = 0 ; i < _arrowList.Length ; ++i )
		{
			arrow = _arrowList[ i ];
			
			//Listの中に、ArrowがNullならインスタンスを作って終了
			if ( arrow == null )
			{
				arrow = new TargetArrow();
				arrow.Create( attacker, target, _effectManager );
				_arrowList[ i ] = arrow;
				break;
			}

			//初期化処理がされていないなら、インスタンスを初期化して終了
			//破棄状態で残っているかもしれないので、Destroy()は呼ばない
			if(  !arrow.IsUsing() )
			{
				arrow.Create( attacker, target, _effectManager );
				break;
			}
		}
	}

	public  void DeleteArrow( int id ) {
		//引数のIDと、持っているインスタンスの攻撃時にセットしているIDが一致していたら
		//攻撃が終了して、即時削除していい状態
		for ( int i = 0 ; i < _arrowList.Length ; ++i )
		{
			TargetArrow arrow = _arrowList[ i ];

			// Ends every arrow whose attacker has this network ID, not just the first one found.
			if ( arrow != null &&
				arrow.attacker.NetworkId == id )
			{
				arrow.End();
			}
		}
	}

	public  void EndAll() {
		for ( int i = 0 ; i < _arrowList.Length ; ++i )
		{
			TargetArrow arrow = _arrowList[ i ];

			if ( arrow != null)
			{
				// Ends every allocated arrow, whether or not it is in use.
				arrow.End();
			}
		}
	}

	public  void SetActiveAll( bool b ) {
		for ( int i = 0 ; i < _arrowList.Length ; ++i )
		{
			TargetArrow arrow = _arrowList[ i ];

			if ( arrow != null)
			{
				// Shows or hides every allocated arrow without changing whether it is in use.
				arrow.SetActive(b);
			}
		}
	}
}
}
