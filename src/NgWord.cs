using System;
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 使えない言葉の確認. 言葉の表はゲームと一緒に配る Resources/ngword/ngword.txt (一行に一つ, #で始まる行は飛ばす).
	/// 大文字と小文字は区別しない.
	/// </summary>
	public static class NgWord
	{
		private const string Path = "ngword/ngword";

		private static List<string> _words;

		private static List<string> Words
		{
			get
			{
				if (_words == null)
				{
					_words = new List<string>();
					TextAsset asset = Resources.Load<TextAsset>(Path);
					if (asset != null)
					{
						foreach (string rawLine in asset.text.Split('\n'))
						{
							string line = rawLine.Trim();
							if (line.Length == 0 || line[0] == '#')
							{
								continue;
							}
							_words.Add(line);
						}
					}
				}
				return _words;
			}
		}

		//! 使えない言葉を含まなければ true.
		public static bool CheckNgWord(string text)
		{
			foreach (string word in Words)
			{
				if (text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0)
				{
					return false;
				}
			}
			return true;
		}

		//! 使えない言葉を抜いた文字.
		public static string DeleteNGWord(string text)
		{
			foreach (string word in Words)
			{
				int index;
				while ((index = text.IndexOf(word, StringComparison.OrdinalIgnoreCase)) >= 0)
				{
					text = text.Remove(index, word.Length);
				}
			}
			return text;
		}
	}
}
