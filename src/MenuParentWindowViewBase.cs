/*
 * Switches a parent menu between its pages one at a time, tracking the shown page by index, where
 * -1 means no page has been shown yet. ChangePage starts a coroutine that runs the old page's
 * exit, pauses briefly, activates and enters the new page, and waits until that page is playable.
 * It then hides every other page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	public class MenuParentWindowViewBase : MenuObjectViewModelBase
	{
		public MenuParentWindowViewBase()
		{
			
		}
		
		public MenuPageViewModelBase[] PageList;
		
		private int currentPageIndex = - 1;
		public int CurrentPageIndex {
			get { return this.currentPageIndex; }
			set { this.currentPageIndex = value; }
		}
		public MenuPageViewModelBase CurrentPage {
			get { return this.GetPage(this.currentPageIndex); }
		}
		
		public MenuPageViewModelBase GetPage(int pageIndex)
		{
			return this.PageList[pageIndex];
		}
		
		public override void Initialize()
		{
			base.Initialize();
		}
		
		/// <summary>
		/// Returns false without starting anything when asked for the page already shown.
		/// </summary>
		public bool ChangePage(int pageIndex, bool recordHistory)
		{
	        if (this.CurrentPageIndex == pageIndex)
	        {
	            // 現在のページと移動しよようとしているページが同じの時は移動しない
				return false;
			}
			this.StartCoroutine(this.changePage(pageIndex, false, recordHistory));
			return true;
		}
		
		protected override void onFadeOutStateEntered()
		{
			base.onFadeOutStateEntered();
		}
		protected override void onHideStateEntered()
		{
			base.onHideStateEntered();
		}
		protected override void onPrepareStateEntered()
		{
			base.onPrepareStateEntered();
		}
		
		private void Start()
		{
			this.Initialize();
		}
		
		private IEnumerator changePage(int pageIndex, bool resetAllPage, bool recordHistory)
		{
	        if (this.CurrentPageIndex != -1)
	        {
				this.CurrentPage.gameObject.SetActive(true);
				yield return StartCoroutine(this.CurrentPage.OnExit(this.GetPage(this.CurrentPageIndex)));
			}
			
			yield return new WaitForSeconds(0.05f);
			
	        // The index switches here, so from this point CurrentPage refers to the new page.
	        this.CurrentPageIndex = pageIndex;
			this.CurrentPage.gameObject.SetActive(true);
			this.CurrentPage.ParentActivity.gameObject.SetActive(true);
			
			yield return StartCoroutine(this.CurrentPage.OnEntered(false, false));
			
			yield return new WaitUntil(() => this.CurrentPage.IsPlayable());
			
			// Other pages are hidden only after the new page reports it is playable.
			for (int i = 0; i < this.PageList.Length; i++)
			{
	            if (this.CurrentPageIndex != i)
	            {
					this.GetPage(i).gameObject.SetActive(false);
				}
			}
		}
	}
}
