/*
 * Carries state for an asynchronous stream operation as settable properties: a byte buffer and its
 * length, the stream, the callback and async result, an object, and IsHead and Completed flags.
 */
using System;
using System.IO;

namespace Ace.GameSocket
{
    internal class SocketHandlerState
    {
        public SocketHandlerState()
        {
        }
        public bool IsHead { get; set; }
        public object obj { get; set; }
        public byte[] Data { get; set; }
        public IAsyncResult AsyncResult { get; set; }
        public Stream Stream { get; set; }
        public AsyncCallback AsyncCallBack { get; set; }
        public bool Completed { get; set; }
        public int DataLength { get; set; }
    }
}
