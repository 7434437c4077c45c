using UnityEngine;

namespace Briletro
{
	public class FriendMenuData
	{
	    public FriendState friendState;
	    public int FriendId;
	    public int CharacterId;
	    public string Name;
	    public bool isBlock;
	    /// <summary>
	    /// Defaults to None until a popup button is pressed and recorded here.
	    /// </summary>
	    public FriendPopupButtonType pushedButtonType = FriendPopupButtonType.None;
	}
}
