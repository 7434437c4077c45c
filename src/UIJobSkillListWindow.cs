/*
 * Wraps a job skill list menu and a skill detail menu in one animated window object, and forwards
 * size, input, list and animation calls to them. The constructor parents both menus under the
 * animation object's transform and links each menu to the other, so the list can open details and
 * the details can reach back to the list. It then sizes everything to the landscape dimensions.
 * Enable-state calls go to the detail menu while it is open and being enabled, and otherwise to
 * the list.
 */
using UnityEngine;

namespace Briletro
{
	public class UIJobSkillListWindow : IUIAnimationLoop
	{
		public const float LandscapeWidth = 540.0f;
		public const float LandscapeHeight = 632.0f;
		public const float PortRaitWidth = 524.0f;
		public const float PortRaitHeight = 624.0f;
		/// <summary>
		/// Root object of the window. It is created inactive with no animation type, and both menus
		/// hang under its transform.
		/// </summary>
		private LegacyUIAnimationObjectNew _animObject = null;
		private UIJobSkillMenu  _listMenu = null;
		private UISkillDetailMenu _detailsMenu = null;
		private UIResourceManager _uiResourceManager = new UIResourceManager(20);

		public UIJobSkillListWindow(RectTransform parent, FieldContext context, Inventory inventory, LegacyUICreator uiCreator, MasterDatas masterDatas)
		{
			_animObject = new LegacyUIAnimationObjectNew (parent, "SkillListWindow");
			_animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.None);
			_animObject.SetAnchor(RectTransformAnchor.Center);
			_animObject.SetActive(false);
			_animObject.SetLoopObject (this);
			_listMenu = new UIJobSkillMenu (_animObject.GetTransform (), context, inventory, uiCreator, masterDatas);
			_detailsMenu = new UISkillDetailMenu(_animObject.GetTransform(), context, masterDatas, _uiResourceManager, uiCreator);
			_listMenu.SetDetailsMenu (_detailsMenu);
			_detailsMenu.SetJobSkillListMenu (_listMenu);
			// The list menu's constructor already sized it with its own defaults; this call
			// overrides the frame and both menus with the landscape size.
			SetSize (LandscapeWidth, LandscapeHeight);
		}

		public void Destroy()
		{
			// Child menus are destroyed before the animation object that parents them. Each field
			// is nulled, so a second Destroy call skips that part.
			if (_listMenu != null) {
				_listMenu.Destroy ();
				_listMenu = null;
			}
			if (_detailsMenu != null) {
				_detailsMenu.Destroy();
				_detailsMenu = null;
			}
			if (_animObject != null) {
				_animObject.Destroy ();
				_animObject = null;
			}

			_uiResourceManager.deleteAll();
		}

		public void Update()
		{
			_listMenu.Update ();
			_detailsMenu.Update ();
		}

		public bool IsActive()
		{
			return _animObject.IsActive();
		}

		/// <summary>
		/// One size is applied to the frame and both menus so they stay aligned. For example, 540
		/// by 632 gives the list a scroll frame 476 high, as computed in UIJobSkillMenu.SetSize.
		/// </summary>
		public void SetSize(float width, float height)
		{
			_animObject.SetSize(width, height);
			_listMenu.SetSize (width, height);
			_detailsMenu.SetSize (width, height);
		}

		public Vector2 GetSize()
		{
			return _animObject.GetSize();
		}

		public void SetPosition(float x, float y)
		{
			_animObject.SetPosition(x, y);
		}

		public void TotalizedEnableStatedChanged(bool enable)
		{
			// Enabling goes only to the detail menu while it is open, so the list beneath stays
			// disabled. Disabling, or enabling while the details are closed, goes only to the
			// list.
			if (enable && _detailsMenu.IsOpen()) {
				_detailsMenu.TotalizedEnableStatedChanged(enable);
			}
			else {
				_listMenu.TotalizedEnableStatedChanged (enable);
			}
		}

		public void SetEnableControl(bool b)
		{
			// Same routing as TotalizedEnableStatedChanged, so a false value here never reaches
			// the detail menu.
			if (b && _detailsMenu.IsOpen())
			{
				_detailsMenu.SetEnableControl(b);
			}
			else
			{
				_listMenu.SetEnableControl (b);
			}
		}

		public void Open(UISkillJobMenuItemData jobData)
		{
			_listMenu.Open (jobData);
		}

		public void UpdateList()
		{
			_listMenu.UpdateList ();
		}

		/// <summary>
		/// The close animation starts only when the detail menu is active, so calling this with no
		/// detail shown does nothing.
		/// </summary>
		public void CloseDetail()
		{
			if (_detailsMenu.IsActive()) {
				_detailsMenu.StartCloseAnimation ();
			}
		}

		public void SetActiveTab(bool b)
		{
		}

		public void SetOnPointerUpSelectSkillCallBack(UIJobSkillMenu.OnPointerUpSelectCallBack callBack)
		{
			_listMenu.pointerUpSelectCallBack = callBack;
		}

		public void SetFilterList(SortFilterTypeData[] filterList)
		{
			_listMenu.SetFilterList (filterList);
		}

		public void SetSortData(SortFilterTypeData sortData)
		{
			_listMenu.SetSortData (sortData);
		}

		public JobSkillSortType GetSortType()
		{
			return _listMenu.GetSortType ();
		}

		public void SetOnPointerUpFilterButtonCallBack(UIJobSkillMenu.OnPointerUpSortFilterButtonCallBack callBack)
		{
			_listMenu.pointerUpFilterButtonCallBack = callBack;
		}

		public void SetOnPointerUpSortButtonCallBack(UIJobSkillMenu.OnPointerUpSortFilterButtonCallBack callBack)
		{
			_listMenu.pointerUpSortButtonCallBack = callBack;
		}

		/*
		 * アニメーション
		 */
		public bool IsAnimation()
		{
			return _animObject.IsAnimation();
		}
		
		public void StartOpenAnimation()
		{
			_animObject.StartOpenAnimation();
			SetEnableControl(true);
		}
		
		public void StartCloseAnimation()
		{
			_animObject.StartCloseAnimation();
			SetEnableControl(false);
		}
		
		public void UpdateLoopAnimation(float t)
		{
		}
	}
}
