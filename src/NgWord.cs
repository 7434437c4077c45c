using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// NGワード: the words a player may not write (profile, chat), one a line in
	/// Resources/ngword.txt (# starts a comment), compared without regard to case.
	/// </summary>
	public static class NgWord
	{
		private static List<string> s_words;

		private static List<string> GetWords()
		{
			if (s_words == null)
			{
				s_words = new List<string>();
				TextAsset asset = Resources.Load<TextAsset>("ngword");
				if (asset != null)
				{
					foreach (string line in asset.text.Split('\n'))
					{
						string word = line.Trim();
						if (word.Length > 0 && !word.StartsWith("#"))
						{
							s_words.Add(word.ToLowerInvariant());
						}
					}
				}
			}
			return s_words;
		}

		//! 使えるか: false when the text holds an NG word.
		public static bool CheckNgWord(string text)
		{
			string lower = text.ToLowerInvariant();
			foreach (string word in GetWords())
			{
				if (lower.Contains(word))
				{
					return false;
				}
			}
			return true;
		}

		//! NGワードを伏せ字にする (one * per letter).
		public static string DeleteNGWord(string text)
		{
			foreach (string word in GetWords())
			{
				int index;
				while ((index = text.ToLowerInvariant().IndexOf(word)) >= 0)
				{
					text = text.Substring(0, index) + new string('*', word.Length) + text.Substring(index + word.Length);
				}
			}
			return text;
		}
	}
}
