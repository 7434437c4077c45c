/*
 * Gathers string helpers for UI text: fixed-format numbers and times, asset file names built from
 * ids, parsing of slash chat commands, and message-template expansion. Template expansion keeps
 * its seven substitution words in one static buffer. The multi-word Replace overloads overwrite
 * every slot, SetReplaceWord sets one slot, and Replace(text) then expands <x0>..<x6> and
 * <name=...> tags from that buffer. Every character written out passes through AddText, which
 * copies surrogate pairs intact, turns unpaired surrogates into '?' and drops variation selectors.
 */
namespace Briletro
{
	/// <summary>
	/// テキスト操作ユーティリティ
	/// </summary>
	public static class TextUtil
	{
		public const char TagOpen = '<';
		public const char TagClose = '>';
		public const char Slash = '/';
		public const char Fallback = '?';
		public const char Equal = '=';
		public const char Sharp = '#';
		public const string PlayerName = "player";
		public const string PartnerName = "partner";
		/// <summary>
		/// Tag names matched right after '&lt;' or '&lt;/'; each entry's index is cast to Tag, so
		/// the order must match the enum.
		/// </summary>
		readonly static string[] TagTable = new string[] {
			"x0","x1","x2","x3","x4","x5","x6","name",
		};
		enum Tag { None = -1, X0 = 0, X1, X2, X3, X4, X5, X6, Name }
		/// <summary>
		/// Seven, one slot for each of X0..X6; Name has no slot.
		/// </summary>
		const int ReplaceWordCount = Tag.Name - Tag.X0;
		/// <summary>
		/// Shared between calls: a value left by SetReplaceWord or an earlier Replace stays until
		/// it is overwritten.
		/// </summary>
		static string[] _replaceWords = new string[ReplaceWordCount];

		/// <summary>
		/// Fills every slot with an empty string, so an &lt;xN&gt; tag whose slot was never set
		/// expands to nothing.
		/// </summary>
		public static void Initialize()
		{
			for (int i = 0; i < _replaceWords.Length; ++i)
			{
				_replaceWords[i] = string.Empty;
			}
		}

		/// <summary>
		/// 分数文字を取得
		/// </summary>
		/// <param name="numerator">分子</param>
		/// <param name="denominator">分母</param>
		public static string CommonFraction(int numerator, int denominator)
		{
			// Example: 3 and 7 give "3/7"; the fraction is not reduced and signs are not handled.
			string result = numerator.ToString() + '/' + denominator.ToString();
			return result;
		}


		/// <summary>
		/// エラーコードからコモンメッセージを取得する。
		/// </summary>
		/// <param name="errorCode">エラーコード</param>
		/// <param name="commonMessage">コモンメッセージ参照</param>
		/// <returns>エラーメッセージ</returns>
		public static string GetCommonErrorMsg( ErrorCode errorCode, Message commonMessage )
		{
			int temp_code =(int) errorCode;
			
			string error_code_text = CharCode.IntToHex( temp_code );
			int id;
			// Error codes counting up from int.MinValue + 1 map in order to message ids 10001 to
			// 10010; any other code uses 10000. In either case the code's hex text fills the
			// message's <x0> tag.
			switch( temp_code - ( int.MinValue + 1 ) )
			{
				case 0:		id = 10001;		break;
				case 1:		id = 10002;		break;
				case 2:		id = 10003;		break;
				case 3:		id = 10004;		break;
				case 4:		id = 10005;		break;
				case 5:		id = 10006;		break;
				case 6:		id = 10007;		break;
				case 7:		id = 10008;		break;
				case 8:		id = 10009;		break;
				case 9:		id = 10010;		break;
				default:
					id = 10000;
					break;
			}
			
			return Replace( commonMessage.GetMessage( id ), error_code_text );
		}

		//制限時間以内ならXX時間、制限時間を超えていたらXX日を取得
		public static string GetLeftTimeText(int limitUnixTime, System.DateTime serverTime, FieldMessageResource message)
		{
			System.DateTime limitDateTime = TimeUtil.UnixTime2DateTime(limitUnixTime);
			string text = string.Empty;

			System.TimeSpan lceft = limitDateTime - serverTime;
			// A limit already passed shows 0 in the hour message.
			if (lceft.TotalSeconds < 0)
			{
				text = Replace(message.shopMessage.GetMessage(113), 0.ToString());
				return text;
			}
			// TotalSeconds is truncated to int before dividing, so partial hours drop: 7200
			// seconds gives 2 with message 113, while 90000 seconds gives 25 hours and the day
			// branch shows 1 with message 114.
			int hour = (int)lceft.TotalSeconds / 3600;

			if (hour < 24)
			{
				text = Replace(message.shopMessage.GetMessage(113), hour.ToString());
				return text;
			}
			else
			{
				var day = (hour / 24);
				text = Replace(message.shopMessage.GetMessage(114), day.ToString());
				return text;
			}
		}

