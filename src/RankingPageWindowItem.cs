/*
 * Draws one row of a ranking list: a background, the player name and ID, the rank, the rank change
 * or a NEW mark, the points, and a highlight frame for the local player. The constructor loads
 * three texture resources. CreateObjects builds every child element from them, with most of the
 * rank-related ones hidden. SetData then chooses which of those elements are shown and fills them
 * from a RankingPointData. CreateObjects must run before SetData or SetColor, since both use the
 * elements it creates.
 */
using UnityEngine;
using DataCache;

namespace Briletro
{
	/// <summary>
	/// ランキング画面のリストアイテム
	/// </summary>
	public class RankingPageWindowItem:LegacyUITableViewItemBase
	{
		// 横幅
		public const int Width = 448;
		// 高さ
		public const int Height = 80;
		
		//背景
		LegacyUIRawImage backgroundImage;
		
		// プレイヤー名
		CustomText playerName;
		/// <summary>
		/// Second text line, under the name, filled with "ID " followed by the player ID.
		/// </summary>
		CustomText playerId;
		// ポイント
		CustomText pointText;
		
		public RankingPointData Data;
		
		// 順位
		NumberRawImage rankImage;
		/// <summary>
		/// Image used instead of digits for ranks 1 to 3, cut from localizeTex.
		/// </summary>
		LegacyUIRawImage rankTopImage;
		/// <summary>
		/// Rank change text; SetData hides it for beginners and shows newImage there instead.
		/// </summary>
		CustomText differenceBeforeRankText;
		/// <summary>
		/// Fixed "(-)" mark shown instead of a number when the rank is above 9999.
		/// </summary>
		CustomText outOfRankingText;
		/// <summary>
		/// The three resources are kept as plain Objects: numberTex is cast to Texture2D for the
		/// digits, and the other two are passed to SetImage.
		/// </summary>
		Object commonTex;
		Object numberTex;
		Object localizeTex;
		
		public int Rank;
		/// <summary>
		/// Frame drawn over the row when the row's PlayerId matches the saved player's id.
		/// </summary>
		LegacyUIRawImage yourRankFrameImage;
		LegacyUIRawImage newImage;
		
		public RankingPageWindowItem(RectTransform parent) : base(parent)
		{
			rectTransform.SetAnchor (RectTransformAnchor.TopLeft);
			// Loaded once per item, so that CreateObjects can build every element from these
			// references.
			commonTex = UIResource.getResource(UIResource.NUM.LOGO_RES_START);
			numberTex = UIResource.getResource(UIResource.NUM.TITLE_ILLUST);
			localizeTex = UIResource.getResource(UIResource.NUM.LOGO_BISHAMON);
		}
		
		// UI構築
		public void CreateObjects()
		{
			//背景
			backgroundImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect);
			backgroundImage.SetParent(rectTransform);
			backgroundImage.SetAnchor(RectTransformAnchor.Center);
			backgroundImage.SetImage(commonTex);
			// The background is cut from a 56x56 pixel region of commonTex and stretched with
			// 24-pixel borders to the 448x80 row size.
			backgroundImage.SetUVPixel(512, 88, 56, 56);
			backgroundImage.SetNinePatchBorder(24, 24, 24, 24);
			backgroundImage.SetSize(Width, Height);
			
			// プレイヤー名
			playerName = GlobalData.CreateClipRectText();
			playerName.rectTransform.SetAnchor(RectTransformAnchor.Center);
			playerName.alignment = TextAnchor.MiddleLeft;
			playerName.transform.SetParent (rectTransform, false);
			playerName.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			playerName.SetFontSize(22);
			// The name is left-aligned at x -135, 12 up; the ID line uses the same x, 16 down, so
			// the two stack inside the 80-pixel-high row.
			playerName.rectTransform.anchoredPosition = new Vector2(-135, 12);
			
			playerId = GlobalData.CreateClipRectText();
			playerId.rectTransform.SetAnchor(RectTransformAnchor.Center);
			playerId.alignment = TextAnchor.MiddleLeft;
			playerId.transform.SetParent (rectTransform, false);
			playerId.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			playerId.SetFontSize(22);
			playerId.rectTransform.anchoredPosition = new Vector2(-135, -16);
			
