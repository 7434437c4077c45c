/*
 * Builds a top-anchored nine-patch bar that shows a skill's current level against its maximum,
 * plus a right-aligned "+1" marker while the skill can still rise. The constructor creates the bar
 * and its three text children once. SetData fills them from a skill list entry and the master
 * level-up table, SetPosition moves the bar, and Destroy releases it.
 */
namespace Briletro {
	public class UISkillLevelDiff {
		private const float Width	= 366;
		private const float Height	= 33;
		
		private LegacyUIRawImage _baseImage;

		private CustomText _lvTitleText;
		private CustomText _lvText;
		private CustomText _lvDiffText;

		/// <summary>
		/// All three texts are parented with worldPositionStays false, so their anchored offsets
		/// are relative to the bar. The title and level texts sit 12 and 50 in from the left edge,
		/// and the diff text sits 10 in from the right edge.
		/// </summary>
		public UISkillLevelDiff( UnityEngine.RectTransform parent,LegacyUICreator uiCreator ) {
			UnityEngine.Object res = UIResource.getResource( UIResource.NUM.TITLE_ILLUST_ALPHA );

			_baseImage = LegacyUIUtil.CreateBaseImage( LegacyUIRawImage.ImageType.NinePatch , res,uiCreator );
			_baseImage.SetAnchor( RectTransformAnchor.Top );
			_baseImage.SetParent( parent );
			_baseImage.SetSize( Width , Height );
			
			_lvTitleText = LegacyUIUtil.CreateImproveText ( uiCreator );
			_lvTitleText.transform.SetParent (_baseImage.GetRectTransform(), false);
			_lvTitleText.rectTransform.SetAnchor( RectTransformAnchor.Left );
			_lvTitleText.SetFontSize ( 20 );
			_lvTitleText.rectTransform.anchoredPosition = new UnityEngine.Vector2 ( 12, -2 );
			_lvTitleText.text = "Lv.";

			_lvText = LegacyUIUtil.CreateImproveText ( uiCreator );
			_lvText.transform.SetParent (_baseImage.GetRectTransform(), false);
			_lvText.rectTransform.SetAnchor( RectTransformAnchor.Left );
			_lvText.SetFontSize ( 20 );
			_lvText.rectTransform.anchoredPosition = new UnityEngine.Vector2 ( 50, -2 );

			_lvDiffText = LegacyUIUtil.CreateImproveText ( uiCreator );
			_lvDiffText.alignment = UnityEngine.TextAnchor.MiddleRight;
			_lvDiffText.transform.SetParent (_baseImage.GetRectTransform(), false);
			_lvDiffText.rectTransform.SetAnchor( RectTransformAnchor.Right );
			_lvDiffText.SetFontSize ( 20 );
			_lvDiffText.rectTransform.anchoredPosition = new UnityEngine.Vector2 ( -10, -2 );
		}
		/// <summary>
		/// The reference is cleared after destroying, so a repeated call is skipped by the null
		/// check.
		/// </summary>
		public void Destroy( ) {
			if ( _baseImage != null ) {
				_baseImage.Destroy( );
				_baseImage = null;
			}
		}
		public void SetPosition( float x , float y ) {
			_baseImage.SetPosition( x , y );
		}
		/// <summary>
		/// The level text reads current/max, for example 3/10. The marker is hidden only when the
		/// level exactly equals the maximum.
		/// </summary>
		public void SetData( UISkillListData data , MasterDatas masterDatas ) {
			int maxLv = data.masterData.GetLevelMax( masterDatas.masterSkillLevelUpData);
			_lvText.text = data.uniqueData.level + "/" + maxLv;
			if ( data.uniqueData.level == maxLv ) {
				// 現在のレベルで終了
				_lvDiffText.SetActive( false );
			} else {
				_lvDiffText.SetActive( true );
				_lvDiffText.text = "+1";
			}
		}
	}
}
