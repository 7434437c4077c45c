/*
 * Reads typed values from dictionaries that JsonDecoder produced. Each getter returns false, 0 or
 * null when the key is missing or holds null, and otherwise converts the value with Convert.
 */
using System;
using System.Collections.Generic;

namespace Briletro
{
	//===============================================================
	//! JsonDecoderで解読した値の読み出し.
	//! A missing key or a null value reads as the type's default.
	//===============================================================
	public static class JsonExtension
	{
		public static bool GetBool(this Dictionary<string, object> dict, string key)
		{
			object value;
			if (!dict.TryGetValue(key, out value) || value == null)
			{
				return false;
			}
			return Convert.ToBoolean(value);
		}

		public static int GetInt(this Dictionary<string, object> dict, string key)
		{
			object value;
			if (!dict.TryGetValue(key, out value) || value == null)
			{
				return 0;
			}
			// JsonDecoder turns a whole number into a long, so a value outside the int range
			// throws OverflowException; a double is rounded, e.g. 2.5 gives 2.
			return Convert.ToInt32(value);
		}

		public static string GetString(this Dictionary<string, object> dict, string key)
		{
			object value;
			if (!dict.TryGetValue(key, out value) || value == null)
			{
				return null;
			}
			return Convert.ToString(value);
		}

		//! @brief 配列のindex番目のオブジェクトを取得.
		//! @return オブジェクトでなければnull.
		public static Dictionary<string, object> GetObject(this List<object> list, int index)
		{
			return list[index] as Dictionary<string, object>;
		}
	}
}
