/*
 * Lists the saved equipment templates as buttons, or a single message line when there are none.
 * Update passes the pressed button's position, which is the template's index in the array, to
 * pointerUpCallBack.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 装備テンプレート一覧: one button per preset the server keeps (EquipTemplate0...); a tap puts
	/// the preset on (pointerUpCallBack).
	/// </summary>
	public class UIEquipTemplateMenu : StatusMenuPanel
	{
		public delegate void OnPointerUpCallBack(int index);

		public OnPointerUpCallBack pointerUpCallBack;

		private StatusMenuContext _menuContext;

		public UIEquipTemplateMenu(Transform parent, StatusMenuContext menuContext, LegacyUICreator uiCreator)
			: base(parent, "EquipTemplateMenu", menuContext.message.statusMenuMessage.GetMessage(13), 540f, 540f, uiCreator)
		{
			_menuContext = menuContext;
		}

		public void SetTemplates(EquipTemplate[] templates)
		{
			Clear();
			// Null and empty are handled alike: only a text line is added, so no template index
			// can be reported.
			if (templates == null || templates.Length == 0)
			{
				AddLine(_menuContext.message.statusMenuMessage.GetMessage(12));
				return;
			}
			for (int i = 0; i < templates.Length; i++)
			{
				AddButton("EquipTemplate" + i, templates[i].TemplateName);
			}
		}

		public void Update()
		{
			int pushed = GetPushedButtonIndex();
			// Unlike the equip menus, the sound plays only when a callback is set to receive the
			// press.
			if (pushed >= 0 && pointerUpCallBack != null)
			{
				SoundManager.PlaySE(1004);
				pointerUpCallBack(pushed);
			}
		}
	}
}
