using UnityEngine;

namespace Briletro
{
	//===============================================================
	//! Hardware.Initialize に渡す初期化パラメータ.
	//===============================================================
	public class HardwareInitParam
	{
		//! アプリケーションのMainから呼び出される最初に処理されるスクリプト.
		public MonoBehaviour entryPoint;
	}
}
