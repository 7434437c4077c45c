/*
 * Builds and drives a vertical shop page that lists subscription courses. Entering the prepare
 * state runs InitializePage, which creates the table view, a link button, an optional banner
 * carousel, rows of up to three products, a scrollbar and two arrows. Each frame, Update forwards
 * updates to the rows and carousel, syncs the scrollbar and arrows, opens the linked page when the
 * button is pushed, and locks scrolling while a web view background or the age check is up.
 * OnPointerUp turns taps into a chosen product or a web page, and hiding the page destroys the
 * rows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// Registers itself as its table view's listener in InitializePage; uiCreator must be set
	/// through CreateObjects first, since every widget on the page is made through it.
	/// </summary>
	public class LegacyUICourseShopWindow : MenuPageViewModelBase, LegacyUITableViewListener
	{
		LegacyUICreator uiCreator;
		/// <summary>
		/// One row per group of up to three products, kept in the order the rows were added to the
		/// table view.
		/// </summary>
		List< LegacyUIShopWindowItem > itemList = new List< LegacyUIShopWindowItem >();
		LegacyUIScrollbar itemScrollBar;
		LegacyUIRawImage upperArrowImage;
		LegacyUIRawImage lowerArrowImage;
		/// <summary>
		/// True only when the content is taller than the view; otherwise Update leaves both arrows
		/// hidden.
		/// </summary>
		bool hasScrollArrow;
		LegacyUIRawImageButton specifiedCommercialTransactionButton;
		List< LegacyUIShopWindowItemBanner > bannerList = new List< LegacyUIShopWindowItemBanner >();
		/// <summary>
		/// Created in CreateItem only when some product has a nonzero bannerId; Update and
		/// OnPointerUp skip it while null.
		/// </summary>
		LegacyUIShopWindowItemBannerCarousel bannerCarousel = null;

		public void CreateObjects ( LegacyUICreator uiCreator )
		{
			this.uiCreator = uiCreator;
		}

		public override void Initialize ()
		{
			base.Initialize ();
		}

		void Update()
		{
			// Nothing on the page updates, rows included, while the shop waits for the stamp card
			// to close or while the page is hidden.
			if( ParentActivity.ShopMenu.isWaitCloseStampCard() == true )
			{
				return;
			}

			if( IsShowingThisPage == false )
			{
				return;
			}

			for( int itemIndex = 0; itemIndex < itemList.Count; ++itemIndex )
			{
				itemList[ itemIndex ].Update();
			}

			for( int bannerIndex = 0; bannerIndex < bannerList.Count; ++bannerIndex )
			{
				bannerList[ bannerIndex ].Update();
			}

			if( bannerCarousel != null )
			{
				bannerCarousel.Update();
			}

			// The scrollbar follows the content's anchored y position only when there is something
			// to scroll.
			if( ScrollView != null )
			{
				if( ScrollView.GetContentSize().y > ScrollView.GetSize().y )
				{
					itemScrollBar.SetScrollPosition( ScrollView.GetContentRectTransform().anchoredPosition.y );
				}
			}

			// The four checks form complementary pairs: the upper arrow is hidden at y >= 1 and
			// shown below 1, and the lower arrow is hidden at y <= 0 and shown above 0. At y =
			// 0.5, for example, both arrows show.
			if( hasScrollArrow == true && ScrollView != null )
			{
				if( ScrollView.GetScrollPosition().y >= 1.0f && upperArrowImage != null )
				{
					upperArrowImage.SetActive( false );
				}
			}

			if( hasScrollArrow == true && ScrollView != null )
			{
				if( ScrollView.GetScrollPosition().y < 1.0f && upperArrowImage != null )
				{
					upperArrowImage.SetActive( true );
				}
			}

			if( hasScrollArrow == true && ScrollView != null )
			{
				if( ScrollView.GetScrollPosition().y <= 0.0f && lowerArrowImage != null )
				{
					lowerArrowImage.SetActive( false );
				}
			}

			if( hasScrollArrow == true && ScrollView != null )
			{
				if( ScrollView.GetScrollPosition().y > 0.0f && lowerArrowImage != null )
				{
					lowerArrowImage.SetActive( true );
				}
			}

			// The button opens its page only when it is pushed, the shop is not confirming a gem
			// purchase and the shop is not busy; the empty branch covers every other case.
			if( specifiedCommercialTransactionButton == null || specifiedCommercialTransactionButton.GetPushedFlag() == false || ParentActivity.ShopMenu.GetStateId() == WebShopMenu.StateId.ConfirmBuyGem || ParentActivity.ShopMenu.isBusy() == true )
			{
				
			}
			else
			{
				SoundManager.PlaySE( 1004 );
				
				string gemShopPageUrl = GlobalData.gameConfigData.GetInGameSpecifiedCommercialTransactionsURL();
				UIWebView uiWebView = ParentActivity.UiWebView;
				// Posts data built from this API name, the current authentication and the game
				// config to the configured URL, and titles the view with the same message as the
				// button.
				uiWebView.postURL( gemShopPageUrl, UrlConnectionFactory.CreatePostData( eWebAPIName.shopOutlineSpecifiedCommercialTransactions, ParentActivity.Authenticate,GlobalData.gameConfigData) );
				uiWebView.setEnableCloseButton( true );
				uiWebView.setTitle( ParentActivity.FieldContext.messageResource.shopMessage.GetMessage( 35) );
				uiWebView.resume();
				ParentActivity.FieldContext.networkErrorCheckDisabled = true;
			}

			// Because && binds tighter than ||, scrolling is locked when the web view shows its
			// background image, or whenever the shop is in the age check. It is unlocked only when
			// a web view exists without its background and the state is neither confirm-gem nor
			// age-check. During the gem confirmation the current setting is kept.
			if( ParentActivity.UiWebView != null && ParentActivity.UiWebView.IsShowingBackGroundImage == true || ParentActivity.ShopMenu.GetStateId() == WebShopMenu.StateId.AgeCheck )
			{
				if( ScrollView.GetEnableControl() == true )
				{
					ScrollView.SetEnableControl( false );
				}
			}
			else if( ParentActivity.UiWebView != null && ParentActivity.UiWebView.IsShowingBackGroundImage == false && ParentActivity.ShopMenu.GetStateId() != WebShopMenu.StateId.ConfirmBuyGem && ParentActivity.ShopMenu.GetStateId() != WebShopMenu.StateId.AgeCheck && ScrollView.GetEnableControl() == false )
			{
				ScrollView.SetEnableControl( true );
			}	
		}

		/// <summary>
		/// InitializePage runs before the base call, so the rows exist by then. OnPointerUp
		/// requires the SelectCourse state set here before it accepts a product tap.
		/// </summary>
		protected override void onPrepareStateEntered ()
		{
			this.InitializePage();
			ParentActivity.ShopMenu.SetState( WebShopMenu.StateId.SelectCourse );
			IsShowingThisPage = true;
			base.onPrepareStateEntered();
			ParentActivity.ShopMenu.OpenCourseShopSideMenu();
		}

		protected override void onPlayableStateEntered ()
		{
			if( !ParentActivity.FooterButtonGroupRectTransform.gameObject.activeSelf )
			{
				ParentActivity.FooterButtonGroupRectTransform.gameObject.SetActive(true);
			}
			ParentActivity.SetActiveUiTalkWindow(true);
			base.onPlayableStateEntered();
		}


		/// <summary>
		/// Rebuilds the page on every entry: a 504 by 510 table view holding items of 504 by 232,
		/// the link button, and then the contents through CreateItem.
		/// </summary>
		public override void InitializePage ()
		{
			UnityEngine.Object imageResources = UIResource.getResource( UIPreset.GetCommonTexture() );

			ScrollViewObject = uiCreator.CreateTableView();
			ScrollViewObject.transform.SetParent( transform, false );
			this.ScrollView = ScrollViewObject.GetComponent<LegacyUITableView>();
			ScrollView.SetScrollDirection( LegacyUITableView.ScrollDirection.Vertical );
			ScrollView.SetItemSize( 504, 232 ); //アイテムのひとつあたりの表示エリアの大きさを指定する
			ScrollView.SetSize( 504f, 510f ); //ScrollVeiwの、大きさを指定する
			ScrollView.SetTableViewListener( this );
			ItemContentRectTransform = ScrollView.GetContentRectTransform();

			specifiedCommercialTransactionButton = new LegacyUIRawImageButton( uiCreator );
			specifiedCommercialTransactionButton.SetParent( transform );
			specifiedCommercialTransactionButton.baseImage.SetImage( imageResources );
			// The button frame is cut from the shared texture, nine-patch stretched to 704 by 80
			// and scaled by 0.5, which matches its 352 by 40 collider.
			specifiedCommercialTransactionButton.baseImage.SetUVPixel( 512, 88, 56, 56 );
			specifiedCommercialTransactionButton.baseImage.SetNinePatchBorder( 24, 24, 24, 24 );
			specifiedCommercialTransactionButton.baseImage.SetSize( 704, 80 );
			specifiedCommercialTransactionButton.SetText( ParentActivity.FieldContext.messageResource.shopMessage.GetMessage( 35 ) );
			specifiedCommercialTransactionButton.SetFontSize( 22 );
			specifiedCommercialTransactionButton.baseImage.SetScale( 0.5f );
			specifiedCommercialTransactionButton.SetPosition( -60, -284 );
			specifiedCommercialTransactionButton.SetColliderSize( 352, 40 );

			this.CreateItem( imageResources, uiCreator );
		}

		/// <summary>
		/// Fills the table from ParentActivity.SubscriptionShopProductDataList, with the carousel
		/// first when any banner exists and the product rows after it. The content size, scrollbar,
		/// arrows and item count all follow from the list length.
		/// </summary>
		public void CreateItem( UnityEngine.Object imageResources, LegacyUICreator uiCreator )
		{
			itemList.Clear();
			ScrollView.ClearItems();
			ScrollView.SetPosition( 2, -2  );
			ScrollView.SetScrollNormalizedPosition( new Vector2( 0.0f, 0.0f ) ); //位置を調整する
			bannerList.Clear();


			// Only products with a nonzero bannerId add a carousel banner, each linking to the
			// course info URL for that product's informationId.
			List<UIBannerData> bannerDatas = new List<UIBannerData>();
			for( int dataIndex = 0; dataIndex < ParentActivity.SubscriptionShopProductDataList.Length; dataIndex++ )
			{
				int bannerId = ParentActivity.SubscriptionShopProductDataList[ dataIndex ].bannerId;

				int informationId = ParentActivity.SubscriptionShopProductDataList[ dataIndex ].informationId;
				if( bannerId != 0 )
				{
					UIBannerData data = new UIBannerData();
					data.bannerFileName = TextUtil.GetCampaignBannerName( bannerId );
					data.title = ParentActivity.FieldContext.messageResource.shopMessage.GetMessage( 122 );
					data.transitionPage = GlobalData.gameConfigData.GetCourseInfoURL( informationId );
					bannerDatas.Add( data );
				}
			}
			if( bannerDatas.Count > 0 )
			{
				bannerCarousel = new LegacyUIShopWindowItemBannerCarousel( ScrollView.GetContentRectTransform(), bannerDatas, uiCreator );
				ScrollView.AddItem( bannerCarousel );
			}

			// Products are grouped through one shared three-slot buffer. A row is built when the
			// buffer fills or the last product is reached, and every slot is then set back to
			// null. With 5 products, products 0 to 2 form the first row when index reaches 3.
			// Products 3 and 4 form the second row at the last product, with slot 2 still null.
			WebShopProductData[] dataList = new WebShopProductData[ 3 ];
			int index = 0;
			for( int dataIndex = 0; dataIndex < ParentActivity.SubscriptionShopProductDataList.Length; dataIndex++ )
			{
				dataList[ index ] = ParentActivity.SubscriptionShopProductDataList[ dataIndex ];

				// The buffer holds references, so these flags land on the objects in
				// SubscriptionShopProductDataList, where UpdateItemForCourseList and OnPointerUp
				// read them. A product is suspended when the course manager reports its course or
				// when it has no topic; otherwise it takes its name and explanation from the
				// topic.
				if( ParentActivity.ShopMenu.userData.courseManager.IsCourse(dataList[ index ].courseId) == true )
				{
					dataList[ index ].NeedsSuspend = true;
				}

				UIBannerData topic = ParentActivity.ShopMenu.userData.courseManager.GetTopic(dataList[ index ].courseId);
				if(topic == null)
				{
					dataList[ index ].NeedsSuspend = true;
					dataList[ index ].NoTopic = true;
				}
				else
				{
					dataList[ index ].explainText = topic.explain;
					dataList[ index ].name = topic.title;
					dataList[ index ].NoTopic = false;
				}

				index++;

				if( index == 3 || dataIndex == ParentActivity.SubscriptionShopProductDataList.Length -1 )
				{
					index = 0;
					LegacyUIShopWindowItem itemController = null;
					itemController = new LegacyUIShopWindowItem( ScrollView.GetContentRectTransform(), dataList, ParentActivity.FieldContext.messageResource.shopMessage, ParentActivity.ShopMenu.saveData, uiCreator );
					itemList.Add( itemController );
					ScrollView.AddItem( itemController );
					for( int controllerIndex = 0; controllerIndex < dataList.Length; controllerIndex++ )
					{
						dataList[ controllerIndex ] = null;
					}
				}
			}

			// Content height is 232 per row, with the row count being the product count divided by
			// three and rounded up, plus 224 for the carousel. For example, 7 products give 3
			// rows: 696, or 920 with banners.
			if( bannerDatas.Count > 0 )
			{
				ScrollView.SetContentSize( 504, ( 232 * ( ParentActivity.SubscriptionShopProductDataList.Length % 3 == 0 ? ParentActivity.SubscriptionShopProductDataList.Length / 3 : ( ParentActivity.SubscriptionShopProductDataList.Length / 3 ) + 1 ) ) + ( 232 - 8 ) ); //アイテムの表示数に応じてコンテンツの大きさを調整する
			}
			else
			{
				ScrollView.SetContentSize( 504, 232 * ( ParentActivity.SubscriptionShopProductDataList.Length % 3 == 0 ? ParentActivity.SubscriptionShopProductDataList.Length / 3 : ( ParentActivity.SubscriptionShopProductDataList.Length / 3 ) + 1 ) ); //アイテムの表示数に応じてコンテンツの大きさを調整する
			}
			itemScrollBar = new LegacyUIScrollbar( transform, LegacyUIScrollbar.ScrollDirection.Vertical, uiCreator );
			itemScrollBar.SetSize( 8, ScrollView.GetSize().y );
			// The clamp keeps the scrolled area at least as tall as the view, so a short list
			// never gives the bar a smaller area than the view.
			itemScrollBar.SetScrollAreaSize( ScrollView.GetSize().y, Mathf.Clamp( ScrollView.GetContentSize().y, ScrollView.GetSize().y, ScrollView.GetContentSize().y ) ); //アイテムの量に応じてスクロールバーの大きさを調整する
			// Places the bar just right of the view at half the view width plus half the bar width
			// plus 6: 252 + 4 + 6 = 262 for a 504-wide view and an 8-wide bar.
			itemScrollBar.SetPosition( ( ScrollView.GetSize().x / 2 ) + ( itemScrollBar.GetSize().x / 2 ) + 6, 0 );

			upperArrowImage = new LegacyUIRawImage( LegacyUIRawImage.ImageType.Normal, uiCreator );
			upperArrowImage.SetParent( transform );
			upperArrowImage.SetActive( false );
			upperArrowImage.SetAnchor( RectTransformAnchor.Center );
			upperArrowImage.SetImage( imageResources );
			upperArrowImage.SetUVPixel( 496, 16, 16, 8 );
			upperArrowImage.SetSize( 16, 8 );
			upperArrowImage.SetPosition( 0, 261 );

			lowerArrowImage = new LegacyUIRawImage( LegacyUIRawImage.ImageType.Normal, uiCreator );
			lowerArrowImage.SetParent( transform );
			lowerArrowImage.SetActive( false );
			lowerArrowImage.SetAnchor( RectTransformAnchor.Center );
			lowerArrowImage.SetImage( imageResources );
			// The lower arrow reuses the upper arrow's image region, flipped by the negative y
			// scale.
			lowerArrowImage.GetRectTransform().localScale = new Vector2( 1.0f, -1.0f );
			lowerArrowImage.SetUVPixel( 496, 16, 16, 8 );
			lowerArrowImage.SetSize( 16, 8 );
			lowerArrowImage.SetPosition( 0, -261 );
			
			// With 5 products and no banners, 2 rows give a content height of 464, which is below
			// the 510 view height, so no arrows appear.
			hasScrollArrow = ScrollView.GetSize().y < ScrollView.GetContentSize().y;

			// The carousel counts as one extra table item, in line with the order of the AddItem
			// calls above.
			if( bannerDatas.Count > 0 )
			{
				this.ScrollView.Init( 1, (itemList.Count + 1));
			}
			else
			{
				this.ScrollView.Init( 1, itemList.Count );
			}
		}


		/// <summary>
		/// The rows are destroyed on hide, so the next prepare state builds them again through
		/// InitializePage.
		/// </summary>
		protected override void onHideStateEntered ()
		{
			ParentActivity.ShopMenu.CloseCourseShopSideMenu();
			this.DestroyResource();
			ReleaseItems();
			IsShowingThisPage = false;
			base.onHideStateEntered();
		}

		public void OnPointerDown( UnityEngine.EventSystems.PointerEventData e, int viewIndex )
		{
		}

		/// <summary>
		/// Taps are ignored during a tutorial or while the shop is busy. Row taps pick a product
		/// only in the SelectCourse state and never a suspended one; if several rows report a push,
		/// the last one wins. A carousel tap opens its page and returns before the banner rows are
		/// checked.
		/// </summary>
		public void OnPointerUp( UnityEngine.EventSystems.PointerEventData e, int viewIndex )
		{
			if( ParentActivity.ShopMenu.tutorialContext != null )
			{
				return;
			}
			if( ParentActivity.ShopMenu.isBusy() == true )
			{
				return;
			}

			for( int itemIndex = 0; itemIndex < itemList.Count; ++itemIndex )
			{
				LegacyUIShopWindowItem itemController = itemList[ itemIndex ];
				if( itemController.gameObject.activeSelf == false )
				{
					continue;
				}
				if( ParentActivity.ShopMenu.GetStateId() == WebShopMenu.StateId.SelectCourse )
				{
					WebShopProductData data = itemController.GetPushedButtonFlag( e );
					if( data != null )
					{
						if( data.NeedsSuspend == false )
						{
							ParentActivity.WebShopProductData = data;
						}
					}
				}
			}
			
			if( bannerCarousel != null )
			{
				UIBannerData bannerData = bannerCarousel.GetPushedBannerData(e);
				
				if( bannerData != null )
				{
					SoundManager.PlaySE(1004);

					UIWebView uiWebView =  ParentActivity.UiWebView;
					string loginSiteTransitionUrl = GlobalData.gameConfigData.GetWebShopLoginURL();
					// The banner's transition page is posted through the web shop login URL
					// together with the authentication, rather than loaded directly.
					uiWebView.postURL( loginSiteTransitionUrl, UrlConnectionFactory.CreatePostData( bannerData.transitionPage, ParentActivity.Authenticate ) );
					uiWebView.setEnableCloseButton( true );
					uiWebView.setTitle( bannerData.title );
					uiWebView.resume();
					ParentActivity.FieldContext.networkErrorCheckDisabled = true;

					return;
				}
			}

			for( int bannerIndex = 0; bannerIndex < bannerList.Count; ++bannerIndex )
			{
				LegacyUIShopWindowItemBanner itemController = bannerList[ bannerIndex ];
				if( itemController.gameObject.activeSelf == false )
				{
					continue;
				}

				WebShopProductData data = itemController.GetPushedButtonFlag( e );
				if( data != null )
				{
					int informationId = data.informationId;
					// A banner whose informationId is 0 is passed over and the loop goes on; the
					// first banner with a nonzero id opens its detail page and ends the loop.
					if( informationId != 0 )
					{
						SoundManager.PlaySE( 1004 );
						UIWebView uiWebView =  ParentActivity.UiWebView;
						uiWebView.loadURL( GlobalData.gameConfigData.GetInformtionDetailAppUrl( itemController.productData.informationId ) );
						uiWebView.setEnableCloseButton( true );
						uiWebView.setTitle( itemController.productData.name );
						uiWebView.resume();
						ParentActivity.FieldContext.networkErrorCheckDisabled = true;
						break;
					}
				}
			}
		}

		public void UpdateItem( int showIndex, int allIndex )
		{

		}


		/// <summary>
		/// Refreshes each product's button label by matching productIdString across all rows. A
		/// suspended product shows message 118 and any other product shows its own costText; a
		/// product with no topic then gets message 47 either way. The break leaves only the current
		/// row's button loop, so later rows are still searched.
		/// </summary>
		public void UpdateItemForCourseList()
		{
			if( ParentActivity.SubscriptionShopProductDataList == null )
			{
				return;
			}

			for( int dataIndex = 0; dataIndex < ParentActivity.SubscriptionShopProductDataList.Length; dataIndex++ )
			{
				WebShopProductData data = ParentActivity.SubscriptionShopProductDataList[dataIndex];
				if( data.NeedsSuspend == true )
				{
					for( int itemIndex = 0; itemIndex < itemList.Count; itemIndex++ )
					{
						ShopItemButton[] shopItemButtons = itemList[ itemIndex ].ShopItemButton;
						for( int btnIndex = 0; btnIndex < shopItemButtons.Length; btnIndex++ )
						{
							if( shopItemButtons[ btnIndex ] != null )
							{
								if( data.productIdString == shopItemButtons[ btnIndex ].GoodsData.productIdString )
								{
									shopItemButtons[ btnIndex ].SetItemCostText(ParentActivity.FieldContext.messageResource.shopMessage.GetMessage( 118 ));
									if(data.NoTopic == true)
									{
										shopItemButtons[ btnIndex ].SetItemCostText(ParentActivity.FieldContext.messageResource.shopMessage.GetMessage( 47 ));
									}
									break;
								}
							}
						}
					}
				}
				else
				{
					for( int itemIndex = 0; itemIndex < itemList.Count; itemIndex++ )
					{
						ShopItemButton[] shopItemButtons = itemList[ itemIndex ].ShopItemButton;
						for( int btnIndex = 0; btnIndex < shopItemButtons.Length; btnIndex++ )
						{
							if( shopItemButtons[ btnIndex ] != null )
							{
								if( data.productIdString == shopItemButtons[ btnIndex ].GoodsData.productIdString )
								{
									shopItemButtons[ btnIndex ].SetItemCostText( shopItemButtons[ btnIndex ].GoodsData.costText );
									if(data.NoTopic == true)
									{
										shopItemButtons[ btnIndex ].SetItemCostText(ParentActivity.FieldContext.messageResource.shopMessage.GetMessage( 47 ));
									}
									break;
								}
							}
						}
					}
				}
			}
		}

		public override void Relase ()
		{
			DestroyResource ();
			base.Relase();
		}

		/// <summary>
		/// Releases each banner and row, then empties both lists. Relase and onHideStateEntered
		/// both come through here, and a second call finds the lists empty.
		/// </summary>
		void DestroyResource ()
		{
			for( int bannerIndex = 0; bannerIndex < bannerList.Count; ++bannerIndex )
			{
				bannerList[ bannerIndex ].Release();
				bannerList[ bannerIndex ] = null;
			}
			bannerList.Clear();
			
			for ( int index = 0; index < itemList.Count; ++ index)
			{
				itemList [ index ].Release ();
				itemList [ index ] = null;
			}
			itemList.Clear();
		}
	}
}