		/// <summary>
		/// 今日、前日、今年、それ以外の日付文字を返す
		/// </summary>
		public static string GetDateString(System.DateTime currentDate, System.DateTime targetDate, Message fieldMessage)
		{
			// Compares calendar fields only, so the time of day plays no part.
			if (currentDate.Year == targetDate.Year &&
			    currentDate.Month == targetDate.Month &&
				currentDate.Day == targetDate.Day)
			{
				//今日
				return fieldMessage.GetMessage(1916);
			}
			// The previous day here means the same year and month with a day number one less.
			if (currentDate.Year == targetDate.Year &&
			    currentDate.Month == targetDate.Month &&
				currentDate.Day - 1 == targetDate.Day)
			{
				//前日
				return fieldMessage.GetMessage(1917);
			}
			// Within the same year the template gets month, day and weekday in <x0>..<x2>;
			// otherwise it gets year, month, day and weekday in <x0>..<x3>.
			if (currentDate.Year == targetDate.Year)
			{
				string week = GetDayOfWeekStr(targetDate.DayOfWeek, fieldMessage);
				//今年
				return Replace(fieldMessage.GetMessage(1918), targetDate.Month.ToString(), targetDate.Day.ToString(), week);
			}
			//それ以外
			string week2 = GetDayOfWeekStr(targetDate.DayOfWeek, fieldMessage);
			return Replace(fieldMessage.GetMessage(1919), targetDate.Year.ToString(), targetDate.Month.ToString(), targetDate.Day.ToString(), week2);
		}

		public static string GetDayOfWeekStr(System.DayOfWeek week, Message fieldMessage)
		{
			string result = string.Empty;

			// Maps Sunday through Saturday onto message ids 1920 to 1926; any other value returns
			// an empty string.
			switch (week)
			{
				case System.DayOfWeek.Sunday:
					result = fieldMessage.GetMessage(1920);
					break;
				case System.DayOfWeek.Monday:
					result = fieldMessage.GetMessage(1921);
					break;
				case System.DayOfWeek.Tuesday:
					result = fieldMessage.GetMessage(1922);
					break;
				case System.DayOfWeek.Wednesday:
					result = fieldMessage.GetMessage(1923);
					break;
				case System.DayOfWeek.Thursday:
					result = fieldMessage.GetMessage(1924);
					break;
				case System.DayOfWeek.Friday:
					result = fieldMessage.GetMessage(1925);
					break;
				case System.DayOfWeek.Saturday:
					result = fieldMessage.GetMessage(1926);
					break;
			}

			return result;
		}

		/// <summary>
		/// 文字列化(YMD)
		/// </summary>
		/// <returns>文字列</returns>
		public static string GetTimeStringYMD( int year, int month, int day )
		{
			var builder = new System.Text.StringBuilder(16);
			builder.Append( year );
			builder.Append( '/' );
			// Example: 12, 3, 5 gives "12/03/05"; only month and day are padded to two digits.
			if( month < 10 )
			{
				builder.Append( 0 );
			}
			builder.Append( month );
			builder.Append( '/' );
			if( day < 10 )
			{
				builder.Append( 0 );
			}
			builder.Append( day );
			return builder.ToString();
		}

		/// <summary>
		/// 文字列化(HM)
		/// </summary>
		/// <returns>文字列</returns>
		public static string GetTimeStringHM( int hour, int minute )
		{
			var builder = new System.Text.StringBuilder(5);
			// Example: 9 and 5 give "09:05".
			if( hour < 10 )
			{
				builder.Append( 0 );
			}
			builder.Append( hour );
			builder.Append( ":" );
			if( minute < 10 )
			{
				builder.Append( 0 );
			}
			builder.Append( minute );
			return builder.ToString();
		}

