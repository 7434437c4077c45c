/*
 * Holds the player's block list as partner id and name pairs, capped at BlockUpperLimit. Adds are
 * ignored if the id is already present or the list is at the limit. FromPacket replaces both the
 * limit and the whole list from a server event.
 */
using System.Collections.Generic;
using Briletro;

namespace Briletro {
public class UserBlockListData {
  /// <summary>
  /// Starts at 50 until FromPacket overwrites it with the packet's value.
  /// </summary>
  public int BlockUpperLimit = 50;

  public List<BlockListDataElement> blockList = new List<BlockListDataElement>();

  public UserBlockListData() { }


  public void AddBlockData(BlockListDataElement data) {
    if (IsContains(data.PartnerId)) return;

    // At the limit a new entry is dropped; older entries are never evicted.
    if (blockList.Count == BlockUpperLimit) {
      return;
    }

    blockList.Add(data);
  }

  public void AddBlockData(CommunityContactBlockParameter param) {
    if (IsContains(param.characterId)) return;

    if (blockList.Count == BlockUpperLimit) {
      return;
    }
    blockList.Add(new BlockListDataElement(param));
  }


  public void RemoveBlockData(int partnerId) {
    // The count is captured once, which is sound only because the loop returns right after
    // RemoveAt.
    for (int i = blockList.Count, j = 0; j < i; j++) {
      if (blockList[j].PartnerId == partnerId) {
        blockList.RemoveAt(j);
        return;
      }
    }
  }


  public bool IsContains(int partnerId) {
    for (int i = blockList.Count, j = 0; j < i; j++) {
      if (blockList[j].PartnerId == partnerId) {
        return true;
      }
    }
    return false;
  }




  //=================================================
  //                Update DataFromPacket
  //=================================================

  public void FromPacket(CommunityContactBlockEvent packet) {
    BlockUpperLimit = packet.BlockUpperLimit;
    blockList.Clear();
    // With no character list the block list stays empty, but the new limit still applies.
    if (packet.CharacterList == null) return;
    for (int i = 0; i < packet.CharacterList.Length; i++) {
      BlockListDataElement element = new BlockListDataElement(packet.CharacterList[i]);
      blockList.Add(element);
    }
  }
}

public class BlockListDataElement {
  public int PartnerId;
  public string Name;

  public BlockListDataElement(int partnerID, string name) {
    PartnerId = partnerID;
    Name = name;
  }

  public BlockListDataElement(CommunityContactBlockParameter param) {
    PartnerId = param.characterId;
    Name = param.characterName;
  }
}
} // namespace Briletro
