/*
 * Keeps a map from asset name to MD5 hash, and reads or writes it as a flat binary record. The
 * record is a signature int, a version int and an entry count, then for each entry a compressed
 * UTF-8 name followed by the hash's four uints. SetHash and Clear raise a dirty flag, which the
 * owner checks with HasChanged and resets with ClearChanged. Loading leaves that flag as it is.
 */
using System;
using System.Collections.Generic;

namespace Briletro
{
    public class AssetLocalSingleManifest
    {
        public const int Signature = 0x73666D6C;
        public const int Version = 1;

        private bool _changed;
        private Dictionary<string, MD5Hash> _manifests = new Dictionary<string, MD5Hash>();

        public AssetLocalSingleManifest()
        {
        }

        public bool LoadBinary(byte[] data)
        {
            // The map is cleared before validation, so a null, empty or wrong-version buffer
            // leaves it empty rather than holding stale entries.
            _manifests.Clear();

            if (data == null || data.Length == 0)
            {
                return false;
            }

            ByteArrayInputStream stream = new ByteArrayInputStream(data);

            // The leading signature word is read only to move past it; the version is the next
            // int.
            stream.ReadInt();
            int version = stream.ReadInt();
            if (version != Version)
            {
                return false;
            }

            int manifestCount = stream.ReadInt();
            for (int i = 0; i < manifestCount; i++)
            {
                string key = stream.ReadCompressedUTF8();
                uint hash0 = stream.ReadUInt();
                uint hash1 = stream.ReadUInt();
                uint hash2 = stream.ReadUInt();
                uint hash3 = stream.ReadUInt();
                // Indexer assignment lets a later duplicate key overwrite an earlier one instead
                // of throwing.
                _manifests[key] = new MD5Hash(hash0, hash1, hash2, hash3);
            }

            return true;
        }

        public void Save(ByteArrayOutputStream stream)
        {
            stream.WriteInt(Signature);
            stream.WriteInt(Version);

            // Entries are written in dictionary enumeration order. LoadBinary does not depend on
            // that order, because it rebuilds a map.
            stream.WriteInt(_manifests.Count);
            foreach (var kvp in _manifests)
            {
                stream.WriteCompressedUTF8(kvp.Key);
                stream.WriteUInt(kvp.Value.hash0);
                stream.WriteUInt(kvp.Value.hash1);
                stream.WriteUInt(kvp.Value.hash2);
                stream.WriteUInt(kvp.Value.hash3);
            }
        }

        public MD5Hash GetHash(string assetName)
        {
            MD5Hash assetHash;
            if (_manifests.TryGetValue(assetName, out assetHash))
            {
                return assetHash;
            }
            else
            {
                // An unknown name yields MD5Hash.Empty rather than an exception, so callers
                // compare against it to detect a missing entry.
                return MD5Hash.Empty;
            }
        }

        public void SetHash(string assetName, MD5Hash assetHash)
        {
            _manifests[assetName] = assetHash;
            _changed = true;
        }

        public void Clear()
        {
            _manifests.Clear();
            // Marked as changed so that HasChanged also reports a manifest that was emptied.
            _changed = true;
        }

        public bool HasChanged()
        {
            return _changed;
        }

        public void ClearChanged()
        {
            _changed = false;
        }
    }
}
