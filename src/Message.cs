using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 画面の文言の表一つ. 文言は番号で引く. 表はゲームと一緒に配る文字のファイル Resources/message/名前.txt
	/// (一行に「番号 タブ 文言」, 文言の中の \n は改行)から読む.
	/// </summary>
	public class Message
	{
		//! fieldMessageの決まった番号.
		public enum Index
		{
			TARGET = 9001,
		}

		public const string Folder = "message/";

		private Dictionary<int, string> messages = new Dictionary<int, string>();

		public Message(string name)
		{
			TextAsset asset = Resources.Load<TextAsset>(Folder + name);
			if (asset != null) {
				Load(asset.text);
			}
		}

		//! 表の文字を読む. 番号の無い行と#で始まる行は飛ばす.
		public void Load(string text)
		{
			foreach (string rawLine in text.Split('\n')) {
				string line = rawLine.TrimEnd('\r');
				if (line.Length == 0 || line[0] == '#') {
					continue;
				}
				int tab = line.IndexOf('\t');
				int id;
				if (tab <= 0 || int.TryParse(line.Substring(0, tab), out id) == false) {
					continue;
				}
				messages[id] = line.Substring(tab + 1).Replace("\\n", "\n");
			}
		}

		//! 番号の文言. 無い番号は空の文字.
		public string GetMessage(int id)
		{
			string message;
			return messages.TryGetValue(id, out message) ? message : string.Empty;
		}

		// screens: the tables' named numbers (VRMenuMessageResource.strIndex ...) are their message ids.
		public string GetMessage(System.Enum id)
		{
			return GetMessage(System.Convert.ToInt32(id));
		}
	}
}
