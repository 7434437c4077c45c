/*
 * Provides file access in three parts. FileIO owns at most one FileStream at a time and does
 * synchronous and Begin/End asynchronous I/O. Static helpers copy, move and delete files and
 * directories. FileManager hands out integer ids, records each id in a list and appends requests
 * to a FIFO queue. Each Update call runs the oldest request, which looks its id up again, calls
 * that id's FileIO and reports a Result through the caller's callback. Initialize must run before
 * any other FileManager call, because it creates the list and the queue.
 */
using System;
using System.IO;
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// ファイル入出力
    /// </summary>
    public class FileIO
    {
        /// <summary>
        /// GetDevicePath indexes this table by the integer value of FileDevice, so the entry order
        /// has to follow that enum's values. Each prefix ends with a slash, so a file name is
        /// appended directly.
        /// </summary>
        private static readonly string[] DevicePathTable =
        {
            Application.dataPath + "/",                         // disc
            Application.dataPath + "/",                         // media
            Application.persistentDataPath + "/",               // data
            Application.persistentDataPath + "/",               // home
            Application.streamingAssetsPath + "/"               // assets
        };

        /// <summary>
        /// Indexed by the integer value of FileOpen inside Open's try block, so a value past the
        /// third entry yields Failed rather than an escaping exception.
        /// </summary>
        private static readonly FileMode[] OpenTable =
        {
            FileMode.Open, FileMode.Create, FileMode.Append
        };

        /// <summary>
        /// Works like OpenTable, for FileSeek values in Seek.
        /// </summary>
        private static readonly SeekOrigin[] SeekTable =
        {
            SeekOrigin.Begin, SeekOrigin.Current, SeekOrigin.End
        };

        /// <summary>
        /// Null whenever no file is open. Read, Write, Seek and Size then hit a null reference
        /// inside their try blocks and report Failed or 0.
        /// </summary>
        private FileStream _stream = null;
        private int _lastReadBytes = 0;

        /// <summary>
        /// Bytes read by the last Read call; 0 when it failed.
        /// </summary>
        internal int LastReadBytes { get { return _lastReadBytes; } }


		// ----------------------------------------- //
		// public
		// ----------------------------------------- //
		/// <summary>
		/// ファイルを開く
		/// </summary>
		public Result Open(string fullpath, FileOpen flags)
        {
            // A second Open without a Close in between fails rather than replacing the stream.
            if (_stream != null) {
                return new Result(ResultCode.Failed);
            }

            // ファイル存在確認
            try {
                if (flags == FileOpen.Read) {
                    // Only read mode requires the file to exist beforehand; other modes leave
                    // creation to the FileMode taken from OpenTable.
                    if (!System.IO.File.Exists(fullpath)) {
                        return new Result(ResultCode.Failed);
                    }
                }
                FileAccess access;
                if (flags == FileOpen.Read) {
                    access = FileAccess.Read;
                }
                else if (flags == FileOpen.Write) {
                    access = FileAccess.Write;
                }
                else if (flags == FileOpen.ReadWrite) {
                    access = FileAccess.Write;
                }
                else {
                    access = FileAccess.ReadWrite;
                }
                // FileShare.None stops any other handle, including another FileIO, from opening
                // the same file until this one is closed. Constructor errors such as a missing
                // directory or denied access land in the catch and return Failed.
                _stream = new FileStream(fullpath, OpenTable[(int)flags], access, FileShare.None);
            }
            catch (Exception) {
                return new Result(ResultCode.Failed);
            }

            return new Result(ResultCode.Success);
        }

        /// <summary>
        /// ファイルを開く
        /// </summary>
        public Result Open(FileDevice device, string filename, FileOpen flags)
        {
            // The device prefix is joined to filename unchanged, so filename is taken relative to
            // that device's root.
            var path = GetDevicePath(device) + filename;
            return Open(path, flags);
        }

        /// <summary>
        /// ファイルを閉じる
        /// </summary>
        public Result Close()
        {
            // Close also returns Success when nothing is open, so a second call returns Success
            // too.
            if (_stream != null) {
                var stream = _stream;
                _stream = null;	// Dispose() が失敗した場合も使用不可にする
                try {
                    stream.Dispose();
                }
                catch (Exception) {
                    return new Result(ResultCode.Failed);
                }
            }

            return new Result(ResultCode.Success);
        }

        /// <summary>
        /// ファイルを読み込む
        /// </summary>
        public Result Read(byte[] buffer, int bytes)
        {
            // Reset before the read, so a failure, including a read with no file open, leaves
            // LastReadBytes at 0.
            _lastReadBytes = 0;
            try {
                // The count actually read is kept in LastReadBytes; a short read near end of file
                // still reports Success.
                _lastReadBytes = _stream.Read(buffer, 0, bytes);
            }
            catch (Exception) {
                return new Result(ResultCode.Failed);
            }

            return new Result(ResultCode.Success);
        }

        /// <summary>
        /// ファイルを非同期で読み込む
        /// </summary>
        public System.IAsyncResult ReadAsync(byte[] buffer, int bytes)
        {
            try {
                // The stream itself is the state object, so EndReadCallback completes the read on
                // the stream it began on, even after Close clears _stream. Null is returned when
                // the call throws.
                return _stream.BeginRead(buffer, 0, bytes, EndReadCallback, _stream);
            }
            catch (Exception) {
                return null;
            }
        }

        /// <summary>
        /// ファイルを書き込む
        /// </summary>
        public Result Write(byte[] buffer, int bytes)
        {
            try {
                // FileStream.Write writes the whole count or throws, so Success here means all
                // bytes were written.
                _stream.Write(buffer, 0, bytes);
            }
            catch (Exception) {
                return new Result(ResultCode.Failed);
            }

            return new Result(ResultCode.Success);
        }

        /// <summary>
        /// ファイルを非同期で書き込む
        /// </summary>
        public System.IAsyncResult WriteAsync(byte[] buffer, int bytes)
        {
            try {
                return _stream.BeginWrite(buffer, 0, bytes, EndWriteCallback, _stream);
            }
            catch (Exception) {
                return null;
            }
        }

        /// <summary>
        /// ファイルポインタを移動
        /// </summary>
        public Result Seek(long offset, FileSeek whence)
        {
            try {
                // offset is taken relative to the origin chosen from SeekTable; the new position
                // is not returned.
                _stream.Seek(offset, SeekTable[(int)whence]);
            }
            catch (Exception) {
                return new Result(ResultCode.Failed);
            }

            return new Result(ResultCode.Success);
        }

        /// <summary>
        /// ファイルサイズを取得
        /// </summary>
        public long Size()
        {
            try {
                // 0 stands both for an empty file and for any failure, including when nothing is
                // open.
                return _stream.Length;
            }
            catch (Exception) {
                return 0;
            }
        }

        /// <summary>
        /// デバイスのパスを取得
        /// </summary>
        public static string GetDevicePath(FileDevice device)
        {
            return DevicePathTable[(int)device];
        }

        /// <summary>
        /// ディレクトリの内容を列挙
        /// </summary>
        public static void EnumDirectory(FileDevice device, string filename, FileEnumDirectoryCallback callback, object param)
        {
            // There is no try block here, so an exception from listing, such as a missing path,
            // reaches the caller. The callback gets every subdirectory first and then every file,
            // each with the same param.
            var path = GetDevicePath(device) + filename;
            var info = new System.IO.DirectoryInfo(path);

            foreach (var dirInfo in info.GetDirectories()) {
                callback(dirInfo, param);
            }
            foreach (var fileInfo in info.GetFiles()) {
                callback(fileInfo, param);
            }
        }

        /// <summary>
        /// ファイルをコピー
        /// </summary>
        public static Result Copy(string sourceFileName, string destFileName, bool overwrite)
        {
            try {
                // With overwrite false, an existing destination makes the copy throw, and that is
                // reported as Failed.
                System.IO.File.Copy(sourceFileName, destFileName, overwrite);
            }
            catch (Exception) {
                return new Result(ResultCode.Failed);
            }
            return new Result(ResultCode.Success); ;
        }

        /// <summary>
        /// ファイルを移動
        /// </summary>
        public static Result Move(string sourceFileName, string destFileName)
        {
            try {
                System.IO.File.Move(sourceFileName, destFileName);
            }
            catch (Exception) {
                return new Result(ResultCode.Failed);
            }
            return new Result(ResultCode.Success);
        }

        /// <summary>
        /// ファイルを削除
        /// </summary>
        public static Result Delete(string path)
        {
            try {
                System.IO.File.Delete(path);
            }
            catch (Exception) {
                return new Result(ResultCode.Failed);
            }
            return new Result(ResultCode.Success);
        }

        /// <summary>
        /// ディレクトリを作成
        /// </summary>
        public static Result CreateDirectory(string path)
        {
            try {
                // Directory.CreateDirectory also creates missing parent directories and succeeds
                // when the directory already exists. Denied access is reported apart from other
                // failures.
                System.IO.Directory.CreateDirectory(path);
            }
            catch (System.UnauthorizedAccessException) {
                return new Result(ResultCode.UnauthorizedAccess);
            }
            catch (Exception) {
                return new Result(ResultCode.Failed);
            }
            return new Result(ResultCode.Success);
        }

        /// <summary>
        /// ディレクトリを再帰的に削除
        /// </summary>
        public static Result DeleteDirectoryRecursive(string path)
        {
            try {
                // The true argument deletes all contents as well, not only an empty directory.
                System.IO.Directory.Delete(path, true);
            }
            catch (Exception) {
                return new Result(ResultCode.Failed);
            }
            return new Result(ResultCode.Success);
        }



        // ----------------------------------------- //
        // private
        // ----------------------------------------- //
        /// <summary>
        /// 非同期読み込み完了
        /// </summary>
        private static void EndReadCallback(System.IAsyncResult result)
        {
            // EndRead completes a BeginRead. Its byte count is not stored, so LastReadBytes does
            // not reflect asynchronous reads.
            FileStream stream = result.AsyncState as FileStream;
            stream.EndRead(result);
        }

        /// <summary>
        /// 非同期書き込み完了
        /// </summary>
        private static void EndWriteCallback(System.IAsyncResult result)
        {
            // EndWrite completes the BeginWrite started by WriteAsync.
            FileStream stream = result.AsyncState as FileStream;
            stream.EndWrite(result);
        }
    }

    /// <summary>
    /// ファイル管理
    /// </summary>
    public static class FileManager
    {
        /// <summary>
        /// 無効な FileId
        /// </summary>
        public const int InvalidFileId = 0;

        /// <summary>
        /// The next id to hand out. Initialize sets it to 1, so the first Open returns 1 and
        /// InvalidFileId (0) is never issued; each Open then increments it: 1, 2, 3.
        /// </summary>
        private static int _fileId = 0;

        /// <summary>
        /// Per-id record. file is created by the open request, requestCount counts queued requests
        /// for IsBusy, and valid is cleared on close.
        /// </summary>
        private class FileInfo
        {
            public FileIO file = null;
            public int id = InvalidFileId;
            public int requestCount = 0;
            public bool valid = false;
        }
        private static System.Collections.Generic.List<FileInfo> _list;

        /// <summary>
        /// Base of every queued request. Construction counts the request against its id, and
        /// Complete releases that count after Update has run it.
        /// </summary>
        private class FileRequestAsync
        {
            protected int fileId;

            public FileRequestAsync(int fileId)
            {
                this.fileId = fileId;

                var fileInfo = FileManager.GetFileInfo(fileId);
                // Ids missing from the list, such as closed ones, are not counted, and their
                // requests later run to Failed.
                if (fileInfo != null) {
                    fileInfo.requestCount++;
                }
            }
            virtual public void Execute() { }
            public void Complete()
            {
                var fileInfo = FileManager.GetFileInfo(fileId);
                if (fileInfo != null) {
                    fileInfo.requestCount--;
                }
            }
        }
        private static System.Collections.Generic.List<FileRequestAsync> _requestQueue;


        /// <summary>
        /// Must run before any other FileManager method. Calling it again discards all records and
        /// pending requests and restarts ids at 1.
        /// </summary>
        public static void Initialize()
        {
            _fileId = 1;
            _list = new System.Collections.Generic.List<FileInfo>();
            _requestQueue = new System.Collections.Generic.List<FileRequestAsync>();
        }

        public static void Terminate()
        {
        }

        public static void Update()
        {
            // At most one request runs per call, oldest first, so a caller must keep calling
            // Update until its callback fires. The callback runs inside Execute, before Complete,
            // so IsBusy still counts the running request during the callback.
            if (_requestQueue.Count > 0) {
                var requestAsync = _requestQueue[0];
                requestAsync.Execute();
                requestAsync.Complete();
                // Removal happens after Execute, so a request queued from inside a callback goes
                // behind this one and waits for a later Update.
                _requestQueue.RemoveAt(0);
            }
        }

        public static bool IsValid(int fileId)
        {
            // Linear search by id; an id that is not listed, including a closed one, gives false.
            for (int i = 0, num = _list.Count; i < num; ++i) {
                var item = _list[i];
                if (item.id == fileId) {
                    return item.valid;
                }
            }
            return false;
        }

        public static bool IsBusy(int fileId)
        {
            for (int i = 0, num = _list.Count; i < num; ++i) {
                var item = _list[i];
                if (item.id == fileId) {
                    return item.requestCount > 0;
                }
            }
            return false;
        }

        public static int Open(FileDevice device, string filename, FileOpen flags, FileOpenCallback callback)
        {
            // The record is added before the open request is built, so the request's constructor
            // finds it and IsBusy reports true until the open has run.
            var fileInfo = new FileInfo();
            {
                fileInfo.id = _fileId;
                fileInfo.valid = true;
                _list.Add(fileInfo);
            }

            {
                var requestAsync = new FileAsyncOpen(_fileId, device, filename, flags, callback);
                _requestQueue.Add(requestAsync);
            }

            // Returns the id shared by the record and the request, then advances the counter for
            // the next Open.
            return _fileId++;
        }

        public static int Open(string filename, FileOpen flags, FileOpenCallback callback)
        {
            return Open(FileDevice.Disc, filename, flags, callback);
        }

        public static void Close(int fileId, FileCloseCallback callback)
        {
            // Close, Read, Write and Seek only enqueue. Nothing touches the file until Update
            // reaches the request, and requests for one id run in the order they were queued.
            var requestAsync = new FileAsyncClose(fileId, callback);
            _requestQueue.Add(requestAsync);
        }

        public static void Read(int fileId, byte[] buffer, long bytes, FileReadCallback callback)
        {
            var requestAsync = new FileAsyncRead(fileId, buffer, bytes, callback);
            _requestQueue.Add(requestAsync);
        }

        public static void Write(int fileId, byte[] buffer, long bytes, FileWriteCallback callback)
        {
            var requestAsync = new FileAsyncWrite(fileId, buffer, bytes, callback);
            _requestQueue.Add(requestAsync);
        }

        public static void Seek(int fileId, long offset, FileSeek whence, FileSeekCallback callback)
        {
            var requestAsync = new FileAsyncSeek(fileId, offset, whence, callback);
            _requestQueue.Add(requestAsync);
        }

        private static FileInfo GetFileInfo(int fileId)
        {
            // Used by every request's Execute and Complete; returns null once a close request has
            // removed the record.
            for (int i = 0, num = _list.Count; i < num; ++i) {
                var info = _list[i];
                if (info.id == fileId) {
                    return info;
                }
            }
            return null;
        }


        // ------------------------------------------------------- //
        // ファイル操作リクエスト派生クラス
        // ------------------------------------------------------- //

        private class FileAsyncOpen : FileRequestAsync
        {
            private FileDevice _device;
            private string _filename;
            private FileOpen _flags;
            private FileOpenCallback _callback;

            public FileAsyncOpen(int fileId, FileDevice device, string filename, FileOpen flags, FileOpenCallback callback)
                : base(fileId)
            {
                _device = device;
                _filename = filename;
                _flags = flags;
                _callback = callback;
            }

            override public void Execute()
            {
                var fileInfo = FileManager.GetFileInfo(fileId);
                Result result;
                if (fileInfo != null) {
                    // Reopening an id that already has a FileIO fails. The FileIO is stored even
                    // when its Open failed, so a later close request still finds it and gets
                    // Success from a FileIO with nothing open.
                    if (fileInfo.file == null) {
                        var file = new FileIO();
                        result = file.Open(_device, _filename, _flags);
                        fileInfo.file = file;
                    }
                    else {
                        result = new Result(ResultCode.Failed);
                    }
                }
                else {
                    result = new Result(ResultCode.Failed);
                }

                if (_callback != null) {
                    _callback(result);
                }
            }
        }

        private class FileAsyncClose : FileRequestAsync
        {
            private FileCloseCallback _callback;

            public FileAsyncClose(int fileId, FileCloseCallback callback)
                : base(fileId)
            {
                _callback = callback;
            }

            override public void Execute()
            {
                var fileInfo = FileManager.GetFileInfo(fileId);
                Result result;
                if (fileInfo != null) {
                    // Removing the record makes the id unknown. Complete for this request then
                    // finds nothing to decrement, and later requests for the id fail.
                    result = fileInfo.file.Close();
                    fileInfo.file = null;
                    fileInfo.valid = false;
                    FileManager._list.Remove(fileInfo);
                }
                else {
                    result = new Result(ResultCode.Failed);
                }

                if (_callback != null) {
                    _callback(result);
                }
            }
        }

        private class FileAsyncRead : FileRequestAsync
        {
            private byte[] _buffer;
            private long _bytes;
            private FileReadCallback _callback;

            public FileAsyncRead(int fileId, byte[] buffer, long bytes, FileReadCallback callback)
                : base(fileId)
            {
                _buffer = buffer;
                _bytes = bytes;
                _callback = callback;
            }

            override public void Execute()
            {
                var fileInfo = FileManager.GetFileInfo(fileId);
                Result result;
                // Stays 0 when the id is unknown. Otherwise it takes LastReadBytes, which can be
                // less than requested near the end of the file.
                long read = 0;
                if (fileInfo != null) {
                    // Unity 標準の場合、同期でしか読めない
                    result = fileInfo.file.Read(_buffer, (int)_bytes);
                    read = fileInfo.file.LastReadBytes;
                }
                else {
                    result = new Result(ResultCode.Failed);
                }

                if (_callback != null) {
                    _callback(read, result);
                }
            }
        }

        private class FileAsyncWrite : FileRequestAsync
        {
            private byte[] _buffer;
            private long _bytes;
            private FileWriteCallback _callback;

            public FileAsyncWrite(int fileId, byte[] buffer, long bytes, FileWriteCallback callback)
                : base(fileId)
            {
                _buffer = buffer;
                _bytes = bytes;
                _callback = callback;
            }

            override public void Execute()
            {
                var fileInfo = FileManager.GetFileInfo(fileId);
                Result result;
                long write = 0;
                if (fileInfo != null) {
                    // The long byte count is cast to int here as well.
                    result = fileInfo.file.Write(_buffer, (int)_bytes);
                }
                else {
                    result = new Result(ResultCode.Failed);
                }

                if (_callback != null) {
                    _callback(write, result);
                }
            }
        }

        private class FileAsyncSeek : FileRequestAsync
        {
            private long _offset;
            private FileSeek _whence;
            private FileSeekCallback _callback;

            public FileAsyncSeek(int fileId, long offset, FileSeek whence, FileSeekCallback callback)
                : base(fileId)
            {
                _offset = offset;
                _whence = whence;
                _callback = callback;
            }

            override public void Execute()
            {
                var fileInfo = FileManager.GetFileInfo(fileId);
                Result result;
                long seek = 0;
                if (fileInfo != null) {
                    // Runs FileIO.Seek on the stored file; an unknown id fails without touching
                    // any file.
                    result = fileInfo.file.Seek(_offset, _whence);
                }
                else {
                    result = new Result(ResultCode.Failed);
                }

                if (_callback != null) {
                    _callback(seek, result);
                }
            }
        }
    }
}
