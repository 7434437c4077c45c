/*
 * Parses a binary animation-group resource into an array of group records and finds records by id.
 * Load takes a Unity TextAsset and passes its bytes to LoadBinary, which checks a signature and a
 * version before reading records. A wrong resource type or a mismatch makes Unload leave an empty
 * array. GetGroup binary-searches that array, so the records must be stored in ascending id order.
 * AnimationData pairs an AnimationState with its state name and the name's Animator hash.
 */
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// アニメーショングループデータ
    /// </summary>
    public class AnimationGroupData
    {
        /// <summary>
        /// Sets how many name slots each group has, and so how many names LoadBinary reads per
        /// record; with 1, each record holds exactly one name.
        /// </summary>
        public const int AnimationGroupMax = 1;

        public int id;
        public string[] animNames = new string[AnimationGroupMax];
        public int[] animNameHashes = new int[AnimationGroupMax];
        public int nextId;
        public bool isLoop;
        /// <summary>
        /// Counts the non-empty names found at load time; an empty name leaves its hash at 0 and is
        /// not counted.
        /// </summary>
        public int num;

        public int GetHash(int index)
        {
            return index >= animNameHashes.Length ? 0 : animNameHashes[index];
        }

        public string GetName(int index)
        {
            return index >= animNames.Length ? string.Empty : animNames[index];
        }
    }

    /// <summary>
    /// アニメーショングループリソース
    /// </summary>
    public class AnimationGroupList
    {
        public const int Signature = ('i' << 24) | ('n' << 16) | ('a' << 8) | ('g');
        public const int Version = 1;

        public AnimationGroupData[] groups;

        public bool Load(Object res)
        {
            var ta = res as TextAsset;
            if (ta == null) {
                Unload();
                return false;
            }
            return LoadBinary(ta.bytes);
        }

        public bool LoadBinary(byte[] data)
        {
            var stream = new ByteArrayInputStream(data);
            // The first int must equal Signature and the second must equal Version; a mismatch on
            // either discards any groups loaded earlier.
            var sig = stream.ReadInt();
            if (sig != Signature) {
                Unload();
                return false;
            }

            var version = stream.ReadInt();
            if (version != Version) {
                Unload();
                return false;
            }

            var num = stream.ReadInt();
            groups = new AnimationGroupData[num];
            for (int i = 0; i < groups.Length; ++i) {
                var group = new AnimationGroupData();

                // Each record is read in a fixed order: id, then the names, then nextId, then
                // isLoop.
                group.id = stream.ReadInt();
                for (int j = 0; j < group.animNames.Length; ++j) {
                    group.animNames[j] = stream.ReadCompressedUTF8();
                    if (group.animNames[j].Length > 0) {
                        group.animNameHashes[j] = Animator.StringToHash(group.animNames[j]);
                        group.num += 1;
                    }
                }
                group.nextId = stream.ReadInt();
                group.isLoop = stream.ReadBool();

                groups[i] = group;
            }

            return true;
        }

        public void Unload()
        {
            groups = new AnimationGroupData[0];
        }

        /// <summary>
        /// Binary search that is only correct when ids ascend. Example with ids 3, 7, 9, searching
        /// for 8: mid 1 (7) moves begin to 2, mid 2 (9) moves end to 2, the loop ends and null is
        /// returned.
        /// </summary>
        public AnimationGroupData GetGroup(int id)
        {
            int begin = 0;
            int end = groups.Length;
            while (begin < end) {
                var mid = (begin + end) / 2;
                var midId = groups[mid].id;

                if (id < midId) {
                    end = mid;
                }
                else if (id > midId) {
                    begin = mid + 1;
                }
                else {
                    return groups[mid];
                }
            }
            return null;
        }
    }

    public class AnimationData
    {
        public AnimationState state;
        public string stateName;
        public int stateNameHash;

        public AnimationData(AnimationState state, string stateName)
        {
            this.state = state;
            this.stateName = stateName;
            this.stateNameHash = Animator.StringToHash(stateName);
        }
    }
}
