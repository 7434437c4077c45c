using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	public class Message
	{
	}
}