		/// <summary>
		/// 文字列化(MS)
		/// </summary>
		/// <returns>文字列</returns>
		public static string GetTimeStringMS( int minute, int second )
		{
			var builder = new System.Text.StringBuilder(5);
			// Minutes are not padded: 5 and 7 give "5:07".
			builder.Append( minute );
			builder.Append( ":" );
			if( second < 10 )
			{
				builder.Append( 0 );
			}
			builder.Append( second );
			return builder.ToString();
		}

		/// <summary>
		/// コア内容物パッシブスキル取得
		/// </summary>
		/// <returns>スキル名</returns>
		public static string GetCorePassiveName(ItemData equipCoreItemData, int buildupValue, FieldMessageResource message, MasterDatas masterDatas)
		{
			// Starts from the no-skill message, which is returned when the ability id is 0, when
			// there is no effect data, or when every checked name is empty.
			var result = message.equipSlotMenuMessage.GetMessage(204); // スキルなしメッセージ
			int abilityId = CharacterStatusUtil.GetCoreAbilityId(equipCoreItemData, buildupValue, masterDatas);

			if(abilityId != 0)
			{
				var abilityEffectDatas = masterDatas.masterAbilityEffectData.GetById(abilityId);
				if(abilityEffectDatas != null && abilityEffectDatas.Count > 0)
				{
					// Only the first effect record's id is used to look up the passive data.
					var passiveData = masterDatas.masterEquipPassiveData.GetById(abilityEffectDatas[0].id);

					if (passiveData != null)
					{
						// Takes the first non-empty name among the first min(effect count, name
						// count) entries.
						for (int i = 0, iLent = UnityEngine.Mathf.Min(abilityEffectDatas.Count, passiveData.names.Length); i < iLent; ++i)
						{
							var name = passiveData.names[i];
							if (string.IsNullOrEmpty(name) == false)
							{
								result = name;
								break;
							}
						}
					}
					else
					{
						// 不明
						result = message.equipSlotMenuMessage.GetMessage(205);
					}
				}
			}


			return result;
		}

		/// <summary>
		/// コア内容物パッシブスキル取得
		/// </summary>
		/// <returns>スキル名</returns>
		public static string GetCorePassiveName(UniqueItemData equipCoreItem, FieldMessageResource message, MasterDatas masterDatas)
		{
			// A null item, or one with no item data, yields the no-skill message.
			if(equipCoreItem != null)
			{
				var equipCoreItemData = equipCoreItem.GetItemData(masterDatas);

				if(equipCoreItemData != null)
				{
					return GetCorePassiveName(equipCoreItemData, equipCoreItem.buildup, message, masterDatas);
				}
			}
			
			return message.equipSlotMenuMessage.GetMessage(204);
		}

		/// <summary>
		/// スキルアイコンファイル名取得
		/// </summary>
		/// <returns>The skill icon filename.</returns>
		public static string GetSkillIconFilename( int skillId )
		{
			return "102skill_" + skillId.ToString();
		}

		/// <summary>
		/// ジョブアイコンファイル名取得
		/// </summary>
		/// <returns>The job icon filename.</returns>
		/// <param name="jobId">Job identifier.</param>
		public static string GetJobIconFilename( int jobId )
		{
			return "103jobicon_" + jobId.ToString();
		}

		/// <summary>
		/// ジョブアイコンファイル名取得２
		/// </summary>
		/// <returns>The job icon2 filename.</returns>
		/// <param name="jobId">Job identifier.</param>
		public static string GetJobIcon2Filename( int jobId )
		{
			return "103jobicon2_" + jobId.ToString();
		}

		/// <summary>
		/// ジョブ画像ファイル名取得
		/// </summary>
		/// <returns>The job image filename.</returns>
		/// <param name="jobId">Job identifier.</param>
		public static string GetJobImageFileName( int jobId )
		{
			return "103jobimage_" + jobId.ToString();
		}

		/// <summary>
		/// 宣伝バナー画像ファイル名取得
		/// </summary>
		/// <returns>The banner image filename.</returns>
		/// <param name="bannerId">banner identifier.</param>
		public static string GetAdvertiseBannerName( int bannerId )
		{
			return "009_bana2_" + bannerId.ToString();
		}

		/// <summary>
		/// キャンペーンバナー画像ファイル名取得
		/// </summary>
		/// <returns>The banner image filename.</returns>
		/// <param name="bannerId">campaign identifier.</param>
		public static string GetCampaignBannerName( int bannerId )
		{
			return "009_attentionbana_" + bannerId.ToString();
		}

