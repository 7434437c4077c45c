/*
 * Keeps a list of partners met in play, each with an id, contact type, last play time and name,
 * capped at ContactUpperLimit. Save writes two header ints and then, per entry, an int id, one
 * byte of type and a long of ticks. LoadBinary reads that layout back through AddContact with
 * empty names, and FromPacket fills the names later; IsReady reports whether all of them are
 * filled. _changed is set by adds and removals so callers can tell when to save.
 */
using System;
using System.Collections.Generic;
using Briletro;

namespace Briletro {
public class UserContactListData {
  /// <summary>
  /// Written as the first int of every saved block.
  /// </summary>
  private const int Signature = 1953394531;
  public const int ContactUpperLimit = 50;

  /// <summary>
  /// A stored version other than this makes LoadBinary return false with the list left empty.
  /// </summary>
  int Version = 1;
  public List<ContactListDataElement> contactList = new List<ContactListDataElement>();

  private bool _changed = false;

  // 編集したか調べる
  public bool HasChanged() {
    return _changed;
  }

  public bool LoadBinary(byte[] data) {
    // Clearing first means a failed or empty load leaves no stale entries.
    contactList.Clear();
    if (data == null || data.Length == 0) return false;

    ByteArrayInputStream inStream = new ByteArrayInputStream(data);
    int signature = inStream.ReadInt();
    int version = inStream.ReadInt();
    if (version != Version) {
      return false;
    }

    int partnerId = 0;
    byte type = 0;
    long time = 0;

    // Records are read until the stream ends; each one is 13 bytes (4 + 1 + 8).
    while (!inStream.Eof()) {
      //PartnerId
      partnerId = inStream.ReadInt();
      // type
      type = inStream.ReadByte();
      //time
      time = inStream.ReadLong();

      ContactListDataElement element = new ContactListDataElement(partnerId, string.Empty, (ContactListDataElement.ContactType)type, new DateTime(time, System.DateTimeKind.Utc));
      // Going through AddContact means a repeated id keeps only the later record, and _changed
      // becomes true even on a plain load.
      AddContact(element);
    }

    return true;
  }

  public void Save(ByteArrayOutputStream stream) {
    stream.WriteInt(Signature);
    stream.WriteInt(Version);

    int Count = contactList.Count;
    ContactListDataElement data;
    for (int i = 0; i < Count; i++) {
      // The field order must match the reads in LoadBinary.
      data = contactList[i];
      // partnerId
      stream.WriteInt(data.PartnerId);
      // Type
      stream.WriteByte((byte)data.Type);
      // time
      stream.WriteLong(data.lastPlayTime.Ticks);
    }
  }

  public bool IsContains(int partnerId) {
    bool ret = false;
    for (int i = contactList.Count, j = 0; j < i; j++) {
      if (contactList[j].PartnerId == partnerId) {
        ret = true;
        break;
      }
    }
    return ret;
  }


  //名前が取れてるかどうか？
  public bool IsReady() {
    // An empty list counts as ready.
    bool ret = true;
    for (int i = contactList.Count, j = 0; j < i; j++) {
      if (string.IsNullOrEmpty(contactList[j].Name)) {
        ret = false;
        break;
      }
    }
    return ret;
  }

  public void AddContact(ContactListDataElement data) {
    // A match has already been moved to the end with the new data, so only the flag remains to
    // set.
    if (CheckExistSamePartnerID(data)) {
      _changed = true;
      return;
    }
    // At the cap the oldest entry is replaced: with 50 entries, adding a new
    // partner drops entry 0 and appends.
    if (contactList.Count == ContactUpperLimit) {
      contactList.RemoveAt(0);
      contactList.Add(data);
      _changed = true;
    }
    else {
      contactList.Add(data);
      _changed = true;
    }
  }


  public void AddContact(int partnerId, string name, ContactListDataElement.ContactType type, DateTime playTime) {
    ContactListDataElement data = new ContactListDataElement(partnerId, name, type, playTime);
    AddContact(data);
  }




  //=================================================
  //                Update DataFromPacket
  //=================================================
  public void FromPacket(CommunityContactBlockEvent packet) {
    if (packet.Result != CommunityContactBlockEvent.ResultType.Success) {
      ValidateContactData();
      return;
    }

    for (int i = 0; i < packet.CharacterList.Length; i++) {
      UpdateContactName(packet.CharacterList[i].characterId, packet.CharacterList[i].characterName);
    }
  }

  private void UpdateContactName(int partnerId, string name) {
    for (int i = contactList.Count, j = 0; j < i; j++) {
      if (contactList[j].PartnerId == partnerId) {
        if (!string.IsNullOrEmpty(name)) {
          contactList[j].Name = name;
        }
        else {
          // A returned character with a null or empty name drops the contact; the break avoids
          // walking the shifted indices.
          RemoveContactByIndex(j);
        }
        break;
      }
    }
  }

  public void RemoveContact(int partnerId) {
    for (int i = contactList.Count, j = 0; j < i; j++) {
      if (contactList[j].PartnerId == partnerId) {
        contactList.RemoveAt(j);
        break;
      }
    }
  }

  private void RemoveContactByIndex(int index) {
    contactList.RemoveAt(index);
  }


  private bool CheckExistSamePartnerID(ContactListDataElement data) {
    //最新の情報に更新するために古いデータを消して最後に追加する
    for (int i = contactList.Count, j = 0; j < i; j++) {
      if (contactList[j].PartnerId == data.PartnerId) {
        // Removing and then appending keeps the list ordered oldest first, so index 0 is the one
        // evicted at the cap.
        contactList.RemoveAt(j);
        contactList.Add(data);
        return true;
      }
    }
    return false;
  }

  private void ValidateContactData() {
    // A list over the cap is cleared entirely rather than trimmed.
    if (ContactUpperLimit < contactList.Count) {
      contactList.Clear();
      _changed = true;
      return;
    }

    // The loop walks backwards so RemoveAt never shifts entries not yet visited; a loaded type
    // byte of 8 or more is dropped.
    for (int i = contactList.Count - 1; i >= 0; i--) {
      var type = contactList[i].Type;
      if ((byte)type >= (byte)ContactListDataElement.ContactType.Num) {
        RemoveContactByIndex(i);
        _changed = true;
      }
    }
  }
}

public class ContactListDataElement {
  /// <summary>
  /// It is backed by a byte to match the single type byte written per entry; Num (8) counts the
  /// types and is not itself one.
  /// </summary>
  public enum ContactType : byte {
    Battle,         // バトル
    Party,          // パーティー
    GroupFinder,    // GroupFinder
    GroupBattle,    // GroupBattle
    Duel,           // PVP
    Trade,          // トレード
    LikeFrom,       // いいねして来た人
    LikeTo,         // いいねした人
    Num,
  };

  public int PartnerId;
  public string Name;
  public ContactType Type;
  public DateTime lastPlayTime;

  public ContactListDataElement() {
  }

  public ContactListDataElement(int partnerID, string name, ContactType type, DateTime time) {
    PartnerId = partnerID;
    Name = name;
    Type = type;
    lastPlayTime = time;
  }

  public void UpdateData(ContactListDataElement data) {
    this.PartnerId = data.PartnerId;
    Name = data.Name;
    Type = data.Type;
    this.lastPlayTime = data.lastPlayTime;
  }
}
} // namespace Briletro
