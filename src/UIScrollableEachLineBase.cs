using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	public class UIScrollableEachLineBase : UIBase
	{
	}
}