		/// <summary>
		/// アチーブメントアイコンファイル名取得
		/// </summary>
		/// <returns>The achieve icon filename.</returns>
		/// <param name="iconId">Icon identifier.</param>
		public static string GetAchieveIconFilename( int iconId )
		{
			// Icon ids start at 0 but file numbers start at 1: id 0 gives "000_achievement_1".
			return "000_achievement_" + ( iconId + 1 ).ToString();
		}

		/// <summary>
		/// 3桁のコンマ表記文字列を取得
		/// </summary>
		public static string GetNumberTextWithComma( int number )
		{
			// Example: 1234567 gives "1,234,567", using the current culture's group separator.
			return string.Format("{0:#,0}", number);
		}

		/// <summary>
		/// 3桁のコンマ表記文字列を取得
		/// </summary>
		public static string GetNumberTextWithComma( long number )
		{
			return string.Format("{0:#,0}", number);
		}

		/// <summary>
		/// 装備アイテムのアイコンファイル名を取得する(性別対応)
		/// </summary>
		public static string GetEquipItemIconFilename( ItemData itemData, GenderType genderType )
		{
			// Items whose male and female display ids differ get "hm_" or "hf_" before the id; for
			// any other gender such an item returns only the bare prefix path.
			var equipItemIcon = "equip_itemicon/equip_itemicon_";
			//性別対応のアイテムかどうかで分岐
			if( itemData.maleEquipDisplayId != itemData.femaleEquipDisplayId )
			{
				if( genderType == GenderType.Male )
				{
					equipItemIcon = equipItemIcon + "hm_" + itemData.id;
				}
				else if( genderType == GenderType.Female )
				{
					equipItemIcon = equipItemIcon + "hf_" + itemData.id;
				}
			}
			else
			{
				equipItemIcon += itemData.id;
			}
			return equipItemIcon;
		}

		/// <summary>
		/// 数字表記文字列を0埋めの桁数で成形して返す
		///
		/// ex1)10, 1 -> "10"
		/// ex2)10, 4 -> "0010"
		/// </summary>
		public static string GetNumberTextwWithZoroFill( int number, int digit )
		{
			// digit is a minimum width, so 123 with 2 gives "123".
			return number.ToString( "D" + digit );
		}

		/// <summary>
		/// プログレスバーのテキスト表記を取得
		/// </summary>
		public static string GetProgressBarText( int totalPer, int itemPer )
		{
			// Example: 12 and 5 give "12.05".
			var text = totalPer.ToString() + "." + TextUtil.GetNumberTextwWithZoroFill( itemPer, 2 );
			return text;
		}

		/// <summary>
		/// マップに表示されるキャラクターの名前を取得
		/// </summary>
		public static string CreateDisplayNameByIndex( int displayIndex )
		{
			string displayName = string.Empty;
			// Treats the index as a bijective base-26 number written in fullwidth capital letters,
			// like spreadsheet columns: 0 gives "Ａ", 25 gives "Ｚ" and 26 gives "ＡＡ".
			displayIndex++;
			while( displayIndex > 0 )
			{
				int calc = displayIndex % 26;
				displayIndex /= 26;

				// A remainder of 0 stands for the 26th letter, so one is borrowed from the
				// quotient: 26 yields "Ｚ" with quotient 0 rather than "Ａ" followed by a zero
				// digit.
				if( calc == 0 )
				{
					displayName = '\uff3a' + displayName;
					displayIndex--;
				}
				else
				{
					char str = (char)( '\uFF21' + ( calc - 1 ) );
					displayName = str + displayName;
				}
			}
			return displayName;
		}

		/// <summary>
		/// 場所名テキストを取得
		/// </summary>
		/// <returns>テキスト</returns>
		public static string GetPlaceName( int nameId, int floor, Message placeNameMessage )
		{
			string name = placeNameMessage.GetMessage( nameId );
			// Floor 0 leaves the name untouched; any other floor fills <x0>.
			if( floor != 0 )
			{
				name = TextUtil.Replace( name, floor.ToString() );
			}
			return name;
		}

		/// <summary>
		/// 場所名テキストを取得
		/// </summary>
		/// <returns>テキスト</returns>
		public static string GetPlaceName( MapData mapData, Message placeNameMessage )
		{
			return GetPlaceName( mapData.nameId, mapData.floor, placeNameMessage );
		}