			outOfRankingText = GlobalData.CreateClipRectText();
			outOfRankingText.rectTransform.SetAnchor(RectTransformAnchor.Center);
			outOfRankingText.alignment = TextAnchor.MiddleCenter;
			outOfRankingText.transform.SetParent (rectTransform, false);
			outOfRankingText.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			outOfRankingText.SetFontSize(22);
			outOfRankingText.text = "(-)";
			// Placed at nearly the same spot as rankTopImage (-179, 11), since only one of the
			// rank displays is active at a time.
			outOfRankingText.rectTransform.anchoredPosition = new Vector2(-179, 10);
			outOfRankingText.gameObject.SetActive(false);
			
			//順位
			rankImage = GlobalData.CreateNumberClipRectRawImage();
			rankImage.rectTransform.SetParent(rectTransform, false);
			rankImage.rectTransform.SetAnchor(RectTransformAnchor.Center);
			rankImage.texture = numberTex as Texture2D;
			rankImage.SetBaseUV(new Vector2(0, 464));
			rankImage.SetBaseSize(new Vector2(24, 32));
			rankImage.SetAnchor(NumberRawImageAnchor.Center);
			rankImage.gameObject.SetActive(false);

			//上位順位イメージ
			rankTopImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect);
			rankTopImage.SetParent(rectTransform);
			rankTopImage.SetAnchor(RectTransformAnchor.Center);
			rankTopImage.SetImage(localizeTex);
			rankTopImage.SetSize(48, 32);
			rankTopImage.GetRectTransform().anchoredPosition = new Vector2(-179, 11);
			rankTopImage.SetActive(false);
			
			//順位変動
			differenceBeforeRankText = GlobalData.CreateClipRectText();
			differenceBeforeRankText.rectTransform.SetAnchor(RectTransformAnchor.Center);
			differenceBeforeRankText.alignment = TextAnchor.MiddleCenter;
			differenceBeforeRankText.transform.SetParent (rectTransform, false);
			differenceBeforeRankText.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			differenceBeforeRankText.SetFontSize(22);

