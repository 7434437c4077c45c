/*
 * Holds one entry of a configuration menu: a tag, a display name, one integer current value, and
 * how that value is shown and explained. The setting type picked by setSettingTypeNumber or
 * setSettingTypeText decides how getCurrentValueText and pushedPopupMenu treat currentValue. A new
 * instance stays MOVE until one of them is called, because MOVE is the first member of
 * SETTING_TYPE and so the default. Booleans share the same integer as 0 or 1. After
 * setExplanationArray, the explanation shown is picked by indexing its array with currentValue.
 */
namespace Briletro
{
	using UnityEngine;

	public class UIConfigEachSetting
	{
		/// <summary>
		/// MAX comes after the 30 real tags, so its value equals the number of real entries.
		/// </summary>
		public enum CONFIG_TAG_LIST
		{
			CAMERA_CONTROL_DRAG,					//カメラコントロール:ドラッグの範囲
			CAMERA_CONTROL,							//カメラコントロール:移動とカメラのモード
			CAMERA_DISTANCE,						//カメラ距離
			CAMERA_REVERSAL_X_AXIS,				//カメラの上下操作の反転
			CAMERA_REVERSAL_Y_AXIS,				//カメラの左右操作の反転
			CAMERA_TRACE,							//カメラ追尾スピードを変更する機能をつける 0~1
			CAMERA_TRACE_SPEED,					//カメラ追尾速度
			CAMERA_ROTATION_SPEED,				//カメラ回転速度
			CAMERA_AREA,							//カメラ旋回で左右移動時に、どれくらいカメラをジャイロした時に、実際にカメラを回すかの旋回の領域
			CAMERA_INVERT_MOVE_AND_CAMERA,			//操作系をジャイロ操作の反転
			CAMERA_SPLIT_MOVE_AND_CAMERA,			//移動操作とカメラ操作を左右反転
			CAMERA_SPLIT_MOVE_AND_CAMERA_PORTRAIT,	//移動操作とカメラ操作を縦持ちモードの左右反転*バトル中で縦持ちのみ＝＞廃止
			CAMERA_BATTLE_CAMERA_TYPE,				//バトルカメラモードの選択
			DRAW_DETAIL_SCREEN_ORIENTATION,		//画面の向き
			DRAW_DETAIL_SHADOW,					//影表示
			DRAW_DETAIL_BLOOM,					//ブルーム表示
			DRAW_DETAIL_EFFECT_VISIBLE,			//エフェクトの表示
			DRAW_DETAIL_MAP_VISIBLE,				//マップの表示
			DRAW_DETAIL_DOF,						//被写界深度エフェクト
			DRAW_DETAIL_ANTI_ALIASING,			//モデルのアンチエイリアス
			DRAW_DETAIL_MINIMAP_VISIBLE,			//ミニマップのON/OFF
			DRAW_DETAIL_MINIMAP_SIZE,				//ミニマップのサイズ
			DRAW_DETAIL_MINIMAP_PLAYER_POS_VISIBLE,//プレイヤーポジションの表示
			DRAW_DETAIL_DRAW_LIMIT,				//遠距離描画の品質 バトルでは利用しない
			DRAW_DETAIL_TOUCH_EFFECT,				//タッチエフェクトの表示
			DRAW_DETAIL_PERSON_NUM,				//主人公モデルの表示可能人数
			DRAW_DETAIL_ENEMY_NUM,				//敵モデルの表示可能人数
			DRAW_DETAIL_NPC_NUM,					//NPCモデルの表示可能人数
			DRAW_DETAIL_FOOT_STEP,				//足音のON/OFF
			DRAW_DETAIL_DISPLAYNAME,				//名前のON/OFF
			MAX
		}

		public enum SETTING_TYPE
		{
			MOVE,		//何かのページを開くなどの機能
			VALUE_NUMBER,
			VALUE_TEXT,
		}

		public enum EXPLANATION_TYPE
		{
			FIXED,			//説明が固定している（項目の下に常に表示しているタイプ）
			CHANGE,			//説明文が変更されるタイプ（選択されているアイテムによって、項目の下に表示する説明文が表示されるタイプ）
		}

		public UIConfigEachSetting(CONFIG_TAG_LIST _tag, string _name)
		{
			tag = _tag;
			name = _name;
		}

		public string getName(){ 
			return name;
		}

		public CONFIG_TAG_LIST getTag()
		{
			return tag;
		}

