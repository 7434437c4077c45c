using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	public class UIWrapText : UIBase
	{
	}
}
