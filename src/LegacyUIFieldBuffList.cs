/*
 * Shows the active field buffs as a scrolling list that slides in from the left and back out.
 * UpdateItemList flattens the buff data into one entry per ability effect. CreateList then hands
 * the first entries to a small pool of reusable row objects, and the table view calls back into
 * this list as it scrolls. Update, called each frame, toggles the up and down arrows from the
 * scroll position and refreshes the visible rows, while UpdateAnimation drives the slide.
 * SetPosition should come before any animation, because both animations start from and return to
 * the position it stores.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;

namespace Briletro
{
	public class LegacyUIFieldBuffList : LegacyUITableViewListener
	{
		public const int Width = 160;
		public const int Height = 98;
		public const int ScrollAreaWidth = 160;
		public const int ScrollAreaHeight = 98;

		private GameObject _gameObject;
		private RectTransform _rectTransform;
		private LegacyUITableView _scrollArea;
		private FieldMessageResource _message;

		private enum AnimationType {None, Open, Close};
		private AnimationType _animType ;
		private Vector2 _animOffset;
		private Vector2 _rootPosition;
		private float _currentAnimTime;
		private float _animDuration;

		private List<UIFieldBuffData> _itemList = new List<UIFieldBuffData>();
		private List<LegacyUIFieldBuff> _buttonList = new List<LegacyUIFieldBuff>();
		private LegacyUIRawImage[] _scrollArrow = new LegacyUIRawImage[2];
		/// <summary>
		/// Size of the row pool; the constructor sets it to 5, and the wrap-around index in
		/// CreateList depends on it.
		/// </summary>
		private int showMenuNum = 10;

		public LegacyUIFieldBuffList (UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator)
		{
			_message = message;

			_gameObject = new GameObject ("FieldBuffList");
			_rectTransform = _gameObject.AddComponent<RectTransform> ();
			_gameObject.transform.SetParent (uiCanvas.canvasTransform, false);

			//--スクロールエリア生成--
			GameObject scrollArea = uiCreator.CreateTableView ();
			scrollArea.transform.SetParent (_gameObject.transform, false);
			_scrollArea = scrollArea.GetComponent<LegacyUITableView> ();
			// Each row is 28 high, so the 98-high view shows three and a half rows at a time.
			_scrollArea.SetItemSize (ScrollAreaWidth, 28);
			_scrollArea.SetSize (ScrollAreaWidth, ScrollAreaHeight);
			_scrollArea.SetTableViewListener (this);
			CreateMenuItems (5, uiCreator);
			//------

			//--スクロール矢印生成--
			_scrollArrow = uiCreator.CreateScrollArrows (_gameObject.transform, true);
			//------

			SetSize (Width, Height);
			LocateObjects ();
		}

		private void CreateMenuItems(int num, LegacyUICreator uiCreator)
		{
			showMenuNum = num;

			_scrollArea.ClearItems ();
			_buttonList.Clear ();

			RectTransform content = _scrollArea.GetContentRectTransform ();
			for (int i = 0; i < showMenuNum; i++) {

				LegacyUIFieldBuff button;
				// Only the first row is built from scratch; every later row is cloned from its
				// game object, so row 0 must exist before the others.
				if ( i < 1 ) {
					button = new LegacyUIFieldBuff (content, _message);
					button.CreateObjects (uiCreator);
				} else {
					GameObject obj = (GameObject) UnityEngine.Object.Instantiate (_buttonList[0].gameObject);
					button = new LegacyUIFieldBuff (_message);
					button.Duplicate (content, obj);
				}

				_scrollArea.AddItem (button);
				_buttonList.Add (button);
			}
		}

		public void Destroy()
		{
			_scrollArea.ClearItems ();
			UnityEngine.Object.DestroyImmediate (_gameObject);
		}

		public void Update()
		{
			// Arrows appear only when the content is taller than the view; arrow 0 hides once the
			// scroll y reaches 1, and arrow 1 once it reaches 0.
			if (_scrollArea.GetContentSize().y > _scrollArea.GetSize().y) {
				if (_scrollArea.GetScrollPosition().y >= 1f) {
					_scrollArrow [0].SetActive (false);
				} else {
					_scrollArrow [0].SetActive (true);
				}
				if (_scrollArea.GetScrollPosition().y <= 0f) {
					_scrollArrow [1].SetActive (false);
				} else {
					_scrollArrow [1].SetActive (true);
				}
			} else {
				_scrollArrow [0].SetActive (false);
				_scrollArrow [1].SetActive (false);
			}

			// Refreshes each row's buff every frame, but only for rows whose own object is
			// switched on.
			for (int i = 0; i < _buttonList.Count; i++) {
				if (_buttonList [i].gameObject.activeSelf) { 
					_buttonList [i].UpdateBuff();
				}
			}
		}

		public void SetSize(int width, int height)
		{
			_rectTransform.sizeDelta = new Vector2 (width, height);
		}

		public Vector2 GetSize()
		{
			return _rectTransform.sizeDelta;
		}

		public void SetPosition(float x, float y)
		{
			_rootPosition = new Vector2 (x, y);
			_rectTransform.anchoredPosition = new Vector2 (x, y);

			LocateObjects ();
		}

		private void LocateObjects()
		{
			// Places arrow 0 just above the view and arrow 1 just below it; with the 98-high view
			// and an arrow 20 high, y is 49 + 10 = 59 and -59.
			_scrollArrow [0].SetPosition (0f, _scrollArea.GetSize ().y / 2f + _scrollArrow [0].GetSize ().y / 2f);
			_scrollArrow [1].SetPosition (0f, -(_scrollArea.GetSize ().y / 2f + _scrollArrow [1].GetSize ().y / 2f));
		}

		public Vector2 GetPosition()
		{
			return _scrollArea.GetPosition ();
		}


		public void CreateList()
		{
			_scrollArea.Init (1, _itemList.Count);

			//メニュー項目数
			for (int i = 0; i < showMenuNum; i++) {

				int itemNum = i;

				//最大項目を超えていればスキップ
				if (i >= _itemList.Count) {
					// With fewer entries than pool rows, the remaining rows keep whatever data
					// they last had.
					break;
				}

				//スクロールエリアの先頭のインデックス番号に対応したボタンを選択する
				int startIndex = (_scrollArea.GetStartIndex () + itemNum) % showMenuNum;

				UpdateItem (startIndex, itemNum);
			}

			//スクロールエリアの表示領域内に収まっていれば、矢印を消す
			if (_scrollArea.GetSize().y >= _scrollArea.GetContentSize().y) {
				_scrollArrow[0].SetActive (false);
				_scrollArrow[1].SetActive (false);
			}
		}

		public void SetPrevScrollPosition()
		{
			_scrollArea.SetPrevScrollPosition ();
		}

		/// <summary>
		/// The arrows are switched along with the root, but the next Update call resets them from
		/// the scroll position.
		/// </summary>
		public void SetActive(bool b)
		{
			_gameObject.SetActive (b);
			for(int i = 0; i < _scrollArrow.Length; ++i ) {
				_scrollArrow[i].SetActive(b);
			}
		}

		public bool IsActive()
		{
			return _gameObject.activeSelf;
		}

		public void SetEnabled(bool b)
		{
			_scrollArea.SetEnableControl (b);
		}

		public int GetItemCount()
		{
			return _itemList.Count;
		}

		/// <summary>
		/// startIndex picks the pool row and allIndex picks the entry; the row's tag is copied from
		/// the entry's own allIndex field, not from the argument.
		/// </summary>
		public void UpdateItem(int startIndex, int allIndex)
		{
			LegacyUIFieldBuff button = _buttonList [startIndex];
			UIFieldBuffData item = _itemList [allIndex];

			button.tag = item.allIndex;
			button.SetBuff (item);
		}

		//--Tableview用コールバック関数----
		public void OnPointerDown(PointerEventData e, int viewIndex)
		{
		}

		public void OnPointerUp(PointerEventData e, int viewIndex)
		{
		}

		/// <summary>
		/// Rebuilds the list from scratch: a buff whose id maps to three ability effects yields
		/// three entries sharing that buff, and a buff with no master data yields none.
		/// </summary>
		public void UpdateItemList(ActiveFieldBuff fieldBuff) {
			_itemList.Clear ();
			for (int i=0; i<fieldBuff.buffList.Count; ++i) {
				ActiveFieldBuffData data = fieldBuff.buffList [i];
				List<AbilityEffectData> list = GlobalData.masterDatas.masterAbilityEffectData.GetById (data.fieldBuffId);
				if (list != null) {
					for (int j = 0; j < list.Count; ++j) {
						UIFieldBuffData tmp = new UIFieldBuffData ();
						tmp.buff = data;
						tmp.abilityEffect = list [j];
						_itemList.Add (tmp);
					}
				}
			}
			//スクロールリストを作成
			CreateList();

			//スクロール位置をクリア
			SetPrevScrollPosition();
		}

		/// <summary>
		/// Moves the panel one panel width left of its stored position, e.g. 160 left at the
		/// default size, then shows it with input off until the slide ends.
		/// </summary>
		public void StartOpenAnimation() {
			_animType = AnimationType.Open;
			_currentAnimTime = 0f;
			_animDuration = 0.2f;
			_animOffset = new Vector2 (-GetSize().x, 0f);

			_rectTransform.anchoredPosition = _rootPosition + _animOffset;
			SetEnabled ( false );
			SetActive( true );
		}

		public void StartCloseAnimation() {
			_animType = AnimationType.Close;
			_currentAnimTime = 0f;
			_animDuration = 0.15f;
			_animOffset = new Vector2 (-GetSize().x, 0f);

			// Closing always starts from the stored position, even if an open slide was still
			// running.
			_rectTransform.anchoredPosition = _rootPosition;
			SetEnabled ( false );
		}

		public bool IsAnimation() {
			return (_animType != AnimationType.None);
		}

		public void UpdateAnimation()
		{
			if (_animType == AnimationType.None) {
				return;
			}

			_currentAnimTime += Time.deltaTime;
			// The rate can pass 1 on the last frame, and the end check below then snaps the panel
			// into place; e.g. an open with 0.15 s elapsed of its 0.2 s gives a rate of 0.75.
			float rate = (_currentAnimTime / _animDuration);
			switch (_animType) {
			case AnimationType.Open:
				_rectTransform.anchoredPosition = MathHelper.Lerp ((_rootPosition + _animOffset), _rootPosition, EaseHelper.QuadEaseOut (rate));
				break;

			case AnimationType.Close:
				_rectTransform.anchoredPosition = MathHelper.Lerp (_rootPosition, (_rootPosition + _animOffset), EaseHelper.QuadEaseOut (rate));
				break;
			}

			//--アニメーション終了判定--
			if (_currentAnimTime >= _animDuration) {
				if (_animType == AnimationType.Open) {
					SetEnabled (true);
				} else {
					SetActive (false);
				}
				_rectTransform.anchoredPosition = _rootPosition;
				_animType = AnimationType.None;
			}
		}
	}
}
