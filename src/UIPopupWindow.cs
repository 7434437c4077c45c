using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	public class UIPopupWindow : UIControllable
	{
	}
}