		/// <summary>
		/// エモーション用のコマンドで使用できるテキストであるかを判定
		/// </summary>
		public static EmotionData TextCommandAnalysisForEmotion( string text, MasterEmotionData masterEmotionData )
		{
			if( string.IsNullOrEmpty( text ) )
			{
				return ( null );
			}
			//先頭がスラッシュで始まる文字列か否か(これが/で始まる文字列の場合は９９％コマンド)
			if( text[0] != Slash )
			{
				return ( null );
			}

			// Needs an exact, case-sensitive match of the whole text against a record's command;
			// the first match wins.
			int emotionCommandCount = masterEmotionData.records.Length;
			for( int i = 0; i < emotionCommandCount; i++ )
			{
				var emotionData = masterEmotionData.records[i];
				string command = emotionData.command;
				if( text == command )
				{
					return ( emotionData );
				}
			}
			return ( null );
		}

		/// <summary>
		/// アクションイベント用のコマンドで使用できるテキストであるかを判定
		/// </summary>
		public static bool TextCommandAnalysisForActionEvent( string text, out int outTargetId )
		{
			outTargetId = 0;
			if( string.IsNullOrEmpty( text ) )
			{
				return ( false );
			}
			//先頭に"/actionevent"があるか否か
			if( !CharCode.StartsWith( text, "/actionevent" ) )
			{
				return ( false );
			}

			text = text.Remove( 0, "/actionevent".Length );

			int value;
			// Returns true for any text with the prefix, even when the rest is not a number:
			// "/actionevent" alone or "/actioneventx" give true with 0.
			var isSuccess = int.TryParse( text, out value );
			if( isSuccess )
			{
				outTargetId = value;
			}
			return ( true );
		}

		/// <summary>
		/// スタンプ
		/// </summary>
		public static StampData TextCommandAnalysisForStamp( string text, MasterStampData masterStampData )
		{
			if( string.IsNullOrEmpty( text ) )
			{
				return null;
			}
			//先頭がスラッシュで始まる文字列か否か(これが/で始まる文字列の場合は９９％コマンド)
			if( text[0] != Slash )
			{
				return null;
			}
			//先頭に"/stamp"があるか否か(これが含まれていればスタンプコマンドである)
			if( !CharCode.StartsWith( text, "/stamp" ) )
			{
				return null;
			}

			text = text.Remove( 0, "/stamp".Length );

			int stampId;
			// int.TryParse accepts surrounding whitespace and a sign, so "/stamp 12" also finds
			// stamp 12; whatever GetById returns is passed through.
			var isSuccess = int.TryParse( text, out stampId );
			if( isSuccess == false )
			{
				return null;
			}
			return masterStampData.GetById( stampId );
		}

		/// <summary>
		/// PvPのwinモーション
		/// keyで分けてる
		/// </summary>
		public static string TextCommandAnalysisForPvPWin( string text )
		{
			if( string.IsNullOrEmpty( text ) )
			{
				return null;
			}
			//先頭がスラッシュで始まる文字列か否か(これが/で始まる文字列の場合は９９％コマンド)
			if( text[0] != Slash )
			{
				return null;
			}
			//先頭に"/pvp_win"があるか否か(これが含まれていればPvP勝利コマンドである)
			if( !CharCode.StartsWith( text, "/pvp_win" ) )
			{
				return null;
			}

			// Returns the text after the prefix, which may be empty; null means the text is not a
			// PvP win command.
			return text.Remove( 0,"/pvp_win".Length );
		}

		/// <summary>
		/// キャラクターの角度変更
		/// </summary>
		public static float TextCommandAnalysisForRotate( string text )
		{
			if( string.IsNullOrEmpty( text ) )
			{
				// -1000 signals either a non-rotation text or an angle that will not parse, so a
				// literal -1000 cannot be told apart from failure.
				return -1000f;
			}
			//先頭がスラッシュで始まる文字列か否か(これが/で始まる文字列の場合は９９％コマンド)
			if( text[0] != Slash )
			{
				return -1000f;
			}
			//先頭に"/rotation"があるか否か(これが含まれていれば角度変更コマンドである)
			if( !CharCode.StartsWith( text, "/rotation" ) )
			{
				return -1000f;
			}

			float rotate;
			var isSuccess = float.TryParse( text.Remove( 0, "/rotation".Length ), out rotate );
			if( isSuccess == false )
			{
				return -1000f;
			}
			return rotate;
		}

