/*
 * Loads Unity objects through ResourceManager.Load, keeps each returned IResource handle in a
 * cache list, and counts each pending load until its completion callback runs. The public Request
 * and RequestAndAutoUnload overloads forward to two private Request methods. Their flag decides
 * whether handles are unloaded and dropped from the cache right after the caller's callback.
 * Callers poll IsEmpty or GetRemainingCount to see when loading is finished, and UnloadAll
 * releases the handles still cached.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Briletro
{
    /// <summary>
    /// リソース読み込みビルダークラス.
    /// </summary>
    public class ResourceLoader
    {
        /// <summary>
        /// Handles are kept in request order, but auto-unloaded handles are removed, so the indices
        /// GetResource uses shift after such completions.
        /// </summary>
        private List<IResource> _cache;

        /// <summary>
        /// Rises by one per Load call and falls in each completion callback, so a multi-file
        /// request counts one per file.
        /// </summary>
        private int _requestCount;

        public delegate void SingleCompleteCallback(UnityEngine.Object res, Result result);

        public delegate void MultiCompleteCallback(UnityEngine.Object[] res, Result result);

        public ResourceLoader()
        {
            _cache = new List<IResource>();
        }

        public ResourceLoader(int capacity)
        {
            _cache = new List<IResource>(capacity);
        }

        /// <summary>
        /// 単一リソースのリクエスト.
        /// </summary>
        public void Request(string filename, SingleCompleteCallback callback)
        {
            Request(filename, callback, false);
        }

        /// <summary>
        /// 単一リソースのリクエストと、自動的な解放設定. 
        /// </summary>
        public void RequestAndAutoUnload(string filename, SingleCompleteCallback callback)
        {
            Request(filename, callback, true);
        }

        /// <summary>
        /// 複数リソースのリクエスト.
        /// </summary>
        public void Request(string[] filenames, MultiCompleteCallback callback)
        {
            Request(filenames, callback, false);
        }

        /// <summary>
        /// 複数リソースのリクエストと、自動的な解放設定.
        /// </summary>
        public void RequestAndAutoUnload(string[] filenames, MultiCompleteCallback callback)
        {
            Request(filenames, callback, true);
        }

        /// <summary>
        /// リクエストが残っているかどうか.
        /// </summary>
        public bool IsEmpty()
        {
            return _requestCount < 1;
        }

        /// <summary>
        /// 残っているリクエスト数を取得する.
        /// </summary>
        public int GetRemainingCount()
        {
            return _requestCount;
        }

        /// <summary>
        /// 読み込んだリソースを全て解放する.
        /// </summary>
        public void UnloadAll()
        {
            for (int i = 0, max = _cache.Count; i < max; i++)
            {
                var r = _cache[i];
                ResourceManager.UnloadImmidiate(r);
            }

            // Only the cache is cleared; _requestCount is not reset, so pending loads still count
            // down when their callbacks run.
            _cache.Clear();
        }

        public IResource GetResource(int index)
        {
            return _cache[index];
        }

        /// <summary>
        /// 単一リソースのリクエスト.
        /// </summary>
        private void Request(string filename, SingleCompleteCallback callback, bool autoUnload)
        {
            // Declared before the call so the completion lambda can capture the handle Load
            // returns and unload that same handle.
            IResource res = null;
            res = ResourceManager.Load(filename, (param, resource, result) =>
            {
                if (callback != null)
                {
                    callback(resource, result);
                }

                if (autoUnload)
                {
                    ResourceManager.UnloadImmidiate(res);
                    _cache.Remove(res);
                }

                // Decremented after the caller's callback and any unload, so IsEmpty stays false
                // while the callback runs.
                _requestCount--;
            });

            _cache.Add(res);
            _requestCount++;
        }

        /// <summary>
        /// 複数リソースのリクエスト.
        /// </summary>
        private void Request(string[] filenames, MultiCompleteCallback callback, bool autoUnload)
        {
            var res = new UnityEngine.Object[filenames.Length];
            var handles = new IResource[filenames.Length];
            // Shared by every completion lambda of this request, so results fill slots in
            // completion order, not file order: for files a, b, c finishing as c, a, b, the
            // callback gets [c, a, b].
            int count = 0;

            for (int i = 0; i < res.Length; i++)
            {
                IResource r = null;
                r = ResourceManager.Load(filenames[i], (param, resource, result) =>
                {
                    res[count++] = resource;

                    // Only the completion that fills the last slot invokes the callback, and it
                    // passes that final load's result alone.
                    if (res.Length == count)
                    {
                        if (callback != null)
                        {
                            callback(res, result);
                        }

                        if (autoUnload)
                        {
                            foreach (var data in handles)
                            {
                                ResourceManager.UnloadImmidiate(data);
                                _cache.Remove(data);
                            }
                        }
                    }

                    _requestCount--;
                });

                // Stored by file index so auto unload can release every handle of the batch.
                handles[i] = r;
                _cache.Add(r);
                _requestCount++;
            }
        }
    }
}
