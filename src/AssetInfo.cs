/*
 * Holds one asset's name, manifest hash, content hash and size. It also holds a download-request
 * flag, stamped with the Unity game time of its last change.
 */
using UnityEngine;

namespace Briletro
{
    public class AssetInfo
    {
        public string assetName;
        public MD5Hash manifestAssetHash;
        public MD5Hash assetHash;
        public int assetSize;

        private bool _downloadReq;
        /// <summary>
        /// A negative value means SetDownloadReq has never been called. Time.time is never
        /// negative, so any call moves this value out of that range.
        /// </summary>
        private float _lastDownloadReqTime = -1.0f;

        public AssetInfo(string assetName, MD5Hash manifestAssetHash, int assetSize)
        {
            this.assetName = assetName;
            this.manifestAssetHash = manifestAssetHash;
            this.assetSize = assetSize;
        }

        /// <summary>
        /// Used when only the name is known: the hash is all zeros and the size is zero.
        /// </summary>
        public AssetInfo(string assetName) : this(assetName, new MD5Hash(0, 0, 0, 0), 0)
        {
        }

        public void SetDownloadReq(bool b)
        {
            _downloadReq = b;
            _lastDownloadReqTime = Time.time;
        }

        public bool IsDownloadReq()
        {
            return _downloadReq;
        }

        public bool IsDownloadCheck()
        {
            // True until the first SetDownloadReq call, whatever value that call passes.
            return _lastDownloadReqTime < 0.0f;
        }
    }
}