		//説明文
		public void setExplanation(string _str)
		{
			explanationType = EXPLANATION_TYPE.FIXED;
			explanationText = _str;
		}

		//説明文：説明文の変更するバージョン
		public void setExplanationArray(string[] _array)
		{
			explanationType = EXPLANATION_TYPE.CHANGE;
			explanationTextArray = _array;
		}
		/// <summary>
		/// In CHANGE mode currentValue is used directly as the index, so a value of 2 returns the
		/// third string. A value outside the array throws IndexOutOfRangeException.
		/// </summary>
		public string getExplanationText()
		{
			if(explanationType == EXPLANATION_TYPE.CHANGE)
			{
				return explanationTextArray[currentValue];
			}
			return explanationText;
		}

		//表示数値の場合
		public void setSettingTypeNumber(int _max, string _textMin, string _textMax)
		{
			// valueMax is stored as given. Nothing here, or in setInt or pushedPopupMenu, clamps
			// currentValue to it.
			settingType = SETTING_TYPE.VALUE_NUMBER;
			valueMax = _max;
			textMin = _textMin;
			textMax = _textMax;
		}

		//カメラコントローラの表示
		public void setShowControlAreaFlag(bool _flag)
		{
			showControlAreaViewFlag = _flag;
		}
		
		//表示テキストの場合
		public void setSettingTypeText(string[] textArray)
		{
			settingType = SETTING_TYPE.VALUE_TEXT;
			valueTextArray = textArray;
			// valueMax becomes the entry count, so three texts give valueMax 3 while the valid
			// indices are 0 to 2.
			valueMax = textArray.Length;
		}

		public string getCurrentValueText()
		{
			// MOVE entries return null. VALUE_NUMBER prints the integer, so 5 gives "5".
			// VALUE_TEXT indexes valueTextArray with no range check.
			int tmpCurrentValue = currentValue;
			string retValue = null;
			switch (settingType)
			{
			case SETTING_TYPE.MOVE		: break;	
			case SETTING_TYPE.VALUE_NUMBER		: retValue = tmpCurrentValue.ToString(); break;
			case SETTING_TYPE.VALUE_TEXT		: retValue = valueTextArray[tmpCurrentValue]; break;
			}
			return retValue;
		}

		public void setBool(bool value)
		{ 
			// true is stored as 1 and false as 0. getBool treats any nonzero value, such as 2 set
			// through setInt, as true.
			currentValue = value ? 1 : 0;
		}

		public bool getBool()
		{
			return (currentValue != 0);
		}

		//セッター intのみ
		public void setInt(int value)
		{
			currentValue = value;
		}
		//ゲッター　int
		public int getInt()
		{
			return currentValue;
		}

		//選択時
		public void pushedPopupMenu(int _pushedIndex)
		{
			// For MOVE entries the pushed index is ignored. For both value types it becomes
			// currentValue without a range check.
			switch (settingType)
			{
			case SETTING_TYPE.MOVE		: break;	
			case SETTING_TYPE.VALUE_NUMBER		: 
			case SETTING_TYPE.VALUE_TEXT		:
				currentValue = _pushedIndex;
				break;
			}
		}

		//移動の場合はtrueを返す
		public bool isMoveType()
		{
			if (settingType == SETTING_TYPE.MOVE)
			{
				return true;
			}
			return false;
		}

		public SETTING_TYPE getSettingType()
		{
			return settingType;
		}

		public int getValueMax()
		{
			return valueMax;
		}

		public string getValueTextArray(int index)
		{
			return valueTextArray[index];
		}

		public int getCurrentValue()
		{
			return currentValue;
		}

		public string getTextMin()
		{
			return textMin;
		}
		public string getTextMax()
		{
			return textMax;
		}

		public bool getShowControlAreaFlag()
		{
			return showControlAreaViewFlag;
		}

		public EXPLANATION_TYPE getExplanationType()
		{
			return explanationType;
		}

		/// <summary>
		/// Arrays passed to the setters are kept by reference, so later changes the caller makes to
		/// them show through here.
		/// </summary>
		private CONFIG_TAG_LIST tag;
		private string name;
		private SETTING_TYPE settingType;
		private EXPLANATION_TYPE explanationType;
		private int valueMax;
		private int currentValue;
		private string textMin;
		private string textMax;
		private string[] valueTextArray;
		private string explanationText;
		private string[] explanationTextArray;
		private bool showControlAreaViewFlag;
	}
}
