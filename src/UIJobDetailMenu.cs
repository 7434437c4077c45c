/*
 * Shows job details in an expandable window. UIJobDetailMenu owns the window and a scrolling panel
 * parented to it. Through the ExpandWindow callback it shows, hides and resizes the panel whenever
 * the window's open state changes. The panel holds two fixed blocks: a level and EXP row, and a
 * job description with an image that loads asynchronously and is applied from Update. SetData
 * fills both blocks, then unlocks and re-lays out the window; Update must run each frame so the
 * window works and a pending image can be shown.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	public class UIJobDetailMenu
	{
		private MasterDatas				_masterDatas;
		
		private UIExpandWindow			_window;
		private UIJobDetailMenuScroll	_jobDetail;
		
		public UIJobDetailMenu(RectTransform parent, MasterDatas masterDatas, LegacyUICreator uiCreator)
		{
			_masterDatas	= masterDatas;
			
			_window			= new UIExpandWindow(parent, uiCreator);
			_window.SetAnchor(RectTransformAnchor.Center);
			// The window calls ExpandWindow on each state change, and SetData calls it directly,
			// so the panel's visibility and size follow the window status.
			_window.expandWindowCallBack = ExpandWindow;
			_window.SetOptionButtonVisible(false);
			
			// The panel starts hidden and becomes visible only when ExpandWindow sees a window
			// that is not closed.
			_jobDetail		= new UIJobDetailMenuScroll(_window.GetRectTransform(), uiCreator);
			_jobDetail.SetActive(false);
		}
		
		public void Destroy()
		{
			if(_jobDetail != null)
			{
				_jobDetail.Destroy();
				_jobDetail = null;
			}
			if(_window != null)
			{
				_window.Destroy();
				_window = null;
			}
		}
		
		public void Update()
		{
			_window.Update();
			_jobDetail.Update();
		}

		public void SetSize(float width, float height)
		{
		}
		
		public Vector2 GetSize()
		{
			return _window.GetSize();
		}
		
		public void SetPosition(float x, float y)
		{
			_window.SetPosition(x, y);
		}
		
		public void SetActive(bool b)
		{
			_window.SetActive(b);
		}
		
		/// <summary>
		/// Lifts the expand lock set by StartOpenAnimation and recomputes the layout at once,
		/// instead of waiting for the next window callback.
		/// </summary>
		public void SetData(UISkillJobMenuItemData data)
		{
			_jobDetail.SetData(data, _masterDatas.masterJobStatusData);			
			_window.SetExpandLock(false);
			ExpandWindow();
		}
		
		public void SetTitleText(string title)
		{
			_window.SetTitleText(title);
		}
		
		public void SetMaxHeight(float height)
		{
			// The window takes an integer height, so the fraction is truncated; for example, 412.7
			// becomes 412.
			_window.SetMaxHeight((int)height);
		}
		
		/// <summary>
		/// 開閉のコールバック
		/// ウィンドウの状態が変更されると呼ばれる
		/// </summary>
		public void ExpandWindow()
		{
			if(_window.GetStatus() == UIExpandWindow.WindowStatus.Close)
			{
				if(_jobDetail.IsActive())
				{
					_jobDetail.SetActive(false);
				}
			}
			else
			{
				if(_jobDetail.IsActive() == false)
				{
					_jobDetail.SetActive(true);
				}
				_jobDetail.SetSize(0.0f, _window.GetAreaHeight());
				// The panel is anchored at the top and sized to the window area height, so it is
				// moved down by half its height plus 54. For an area height of 400, y = -200 - 54
				// = -254.
				_jobDetail.SetPosition(0.0f, -_jobDetail.GetSize().y * 0.5f - 54.0f);
			}
		}

		/// <summary>
		/// 開封アニメーションを開始します
		/// </summary>
		public void StartOpenAnimation()
		{
			// Puts the window in the closed state with an empty title and locks expansion, so the
			// panel stays hidden until SetData unlocks and expands it.
			_window.SetTitleText(string.Empty);
			_window.SetClose();
			_window.SetExpandLock(true);

			SetActive(true);
		}

		/// <summary>
		/// 閉封アニメーションを開始します
		/// </summary>
		public void StartCloseAnimation()
		{
			SetActive(false);
		}
	}
	
	/// <summary>
	/// A scrollable detail panel: a table view with a fixed 500 by 680 content area that holds the
	/// status row and the description block, plus a vertical scrollbar that appears only when the
	/// content is taller than the visible area. The table view listener methods are empty; only the
	/// scroll change callback does any work.
	/// </summary>
	public class UIJobDetailMenuScroll : LegacyUITableViewListener, UITableViewScrollChangedListener
	{
		private const float ScrollAreaWidth = 500.0f;
		private const float ContentHeight = 680.0f;

		private LegacyUITableView		_scrollArea;
		protected LegacyUIScrollbar		_scrollbar;

		private JobStatusItem			_status;
		private JobExplanationItem		_explanation;

		/// <summary>
		/// Passed to JobExplanationItem, which loads the job image through it; Destroy calls
		/// deleteAll on it.
		/// </summary>
		private UIResourceManager		_uiResourceManager = new UIResourceManager(5);

		public UIJobDetailMenuScroll(RectTransform parent, LegacyUICreator uiCreator)
		{
			// テーブルビュー作成
			GameObject tableObj = uiCreator.CreateTableView();
			tableObj.transform.SetParent(parent, false);
			_scrollArea = tableObj.GetComponent<LegacyUITableView>();

			// 余白にくっつけるためにAnchor対応
			_scrollArea.SetAnchor(RectTransformAnchor.Top);

			_scrollArea.SetTableViewListener(this);
			_scrollArea.SetScrollChangedListener(this);
			// The height of 100 is replaced when SetSize runs with the window area height; the
			// width always stays at ScrollAreaWidth.
			_scrollArea.SetSize(ScrollAreaWidth, 100);
			// コンテンツサイズをセット
			_scrollArea.SetContentSize(ScrollAreaWidth, ContentHeight);

			// The scrollbar is parented to the same parent as the table view, not inside it, and
			// starts hidden.
			_scrollbar = new LegacyUIScrollbar(parent, LegacyUIScrollbar.ScrollDirection.Vertical, uiCreator);
			_scrollbar.SetImproveImage();
			_scrollbar.SetActive(false);

			Object itemTex = UIResource.getResource(UIResource.NUM.TITLE_ILLUST_ALPHA);
			
			_status			= new JobStatusItem(_scrollArea.GetContentRectTransform(), itemTex, uiCreator);
			_status.SetPosition(0.0f, -36.0f);

			_explanation	= new JobExplanationItem(_scrollArea.GetContentRectTransform(), itemTex, _uiResourceManager, uiCreator);
			_explanation.SetPosition(0.0f, -368.0f);
		}
		
		public void Destroy()
		{
			if(_status != null)
			{
				_status = null;
			}
			if(_explanation != null)
			{
				_explanation = null;
			}
			if(_scrollbar != null)
			{
				_scrollbar.Destroy();
				_scrollbar = null;
			}
			if(_scrollArea != null)
			{
				_scrollArea.ClearItems();
				_scrollArea = null;
			}
			_uiResourceManager.deleteAll();
		}
		
		public void Update()
		{
			_explanation.Update();
		}

		public void SetSize(float width, float height)
		{
			_scrollArea.SetSize(ScrollAreaWidth, height);

			// The bar is shown only when the fixed 680 content exceeds the new visible height. For
			// example, with height 500 the content overflows, so a bar 10 wide and 496 tall is
			// placed at x = 250 + 5 + 3 = 258 and synced to the current scroll offset.
			if(_scrollArea.GetContentSize().y > _scrollArea.GetSize().y)
			{
				_scrollbar.SetSize(10.0f, height - 4.0f);
				_scrollbar.SetScrollAreaSize(_scrollArea.GetSize().y, ContentHeight);
				_scrollbar.SetScrollPosition(_scrollArea.GetContentRectTransform().anchoredPosition.y);
				_scrollbar.SetPosition(_scrollArea.GetSize().x * 0.5f + 5.0f + 3.0f, -15);
				_scrollbar.SetActive(true);
			}
			else
			{
				_scrollbar.SetActive(false);
			}
		}
		
		public Vector2 GetSize()
		{
			return _scrollArea.GetSize();
		}
		
		public void SetPosition(float x, float y)
		{
			_scrollArea.SetPosition(x, y);
		}
		
		public void SetActive(bool b)
		{
			_scrollArea.gameObject.SetActive(b);
			// Showing the panel also shows the scrollbar, whether or not the content overflows.
			// ExpandWindow calls SetSize after this, which hides the bar again when the content
			// fits.
			_scrollbar.SetActive(b);
		}
		
		public bool IsActive()
		{
			// activeSelf reads only this object's own flag, not whether a parent is hidden.
			return _scrollArea.gameObject.activeSelf;
		}

		/// <summary>
		/// Level is shown as level/max, with the max looked up from the job's master data and the
		/// status master table. The level and EXP values come from the item data as given.
		/// </summary>
		public void SetData(UISkillJobMenuItemData data, MasterJobStatusData masterJobStatusData)
		{
			// UISkillJobMenuItemList側で必要な情報は取得済みなので
			// ここで再取得はしないようにする
			_status.SetLevel(data.level, data.masterData.GetLevelMax(masterJobStatusData));
			_status.SetExp(data.exp);
			_explanation.SetJobData(data.masterData);
		}


		////////////////////////////////////////////////////////////////
		///				UITableViewListener
		////////////////////////////////////////////////////////////////		

		public void UpdateItem(int startIndex, int allIndex)
		{
		}

		public void OnPointerDown(PointerEventData e, int viewIndex)
		{
		}
		
		public void OnPointerUp(PointerEventData e, int viewIndex)
		{
		}

		////////////////////////////////////////////////////////////////
		///				UITableViewScrollChangedListener
		////////////////////////////////////////////////////////////////		

		public void OnScrollChanged(Vector2 pos)
		{
			// Syncs the bar only while the content overflows, using the same condition as SetSize.
			if(_scrollArea.GetContentSize().y > _scrollArea.GetSize().y)
			{
				_scrollbar.SetScrollPosition(_scrollArea.GetContentRectTransform().anchoredPosition.y);
			}
		}

		/// <summary>
		/// ジョブステータス
		/// </summary>
		private class JobStatusItem
		{
			/// <summary>
			/// A fixed 500 by 34 row with a left-anchored level box and a right-anchored EXP box.
			/// Each box is a base image with a title label and a right-aligned value text.
			/// </summary>
			public const float Width = 500.0f;
			public const float Height = 34.0f;
			
			private GameObject _gameObject;
			private RectTransform _rectTransform;
			
			private CustomText _lvTitle;
			private CustomText _lv;
			private LegacyUIRawImage _lvBaseImage;
			
			private CustomText _expTitle;
			private CustomText _exp;
			private LegacyUIRawImage _expBaseImage;
			
			public JobStatusItem(RectTransform parent, Object commonTex, LegacyUICreator uiCreator)
			{
				// 基点
				_gameObject = new GameObject();
				_rectTransform = _gameObject.AddComponent<RectTransform>();
				_rectTransform.SetParent(parent, false);
				_rectTransform.sizeDelta = new Vector2(Width, Height);
				_rectTransform.SetAnchor(RectTransformAnchor.Top);
				
				_lvBaseImage = LegacyUIUtil.CreateBaseImage(LegacyUIRawImage.ImageType.NinePatchClipRect, commonTex, uiCreator);
				_lvBaseImage.SetParent(_rectTransform);
				_lvBaseImage.SetAnchor(RectTransformAnchor.Left);
				_lvBaseImage.SetSize(126, Height);
				_lvBaseImage.SetPosition(68.0f, 0.0f);

				_expBaseImage = LegacyUIUtil.CreateBaseImage(LegacyUIRawImage.ImageType.NinePatchClipRect, commonTex, uiCreator);
				_expBaseImage.SetParent(_rectTransform);
				_expBaseImage.SetAnchor(RectTransformAnchor.Right);
				_expBaseImage.SetSize(190, Height);
				_expBaseImage.SetPosition(-100.0f, 0.0f);

				// 現在Lv
				_lvTitle = LegacyUIUtil.CreateImproveText(uiCreator, true);
				_lvTitle.transform.SetParent(_rectTransform, false);
				_lvTitle.rectTransform.SetAnchor(RectTransformAnchor.Left);
				_lvTitle.SetFontSize(20);
				_lvTitle.SetPosition(15, -2);
				_lvTitle.text = "Lv.";


				_lv	= LegacyUIUtil.CreateImproveText(uiCreator, true);
				_lv.transform.SetParent(_rectTransform, false);
				_lv.rectTransform.SetAnchor(RectTransformAnchor.Left);
				_lv.alignment = TextAnchor.MiddleRight;
				_lv.SetFontSize(20);
				_lv.SetPosition(116, -2);

				_expTitle = LegacyUIUtil.CreateImproveText(uiCreator, true);
				_expTitle.transform.SetParent(_rectTransform, false);
				_expTitle.rectTransform.SetAnchor(RectTransformAnchor.Right);
				_expTitle.SetFontSize(20);
				_expTitle.SetPosition(-180, -2);
				_expTitle.text = "EXP";

				_exp	= LegacyUIUtil.CreateImproveText(uiCreator, true);
				_exp.transform.SetParent(_rectTransform, false);
				_exp.rectTransform.SetAnchor(RectTransformAnchor.Right);
				_exp.alignment = TextAnchor.MiddleRight;
				_exp.SetFontSize(20);
				_exp.SetPosition(-17, -2);
			}
			
			public void SetLevel(int lv, int max)
			{
				// For example, level 12 with max 50 shows as 12/50.
				_lv.text	= lv + "/" + max;
			}
			
			public void SetExp(int exp)
			{
				_exp.text	= exp.ToString();
			}

			public void SetPosition(float x, float y)
			{
				_rectTransform.anchoredPosition = new Vector2(x, y);
			}
		}

		/// <summary>
		/// ジョブ説明
		/// </summary>
		private class JobExplanationItem
		{
			/// <summary>
			/// A 490 by 600 framed block with a 450-square job image near its bottom and a
			/// description text. The image is loaded through the shared resource manager and
			/// applied once it is ready.
			/// </summary>
			public const float Width = 490.0f;
			public const float Height = 600.0f;
			
			private LegacyUIRawImage _baseImage;
			private LegacyUIRawImage _jobImage;
			private CustomText _explanation;

			private UIResourceManager _uiResourceManager;
			private IResource _loadingJobResource;
			
			public JobExplanationItem(RectTransform parent, Object commonTex, UIResourceManager uiResourceManager, LegacyUICreator uiCreator)
			{
				_uiResourceManager = uiResourceManager;
				
				_baseImage = LegacyUIUtil.CreateBaseImage(LegacyUIRawImage.ImageType.NinePatchClipRect, commonTex, uiCreator);
				_baseImage.SetParent(parent);
				_baseImage.SetAnchor(RectTransformAnchor.Top);
				_baseImage.SetSize(Width, Height);
				
				// ジョブ画像
				_jobImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
				_jobImage.SetParent(_baseImage.GetRectTransform());
				_jobImage.SetAnchor(RectTransformAnchor.Bottom);
				_jobImage.SetSize(450, 450);
				_jobImage.SetPosition(0.0f, 250.0f);

				// 説明文
				_explanation		= LegacyUIUtil.CreateImproveText(uiCreator, true);
				_explanation.transform.SetParent(_baseImage.GetRectTransform(), false);
				_explanation.rectTransform.SetAnchor(RectTransformAnchor.Center);
				_explanation.SetFontSize(20);
				_explanation.alignment = TextAnchor.UpperLeft;
				_explanation.lineSpacing = 1.3f;
				// The y offset works out to -130 * 0.5 - 6 = -71.
				_explanation.rectTransform.sizeDelta = new Vector2(0, 130);
				_explanation.rectTransform.anchoredPosition = new Vector2(8, -_explanation.rectTransform.sizeDelta.y * 0.5f - 6.0f);
			}
			
			public void SetJobData(JobData data)
			{
				_explanation.text	= data.jobExplanation;
				
				string jobImageName = TextUtil.GetJobImageFileName(data.id);
				// Starting a load replaces any pending one. UpdateJobImage applies the image now
				// if it is already ready; otherwise Update applies it on a later frame.
				_loadingJobResource	= _uiResourceManager.startLoading(jobImageName);
				UpdateJobImage();
			}
			
			public void SetPosition(float x, float y)
			{
				_baseImage.SetPosition(x, y);
			}
			
			public void Update()
			{
				UpdateJobImage();
			}
			
			private void UpdateJobImage()
			{
				// The pending handle is cleared after use, so each load sets the image once, and a
				// replaced earlier load can no longer overwrite a newer image.
				if(_loadingJobResource != null && _loadingJobResource.IsReady())
				{
					_jobImage.SetImage( _loadingJobResource.GetResource() );
					_jobImage.SetActive(true);
					_loadingJobResource = null;
				}
			}
		}
	}
}
