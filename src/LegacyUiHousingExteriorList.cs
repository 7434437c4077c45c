/*
 * Builds one table-view row that shows an exterior item's name over a nine-patch background image.
 * A row is either built fresh by CreateObjects, which adds the background and then the name text
 * as children, or made by Duplicate, which adopts an existing GameObject and reads its first child
 * as the background and its second as the name. SetData tints the background white when the item
 * is unlocked and black when it is locked, then sets the name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

namespace Briletro
{
/// <summary>
/// 家具テーブルビューのアイテム
/// </summary>
public class LegacyUiHousingExteriorList : LegacyUITableViewItemBase
{
    #region 定数
	private const Int32 BASE_SIZE_X = 516;                      //! ベースサイズX
	private const Int32 BASE_SIZE_Y = 72;                      //! ベースサイズY
    private const Int32 NAME_SIZE_X = 380;                      //! 名称サイズX
    #endregion

    #region メンバ変数
    private LegacyUIRawImage _baseImage;                        //! ベース画像
    private CustomText _nameText;                               //! 名称テキスト
    #endregion

    #region 関数
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="parent">The parent.</param>
    public LegacyUiHousingExteriorList(RectTransform parent) : base(parent)
    {
        this.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
    }

    /// <summary>
    /// Used with Duplicate, which sets the parent, gameObject and rectTransform itself.
    /// </summary>
    public LegacyUiHousingExteriorList()
    {
        //do nothing
    }

    public void CreateObjects()
    {
        var backgroundImage = UIResource.getResource(UIResource.NUM.LOGO_RES_START);
        _baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect);
        _baseImage.SetParent(rectTransform);
        _baseImage.SetImage(backgroundImage);
        // The nine-patch border keeps the edges of this image region from stretching when the row
        // is sized to 516 by 72.
        _baseImage.SetUVPixel(517, 93, 46, 46);
        _baseImage.SetNinePatchBorder(24, 0, 24, 0);
        _baseImage.SetSize(BASE_SIZE_X, BASE_SIZE_Y);
        _baseImage.SetPosition(0, 0);

        _nameText = GlobalData.CreateClipRectText();
        _nameText.alignment = TextAnchor.MiddleLeft;
        _nameText.transform.SetParent(rectTransform, false);
        _nameText.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
        _nameText.SetFontSize(22);
        _nameText.rectTransform.anchoredPosition = Vector2.zero;
        // The 380 width keeps the name inside the 516-wide background.
        _nameText.rectTransform.sizeDelta = new Vector2(NAME_SIZE_X, 22);
    }

    /// <summary>
    /// 複製する
    /// </summary>
    /// <param name="parent">The parent.</param>
    /// <param name="res">The resource.</param>
    public void Duplicate(RectTransform parent, GameObject res)
    {
        _parent = parent;
        gameObject = res;
        rectTransform = res.GetComponent<RectTransform>();
        rectTransform.SetParent(parent, false);

        var index = 0;
        var transform = res.transform;
        // The child indices depend on CreateObjects adding the background before the name text;
        // changing that order breaks copies made here.
        _baseImage = new LegacyUIRawImage(transform.GetChild(index++).GetComponent<RawImage>());
        _nameText = transform.GetChild(index++).GetComponent<CustomText>();
    }

    public void SetData(UiHousingExteriorData data)
    {
        if (data.IsUnlock)
        {
            _baseImage.SetColor(Color.white);
        }
        else
        {
            _baseImage.SetColor(Color.black);
        }

        _nameText.text = data.viewName;
    }
    #endregion
}
}