			//NEW
			newImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect);
			newImage.SetParent(rectTransform);
			newImage.SetAnchor(RectTransformAnchor.Center);
			newImage.SetImage(localizeTex);
			// Fixed 56x24 region of localizeTex, drawn at the same size, at the left column below
			// the rank.
			newImage.SetUVPixel(336, 232, 56, 24);
			newImage.SetSize(56, 24);
			newImage.SetPosition(-176, -16);
			newImage.SetActive(false);

			//ハイスコア
			pointText = GlobalData.CreateClipRectText();
			pointText.rectTransform.SetAnchor(RectTransformAnchor.Center);
			pointText.alignment = TextAnchor.MiddleRight;
			pointText.transform.SetParent (rectTransform, false);
			pointText.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			pointText.SetFontSize(22);
			// Right-aligned at x 200, so the points line up at the right side of the row.
			pointText.rectTransform.anchoredPosition = new Vector2(200, 0);

			//自分の順位背景
			yourRankFrameImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect);
			yourRankFrameImage.SetParent(rectTransform);
			yourRankFrameImage.SetAnchor(RectTransformAnchor.Center);
			yourRankFrameImage.SetImage(commonTex);
			yourRankFrameImage.SetUVPixel(736, 88, 56, 56);
			yourRankFrameImage.SetNinePatchBorder(24, 24, 24, 24);
			yourRankFrameImage.SetSize(Width, Height);
			yourRankFrameImage.SetActive(false);
			
		}
		/// <summary>
		/// ランキングデータをセットする
		/// </summary>
		/// <param name="data">セットするデータ</param>
		public void SetData(RankingPointData data)
		{
			// PlayerName and PlayerId are written for every row, whatever the rank.
			playerName.text = data.PlayerName;
			playerId.text = string.Format ("ID {0}", data.PlayerId);
			
			// The rank picks one of three displays: above 9999 shows "(-)", 4 to 9999 shows
			// digits, and anything else (3 or less, including 0 and negatives) uses the top-rank
			// image. Examples: 12000 gives "(-)", 57 gives digits, 2 gives the image.
			if(data.Rank > 9999)
			{
				outOfRankingText.gameObject.SetActive(true);
				rankImage.gameObject.SetActive (false);
				rankTopImage.SetActive (false);

			}
			else if(data.Rank > 3)
			{
				outOfRankingText.gameObject.SetActive(false);		
				rankImage.gameObject.SetActive (true);
				rankTopImage.SetActive (false);

				// Example for rank 1234: there are 4 digits, the width is 17*4 = 68, and x = -180
				// - 3*3 = -189. Each extra digit shifts the number 3 pixels left.
				rankImage.SetDigit (getDigitRankNumber (data.Rank));
				rankImage.rectTransform.sizeDelta = new Vector2(17 * getDigitRankNumber (data.Rank), 32);
				rankImage.rectTransform.anchoredPosition = new Vector2( -180 - (getDigitRankNumber(data.Rank) - 1) * 3, 9 );

				rankImage.SetValue(data.Rank);

			}else{
				rankTopImage.SetActive (true);
				outOfRankingText.gameObject.SetActive(false);
				rankImage.gameObject.SetActive (false);

				// The source regions are 48x32 cells side by side from u 800: rank 1 gives u 800,
				// rank 2 gives 848, rank 3 gives 896.
				rankTopImage.SetUVPixel(800 + 48 * (data.Rank - 1), 800, 48, 32);
				if (data.Rank < 0 )
				{
					// A negative rank hides the top-rank image again right after it was activated,
					// so no rank display is shown.
					rankTopImage.GetRectTransform().gameObject.SetActive(false);
				}
			}

			// Example: DifferenceRank 0 gives black "(=)", and 5 gives "(+5)" in the blue tint. A
			// negative difference gives "(-)" when the rank is negative; otherwise it is printed
			// in red.
			if (data.DifferenceRank == 0)
			{
				differenceBeforeRankText.text = "(=)";
				differenceBeforeRankText.color =  UIGlobal.NORMAL_TEXT_COLOR_BLACK;  
			}else if (data.DifferenceRank > 0){
				differenceBeforeRankText.text = string.Format("(+{0})", data.DifferenceRank);
				differenceBeforeRankText.color = new Color32(164, 197 , 241, 255);
			}else if(data.Rank < 0)
			{
				// This case sets only the text, so the color stays whatever it was before.
				differenceBeforeRankText.text = "(-)";
			}else{
				// Negative values format with their own minus sign, so -3 becomes "(-3)".
				differenceBeforeRankText.text = string.Format("({0})", data.DifferenceRank);
				differenceBeforeRankText.color = new Color32(241, 164 , 164, 255);
			}
			
			// Beginners show NEW in place of the rank change, so the two elements are never active
			// together.
			if (data.IsBeginner) {
				differenceBeforeRankText.gameObject.SetActive(false);
				newImage.SetActive (true);
			} else {
				differenceBeforeRankText.gameObject.SetActive (true);
				newImage.SetActive (false);
				// With a positive rank the change text goes below the rank at y -16; otherwise it
				// is centered vertically at y 0.
				differenceBeforeRankText.rectTransform.anchoredPosition = data.Rank > 0 ?  new Vector2(-179, -16) : new Vector2(-179, 0);
			}

			//初回起動or最初のアップロード時
			pointText.text = (data.Point > 0) ? string.Format("{0}", data.Point) : "--------";
			
			//自分の順位ならばハイライト
			int id = (int) GlobalData.saveData.GetPlayer().id;
			// int.Parse needs PlayerId to be a decimal integer string so it can be compared with
			// the saved player's id.
			if(id == int.Parse(data.PlayerId)) {
				yourRankFrameImage.SetActive (true);
			}else{
				yourRankFrameImage.SetActive (false);
			}
		}
		
		/// <summary>
		/// 色をセット
		/// </summary>
		/// <param name="color">セットする色</param>
		public void SetColor(Color color)
		{
			// Tints only the background; the texts and other images keep their colors.
			backgroundImage.SetColor(color);
		}
		
		public override void SetPosition(float x, float y)
		{
			base.SetPosition(x, y);
		}

		/// <summary>
		/// 桁数を取得する
		/// </summary>
		/// <returns>桁数</returns>
		private int getDigitRankNumber(int rank)
		{
			// Counts the decimal digits from the base-10 logarithm, with 0 handled apart because
			// Log10(0) is not finite. Example: 1234 gives Log10 3.09, truncated to 3, plus 1 = 4.
			return (rank == 0) ? 1 : (int)Mathf.Log10(rank) + 1;
		}

	}
}
