/*
 * Builds a background strip for a menu as an animation container that slides in from the left,
 * anchored at the top-left, holding a nine-patch image taken from the shared UI resource. The
 * image is rotated 180 degrees, made partly transparent, and sized to match the container. The
 * strip starts hidden. Show and Close run the container's open and close animations, and Destroy
 * releases both objects.
 */
using UnityEngine;
using Briletro;

public class UICameraSnapMenuBackground {
	private LegacyUIRawImage   Image;
	private LegacyUIAnimationObject   Anim;

	public UICameraSnapMenuBackground(RectTransform _parent, string _parentName) {
		Destroy();
		Anim = new LegacyUIAnimationObject(_parent, _parentName);
		Anim.SetAnchor(RectTransformAnchor.Top_Left);
		Anim.SetPosition(52, -108);
		Anim.SetAnimationType(LegacyUIAnimationObject.AnimationType.SlideInFromLeft);
		Anim.SetSize(440, 88);
		Object res = UIResource.getResource(UIResource.NUM.LOGO_RES_START);
		Image = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch);
		// Parenting the image to the animation object's transform makes it move with the slide
		// animation.
		Image.SetParent(Anim.GetTransform());
		Image.SetAnchor(RectTransformAnchor.Right);
		Image.SetImage(res);
		Image.SetUVPixel(952, 80, 64, 168);
		Image.SetPosition(-64f, 0f);
		Image.SetNinePatchBorder(56, 0f, 0f, 0f);
		Image.SetAlphaColor(UIChatLogDefine.CHAT_LOG_WINDOW_BACKGROUND_IMAGE_TRANSPARENCY);
		Image.SetRotation(180f);
		Image.SetSize(440,88);
		// Both objects start inactive, so the strip stays hidden until the caller activates it.
		SetActive(false);
	}
	
	public Transform GetTransform(){
		return Anim.GetTransform();
	}
	
	public void SetActive(bool _enable){
		Image.SetActive(_enable);
		Anim.SetActive(_enable);
	}
	
	public void Show(){
		Anim.StartOpenAnimation();
	}

	public void Close(){
		Anim.StartCloseAnimation();
	}

	public bool IsAnimation(){
		return Anim.IsAnimation();
	}
	
	/// <summary>
	/// The null checks and the resets to null let Destroy run more than once without touching
	/// released objects.
	/// </summary>
	public void Destroy(){
		if(Image != null){
			Image.Destroy();
			Image = null;
		}
		
		if(Anim != null){
			Anim.Destroy();
			Anim = null;
		}
	}
}
