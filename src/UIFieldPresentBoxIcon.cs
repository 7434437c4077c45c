/*
 * Shows a present-box button with a blinking count badge. setPresentBoxCount stores the count text
 * and marks the icon visible only when the count is above zero; the change is applied when apply
 * runs or when the control is instantiated or resumed. Each child is suspended immediately at
 * creation and flagged for independent resume, and this class resumes the children itself. While
 * the icon is visible, updateNormal fades the badge image and text together on a two-second cycle.
 * With a count of zero, the button is hidden along with the badge.
 */
namespace Briletro {

public class UIFieldPresentBoxIcon : UIBase
{
	private UIMenuButton _uiPresentBoxButton;
	private UIWrapImage _uiPresentBoxCountImage;
	private UIWrapText _uiPresentBoxCountText;
	private bool _visiblePresentBoxCount = false;

	private const int CHIP_SIZE = 72;
	private const int CHIP_UV_X = 952;
	private const int CHIP_UV_Y = 400;
	private const int COUNT_CHIP_DISPLAY_OFFSET_X = 22;
	private const int COUNT_CHIP_DISPLAY_OFFSET_Y = -30;
	private const int COUNT_CHIP_UV_X = 848;
	private const int COUNT_CHIP_UV_Y = 360;
	private const int COUNT_CHIP_SIZE = 40;

	public UIFieldPresentBoxIcon(UICanvas canvas)
		: base(canvas)
	{
		
	}

	public override void CalledChangedScreenSize()
	{
		locateObjects();
	}

	/// <summary>
	/// The children are placed relative to x and y, so every position change reruns the layout.
	/// </summary>
	public override void setPosition(int _x, int _y)
	{
		base.setPosition(_x, _y);
		locateObjects();
	}

	public bool getPushedFlag()
	{
		return _uiPresentBoxButton.getPushedFlag();
	}

	public void setEnableControl(bool b)
	{
		_uiPresentBoxButton.setEnableControl(b);
	}

	public void setPresentBoxCount(int count)
	{
		// Count 0 still sets the text "0" but hides the icon, while count 3 shows it.
		_uiPresentBoxCountText.setText(count.ToString());
		this._visiblePresentBoxCount = (count > 0);
	}

	/// <summary>
	/// Shows all three children only when this control is not suspended and the count is positive,
	/// and otherwise suspends all three, the button included.
	/// </summary>
	public void apply()
	{
		if(!getSuspendFlag() && _visiblePresentBoxCount)
		{
			_uiPresentBoxButton.resume();
			_uiPresentBoxCountImage.resume();
			_uiPresentBoxCountText.resume();
		}
		else
		{
			_uiPresentBoxButton.setSuspend();
			_uiPresentBoxCountImage.setSuspend();
			_uiPresentBoxCountText.setSuspend();
		}
	}

	/// <summary>
	/// Works on the whole control, while the children follow the visibility rules in
	/// afterInstantiateOrResume and apply.
	/// </summary>
	public void setActive(bool b)
	{
		if(b)
		{
			resume();
		}
		else
		{
			setSuspend();
		}
	}

	#region implemented abstract members of UIBase

	protected override void createObjects()
	{
		UnityEngine.Object res = UIResource.getResource(UIResource.NUM.LOGO_RES_START);

		_uiPresentBoxButton = new UIMenuButton(uiCanvas);
		_uiPresentBoxButton.setButtonType(UIMenuButton.BUTTON_TYPE.IMAGE_ONLY);
		addOptionalUIAndInstantiate(_uiPresentBoxButton);
		_uiPresentBoxButton.setImage(res);
		_uiPresentBoxButton.setUVPixel(CHIP_UV_X, CHIP_UV_Y, CHIP_SIZE, CHIP_SIZE);
		_uiPresentBoxButton.setSize(CHIP_SIZE, CHIP_SIZE);
		_uiPresentBoxButton.setOpenCloseAnimation(UIBase.OPEN_CLOSE_ANIMATION.FADE);
		_uiPresentBoxButton.setIndependentResumeFlag(true);
		_uiPresentBoxButton.setSuspendImmediately();

		_uiPresentBoxCountImage = new UIWrapImage(uiCanvas);
		addOptionalUIAndInstantiate(_uiPresentBoxCountImage);
		_uiPresentBoxCountImage.setImage(res);
		_uiPresentBoxCountImage.setUVPixel(COUNT_CHIP_UV_X, COUNT_CHIP_UV_Y, COUNT_CHIP_SIZE, COUNT_CHIP_SIZE);
		_uiPresentBoxCountImage.setSize(COUNT_CHIP_SIZE, COUNT_CHIP_SIZE);
		_uiPresentBoxCountImage.setOpenCloseAnimation(UIBase.OPEN_CLOSE_ANIMATION.FADE);
		_uiPresentBoxCountImage.setIndependentResumeFlag(true);
		_uiPresentBoxCountImage.setSuspendImmediately();

		_uiPresentBoxCountText = new UIWrapText(uiCanvas);
		addOptionalUIAndInstantiate(_uiPresentBoxCountText);
		_uiPresentBoxCountText.setColor(UIGlobal.NORMAL_TEXT_COLOR_WHITE);
		_uiPresentBoxCountText.setAnchor(UIAnchor.POSX.CENTER, UIAnchor.POSY.CENTER);
		_uiPresentBoxCountText.setOpenCloseAnimation(UIBase.OPEN_CLOSE_ANIMATION.FADE);
		_uiPresentBoxCountText.setIndependentResumeFlag(true);
		_uiPresentBoxCountText.setSuspendImmediately();

		locateObjects();
	}


	protected override void afterInstantiateOrResume(bool instantiate)
	{
		base.afterInstantiateOrResume(instantiate);



		// No else branch: when the count is not visible, the children stay suspended, as they were
		// created.
		if (_visiblePresentBoxCount)
		{
			_uiPresentBoxButton.resume();
			_uiPresentBoxCountImage.resume();
			_uiPresentBoxCountText.resume();
		}
	}



	protected override void updateNormal()
	{
		if (_visiblePresentBoxCount)
		{
			updatePresentBoxAnimation();
		}
	}

	#endregion

	private void locateObjects()
	{
		// x and y act as the top-left corner because children are positioned by centre. With x =
		// 100 and y = 200, the button centre is (136, 236) and the badge centre is (158, 206).
		int X = x + _uiPresentBoxButton.getWidth() /2;
		int Y = y + _uiPresentBoxButton.getHeight()/2;
		_uiPresentBoxButton.setPosition(X, Y);
		_uiPresentBoxCountImage.setPosition(X + COUNT_CHIP_DISPLAY_OFFSET_X, Y + COUNT_CHIP_DISPLAY_OFFSET_Y);
		_uiPresentBoxCountText.setPosition(X + COUNT_CHIP_DISPLAY_OFFSET_X, Y + COUNT_CHIP_DISPLAY_OFFSET_Y);
	}

	private void updatePresentBoxAnimation()
	{
		float t = UnityEngine.Time.time;
		// Dividing by 2 and taking the remainder mod 1 gives a phase in [0, 1) that repeats every
		// two seconds. At t = 5.0 the value is 2.5 and the phase is 0.5.
		float s = t / 2.0f;
		s = s % 1.0f;
		float a = LegacyUIUtil.BlinkAnim(s);
		// The image and text get the same alpha so that the badge blinks as one piece.
		_uiPresentBoxCountImage.setAlphaColor(a);
		_uiPresentBoxCountText.setAlphaColor(a);
	}
	
}

}