		/// <summary>
		/// 釣りのモーション
		/// </summary>
		public static int TextCommandAnalysisForFishingMotion( string text )
		{
			if( string.IsNullOrEmpty( text ) )
			{
				// 0 is returned both for non-commands and for failed parses, so an explicit 0
				// looks the same as no command.
				return 0;
			}
			//先頭がスラッシュで始まる文字列か否か(これが/で始まる文字列の場合は９９％コマンド)
			if( text[0] != Slash )
			{
				return 0;
			}
			//先頭に"/fishingMotion"があるか否か(これが含まれていれば釣りモーションコマンドである)
			if( !CharCode.StartsWith( text, "/fishingMotion" ) )
			{
				return 0 ;
			}

			int motionExecValue;
			var isSuccess = int.TryParse( text.Remove( 0, "/fishingMotion".Length ), out motionExecValue );
			if( isSuccess == false )
			{
				return 0;
			}
			return motionExecValue;
		}

		/// <summary>
		/// 採掘のモーション
		/// </summary>
		public static int TextCommandAnalysisForMiningMotion( string text )
		{
			if( string.IsNullOrEmpty( text ) )
			{
				return 0;
			}
			//先頭がスラッシュで始まる文字列か否か(これが/で始まる文字列の場合は９９％コマンド)
			if( text[0] != Slash )
			{
				return 0;
			}
			//先頭に"/miningMotion"があるか否か(これが含まれていれば採掘モーションコマンドである)
			if( !CharCode.StartsWith( text, "/miningMotion" ) )
			{
				return 0;
			}

			int motionExecValue;
			var isSuccess = int.TryParse( text.Remove( 0, "/miningMotion".Length ), out motionExecValue );
			// Follows the same rules as the fishing command: 0 for anything that is not
			// "/miningMotion" followed by an integer.
			return isSuccess ? motionExecValue : 0;
		}

		public static string Replace( string text, string word_0 )
		{
			// Unused trailing slots are set to empty strings, so their tags vanish instead of
			// showing words left from an earlier call.
			return Replace( text, word_0, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty );
		}

		public static string Replace( string text, string word_0, string word_1 )
		{
			return Replace( text, word_0, word_1, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty );
		}

		public static string Replace( string text, string word_0, string word_1, string word_2 )
		{
			return Replace( text, word_0, word_1, word_2, string.Empty, string.Empty, string.Empty, string.Empty );
		}

		public static string Replace( string text, string word_0, string word_1, string word_2, string word_3 )
		{
			return Replace( text, word_0, word_1, word_2, word_3, string.Empty, string.Empty, string.Empty );
		}

		public static string Replace( string text, string word_0, string word_1, string word_2, string word_3, string word_4 )
		{
			return Replace( text, word_0, word_1, word_2, word_3, word_4, string.Empty, string.Empty );
		}

		public static string Replace( string text, string word_0, string word_1, string word_2, string word_3, string word_4, string word_5 )
		{
			return Replace( text, word_0, word_1, word_2, word_3, word_4, word_5, string.Empty );
		}

		/// <summary>
		/// テキスト内の置き換え文字列を置き換える
		/// </summary>
		/// <param name="text">テキスト</param>
		/// <param name="word_#">置き換える文字列</param>
		/// <returns>結果テキスト</returns>
		public static string Replace( string text, string word_0, string word_1, string word_2, string word_3, string word_4, string word_5, string word_6 )
		{
			// Overwrites all seven shared slots before expanding.
			_replaceWords[0] = word_0;
			_replaceWords[1] = word_1;
			_replaceWords[2] = word_2;
			_replaceWords[3] = word_3;
			_replaceWords[4] = word_4;
			_replaceWords[5] = word_5;
			_replaceWords[6] = word_6;
			return Replace( text );
		}

		/// <summary>
		/// テキスト内の置き換え文字列を置き換えるようにデータセットする
		/// </summary>
		/// <param name="index">配列のindex</param>
		/// <param name="word">置き換える文字列</param>
		public static void SetReplaceWord(int index, string word)
		{
			// index must be 0 to 6; the word stays until the next multi-word Replace or another
			// SetReplaceWord, and Replace(text) reads it.
			_replaceWords[index] = word;
		}


