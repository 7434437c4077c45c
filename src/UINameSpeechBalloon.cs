/*
 * Chat speech balloon made of a message window and a name tag window, placed side by side within
 * the row given by the scrollable base. Own messages align to the row's right edge with the name
 * to the balloon's left; others align to the left edge with the name to its right. Each frame,
 * both windows are resized to fit their text, and the pair is repositioned only when a width
 * changed. An empty name keeps the name window suspended.
 */
using UnityEngine;

namespace Briletro {

public  class UINameSpeechBalloon : UIScrollableEachLineBase {

	private const int BALLOON_WIDTH  = 360;	//表示できる横の幅
	public const int BALLOON_HEIGHT  = 40;	//表示できる縦の幅
	private UIMessageWindow uiNameWindow;
	private UIMessageWindow uiMessageWindow;
	bool myMessageFlag;

	private string name;

	public UINameSpeechBalloon(UICanvas _uiCanvas , UIScrollableMessageWindowEX _scrollableWindow ) : base( _uiCanvas , _scrollableWindow )
	{
		uiMessageWindow = new UIMessageWindow( uiCanvas );
		uiMessageWindow.setBackGround( UIResource.getResource( UIResource.NUM.LOGO_RES_START ) ); //どれが使われても良い様に、白い背景にセットする。
		uiMessageWindow.setBorder( 24 , 0 , 24 , 0 );
		uiMessageWindow.setMinSize( 48 , BALLOON_HEIGHT );
		uiMessageWindow.setTextColor( UIGlobal.NORMAL_TEXT_COLOR_BLACK );
		uiMessageWindow.setFrameWidthHeight(14,9);
		uiMessageWindow.setAutoReturn( false );
		uiMessageWindow.setSize( BALLOON_WIDTH , BALLOON_HEIGHT );

		// Both windows are sized before their heights are passed to calculateHeight, so the base
		// class sees the final balloon height.
		calculateHeight( uiMessageWindow.getHeight() );
		
		uiNameWindow = new UIMessageWindow( uiCanvas );
		uiNameWindow.setBackGround( UIResource.getResource( UIResource.NUM.LOGO_RES_START ) ); //同上
		uiNameWindow.setBorder( 24 , 0 , 24 , 0 );
		uiNameWindow.setMinSize( 48 , BALLOON_HEIGHT );

		uiNameWindow.setBackGroundUV( 872 , 80 , 56 , BALLOON_HEIGHT );

		uiNameWindow.setTextColor( UIGlobal.NORMAL_TEXT_COLOR_WHITE );
		uiNameWindow.setAutoReturn( false);
		uiNameWindow.setSize( BALLOON_WIDTH , BALLOON_HEIGHT );
		
		calculateHeight( uiNameWindow.getHeight() );
	}

	protected override void createObjects()
	{
		addOptionalUIAndInstantiate( uiMessageWindow );
		addOptionalUIAndInstantiate( uiNameWindow );
	}
	
	protected override void afterInstantiateOrResume( bool instantiate )
	{
		base.afterInstantiateOrResume( instantiate );
		uiMessageWindow.resetDrawCount();
		// An empty name leaves the name window suspended on resume too, so no empty tag is drawn.
		if(!string.IsNullOrEmpty(name))
		{
			uiNameWindow.resetDrawCount();
		}
		else
		{
			uiNameWindow.setSuspendImmediately();
		}
	}
	
	public override void  setPosition(int _x, int _y  )
	{
		base.setPosition( _x , _y );
		locateObjects();
	}
	
	protected override void updateNormal()
	{
		//テキストが追加された時に、吹き出しの幅を変更して、表示を調整する。
		int preSizeX = uiMessageWindow.getWidth();
		uiMessageWindow.resizeBackGroundFitToTextSize();
		int preSizeX2 = uiNameWindow.getWidth();
		uiNameWindow.resizeBackGroundFitToTextSize();
		// Repositions only on a width change, because the horizontal layout depends on each
		// window's width.
		if (
			(uiMessageWindow.getWidth() != preSizeX)||
			(uiNameWindow.getWidth() != preSizeX2))
		{
			locateObjects();
		}
	}

	/// <summary>
	/// Uses each window's width / 2 as an offset from the row edge, so setPosition is treated as
	/// placing the centre. For example, an own message with right edge 500 and width 200 is centred
	/// at 400, its left edge is 300, and a 56-wide name tag is centred at 272.
	/// </summary>
	private void locateObjects()
	{
		int posX;
		if( myMessageFlag )
		{
			posX = getRightX();
			uiMessageWindow.setPosition( posX  - uiMessageWindow.getWidth() / 2 , y );
			uiNameWindow.setPosition( uiMessageWindow.getLeftX() - uiNameWindow.getWidth() / 2 , y );
		}
		else
		{
			posX = getLeftX();
			uiMessageWindow.setPosition( posX + uiMessageWindow.getWidth() / 2 , y );
			uiNameWindow.setPosition( uiMessageWindow.getRightX() + uiNameWindow.getWidth() / 2 , y );
		}
	}
	
	public void SetName(string _name)
	{
		name = _name;
		uiNameWindow.setText(_name);
		if (string.IsNullOrEmpty(_name))
		{
			uiNameWindow.setSuspendImmediately();
		}
	}

	public void setText( string _str )
	{
		uiMessageWindow.setText( _str );
	}

	public void setDate( string _dateStr )
	{
	}

	/// <summary>
	/// Selects the balloon background for own or others' messages and re-runs the layout, because
	/// the alignment side depends on this flag.
	/// </summary>
	public void setMyMessageFlag( bool _flag )
	{
		myMessageFlag = _flag;
		if( myMessageFlag )
		{
			uiMessageWindow.setBackGroundUV( 872,120,56,BALLOON_HEIGHT );
		}
		else
		{
			uiMessageWindow.setBackGroundUV( 816,120,56,BALLOON_HEIGHT );
		}
		locateObjects();
	}
}

} //namespace Briletro