		/// <summary>
		/// テキスト内の置き換え文字列を置き換えてテキストを確定させる
		/// </summary>
		/// <param name="text">変換する文字列</param>
		/// <returns>変換後文字列</returns>
		public static string Replace( string text )
		{
			// Scans left to right and copies ordinary characters with AddText. On '<' it tries to
			// read a known tag, writes the tag's expansion to the builder, and removes the tag
			// from text so scanning resumes at the same index.
			var builder = new System.Text.StringBuilder( text.Length );
			for( int i = 0; i < text.Length; ++i )
			{
				if( text[i] == TagOpen )
				{
					int c = i + 1;

					bool isEnd = false;
					Tag tag = Tag.None;
					// A '/' after '<' marks a closing tag, which is removed but writes nothing.
					if( text[c] == Slash )
					{
						c++;
						isEnd = true;
					}

					for( int j = 0; j < TagTable.Length; ++j )
					{
						// A tag name must start exactly at c, and the first table entry that does
						// wins; for xN tags anything after the name up to the next '>' is dropped.
						if( text.IndexOf( TagTable[j], c ) == c )
						{
							tag = (Tag)j;
							c += TagTable[j].Length;
							break;
						}
					}

					if( tag != Tag.None )
					{
						// Without a later '>', the '<' is copied as plain text; unknown tag names
						// are copied the same way.
						int tagEnd = text.IndexOf( TagClose, c );
						if( tagEnd > 0 )
						{
							bool isChange = true;
							if( tag >= Tag.X0 && tag < Tag.X0 + _replaceWords.Length )
							{
								if( !isEnd )
								{
									// Example: with "Bob" in slot 0, "Hi <x0>!" becomes "Hi Bob!";
									// the word goes straight to the builder, so tags inside it are
									// not expanded.
									int index = (int)tag - (int)Tag.X0;
									string str = _replaceWords[index];
									for( int j = 0; j < str.Length; j++ )
									{
										AddText( builder, str, ref j );
									}
								}
							}
							else if( tag == Tag.Name )
							{
								if( !isEnd )
								{
									// Only "<name=player>" and "<name=partner>" produce a name
									// from the save data; any other value, or a missing character,
									// removes the tag and writes nothing.
									if( text[c] == '=' )
									{
										c++;
										string name = text.Substring( c, tagEnd - c );
										CharacterData characterData = null;
										if( name == PlayerName )
										{
											characterData = GlobalData.saveData.GetPlayer();
										}
										else if( name == PartnerName )
										{
											characterData = GlobalData.saveData.GetPartner();
										}

										if( characterData != null )
										{
											string str = characterData.name;
											for( int j = 0; j < str.Length; j++ )
											{
												AddText( builder, str, ref j );
											}
										}
									}
								}
							}

							if( isChange )
							{
								// Removing the whole tag and then stepping i back keeps the loop
								// on the character that followed the tag.
								text = text.Remove( i, ( tagEnd + 1 - i ) );
								i--;
								continue;
							}
						}
					}
				}

				AddText( builder, text, ref i );
			}
			return builder.ToString();
		}

		static void AddText( System.Text.StringBuilder sb, string text, ref int index )
		{
			// Copies the character at index, or the surrogate pair starting there, leaving index
			// on the pair's last code unit so the caller's ++ moves past it.
			var c = text[index];
			if( CharCode.IsHighSurrogate( c ) )
			{
				// A high surrogate at the end, or one not followed by a low surrogate, becomes
				// '?'; index is not advanced, so the next character is read normally.
				if( ( index + 1 ) >= text.Length )
				{
					sb.Append( Fallback );
					return;
				}
				if( !CharCode.IsLowSurrogate( text[index+1] ) )
				{
					sb.Append( Fallback );
					return;
				}
				int utf32 = CharCode.GetSurrogatePair( text, index );
				// サロゲートインデックス分進める
				index++;
				// Variation selectors, whether single characters or surrogate pairs, are dropped
				// so the base character shows without a variant.
				if( CharCode.IsVariationSelector( utf32 ) )
				{
					//バリエーションセレクタなら、バリエーションを反映しない
					// NOP
				}
				else
				{
					sb.Append( text[index-1] );
					sb.Append( text[index] );
				}
			}
			else if( CharCode.IsLowSurrogate( c ) )
			{
				// A low surrogate with no high surrogate before it becomes '?'.
				sb.Append( Fallback );
				return;
			}
			else
			{
				if( CharCode.IsVariationSelector( c ) )
				{
					//バリエーションセレクタなら、バリエーションを反映しない
					// NOP
				}
				else
				{
					sb.Append( (char)c );
				}
			}
		}
	}
}
